/*
 * Base data node that parsed records extend. It holds a child list for nested items and a
 * string-keyed lookup that first checks values stored through the indexer, then falls back to a
 * public property of the same name via reflection. Subclasses override ParseJson to fill their own
 * fields.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System.Reflection;
public class WData
{
    public bool selected;
    List<WData> listData = new List<WData>();

    Dictionary<string, System.Object> _dicData = new Dictionary<string, System.Object>();

    // 数据字典
    public System.Object this[string key]
    {
        get
        {
            if (_dicData.ContainsKey(key))
            {
                return _dicData[key];
            }
            // Stored values win, so a key set through the indexer hides a property with that name.
            return GetReflection(key);
        }

        set
        {
            _dicData[key] = value;
        }
    }

    public WData this[int index]
    {
        get
        {
            return listData[index];
        }
    }

    public List<WData> ListData{
        get{
            return listData;
        }
    }

    public int Count
    {
        get
        {
            return ListData.Count;
        }
    }

    /// <summary>
    /// 解析数据包
    /// </summary>
    public virtual void ParseJson(JsonData jdata)
    {

    }

    /// <summary>
    /// Empties the caller's list as it goes: each item is taken from the front of datas and removed
    /// from this node's children, and items that are not children are just dropped from datas.
    /// </summary>
    public void Remove(List<WData> datas)
    {
        while (datas.Count != 0)
        {
            WData d = datas[0];
            datas.RemoveAt(0);
            ListData.Remove(d);
        }
    }

    public void AddToIndex(WData data,int index){
        listData.Insert(index, data);
    }

    public void AddWData(WData data){
        listData.Add(data);
    }

    public void RemoveData(WData data){
        listData.Remove(data);
    }


    /// <summary>
    /// 通过反射获取对应属性
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private System.Object GetReflection(string key)
    {
        System.Type type = this.GetType();
        PropertyInfo pInfo = type.GetProperty(key);
        System.Object obj = pInfo.GetValue(this, null);
        return obj;
    }
}
