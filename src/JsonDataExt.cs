/*
 * Adds LitJson JsonData helpers that read numbers, booleans and strings leniently and fall back to
 * a default instead of failing. The ToInt and ToFloat conversions pick the path from the node's
 * stored type: an int is cast, a double is narrowed, and anything else goes through its string
 * form. The keyed GetValue overloads first call ContainsKey, which needs a non-null object node.
 * They convert only when the key is present, so a missing key, a null node or an array node all
 * give the caller's default.
 */
using LitJson;
using System;
using UnityEngine;

/// <summary>
/// LitJsonData 扩展
/// </summary>
/// 
public static class JsonDataExt
{

    #region 类型判断

    public static bool IsInt(this JsonData jsonData)
    {
        if (jsonData.IsInt)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsDouble(this JsonData jsonData)
    {
        if (jsonData.IsDouble)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Get数据

    /// <summary>
    /// Tries three routes in order: a stored int is returned as is, and a stored double is
    /// truncated toward zero (2.9 gives 2, -2.9 gives -2). Any other node is parsed from its
    /// ToString text, so "12" gives 12 and "abc" gives 0.
    /// </summary>
    public static int ToInt(this JsonData jsonData)
    {
        if (IsInt(jsonData))
        {
            return (int)jsonData;
        }
        else if (IsDouble(jsonData))
        {
            double tmpInfo = (double)jsonData;
            return (int)tmpInfo;
        }
        else
        {
            int myint = 0;
            if (int.TryParse(jsonData.ToString(), out myint))
            {
                return myint;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Uses the same int, double, text order as ToInt, but a null node returns 0 before any type
    /// check is made.
    /// </summary>
    public static float ToFloat(this JsonData jsonData)
    {
        // jsonData为空就直接返回基本值
        if (jsonData == null)
        {
            return 0;
        }

        if (IsInt(jsonData))
        {
            int tmp = (int)jsonData;
            return tmp * 1.0f;
        }
        else if (IsDouble(jsonData))
        {
            double tmp = (double)jsonData;
            return (float)tmp;
        }
        else
        {
            try
            {
                double myFloat = 0;
                // TryParse sets myFloat to 0 when the text is not numeric, so such input returns
                // 0.
                double.TryParse(jsonData.ToString(), out myFloat);
                return (float)myFloat;
            }
            catch (Exception)
            {

                return 0;
            }

        }
    }
    #endregion
    #region jsonData.GetValue(key, default)

    /// <summary>
    /// 得到json对象中Key的值
    /// </summary>
    public static int GetValue(this JsonData jsonData, string key, int defaultValue)
    {
        // The default is returned only when the key is absent; a present but non-numeric value
        // goes through ToInt and yields 0.
        if (ContainsKey(jsonData, key))
        {
            return ToInt(jsonData[key]);
        }
        return defaultValue;

    }

    /// <summary>
    /// 得到json对象中Key的值
    /// </summary>
    public static long GetValue(this JsonData jsonData, string key, long defaultValue)
    {
        if (ContainsKey(jsonData, key))
        {
            // Int nodes go through ToInt, while every other kind is read back through the string
            // overload and parsed as a long.
            if (IsInt(jsonData[key]))
            {
                return ToInt(jsonData[key]);
            }
            else
            {
                long myint = defaultValue;
                try
                {
                    // On a failed parse TryParse writes 0 into myint, so an unparsable value
                    // returns 0 rather than defaultValue.
                    long.TryParse(GetValue(jsonData, key, "0"), out myint);
                }
                catch
                {
                    return defaultValue;
                }
                return myint;
            }

        }

        return defaultValue;
    }

    /// <summary>
    /// 得到json对象中Key的值
    /// </summary>
    public static bool GetValue(this JsonData jsonData, string key, bool defaultValue)
    {
        if (ContainsKey(jsonData, key))
        {
            // Only a real JSON boolean counts; a string such as "true" or a number falls through
            // to the default.
            if (jsonData[key].IsBoolean)
            {
                return (bool)jsonData[key];
            }

        }
        return defaultValue;
    }
    /// <summary>
    /// 得到json对象中Key的值
    /// </summary>
    public static float GetValue(this JsonData jsonData, string key, float defaultValue)
    {
        if (ContainsKey(jsonData, key))
        {
            return ToFloat(jsonData[key]);
        }
        return defaultValue;
    }

    /// <summary>
    /// 得到json对象中Key的值
    /// </summary>
    public static string GetValue(this JsonData jsonData, string key, string defaultValue)
    {
        if (ContainsKey(jsonData, key))
        {
            if (jsonData[key] != null)
            {
                // Any node type is turned into text here, so a number such as 5 comes back as "5".
                return jsonData[key].ToString();
            }
        }

        return defaultValue;
    }

    /// <summary>
    /// 检查该KEY是否存在
    /// </summary>
    /// <param name="jsonData"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool ContainsKey(this JsonData jsonData, string key)
    {
        bool returnValue = false;
        if (jsonData == null)
        {
            return returnValue;
        }
        else
        {
            // Arrays and scalars have no keys, so for them the result stays false without the
            // dictionary lookup.
            if (jsonData.IsObject)
            {
                var dictionary = jsonData as System.Collections.IDictionary;
                if (dictionary == null)
                {
                    return returnValue;
                }
                else
                {
                    if (dictionary.Contains(key))
                    {
                        return true;
                    }
                }
            }
        }

        return returnValue;
    }
    #endregion
}
