/*
 * Stores one JSON tree under a model name and reads and writes it through slash-separated paths
 * whose first segment must be that name. Every path operation splits into the one shared splitter,
 * so each call overwrites the segments of the call before it. SetWithPath either seeds the tree on
 * the first write or replaces a node inside it, then dispatches the path; the dispatcher's Reached
 * check is ExistWithPath. Failed lookups become null, zero or false instead of exceptions.
 */
using LitJson;
using System;
using System.Collections;

namespace SoccerVR
{
    /// <summary>
    /// 使用JsonData库存储数据的数据容器
    /// </summary>
    public class JsonDataContainer : IDataContainer
    {
        protected const char SEPARATOR = '/';

        protected JsonData root;
        protected string modelName;
        protected StringSplitter splitter = new StringSplitter(10);
        protected IncludeMsgDispather<string> dispather = new IncludeMsgDispather<string>("JsonDataContainer");

        public JsonDataContainer()
        {
            dispather.Reached = ExistWithPath;
        }

        public void SetWithPath(string path, string value)
        {
            int cnt = splitter.Split(path, SEPARATOR );
            // The first write defines the model. Its first path segment becomes modelName and the
            // value must be JSON text, since it goes straight to JsonMapper.ToObject; the
            // remaining segments are ignored.
            if (root == null)
            {
                modelName = splitter.Results[0];
                root = JsonMapper.ToObject(value);
            }
            else
            {
                if (cnt <= 0 || splitter.Results[0] != modelName)
                {
                    throw new ArgumentException("Invalid Path: " + path);
                }
                JsonData convertedValue = ConvertToJsonData(value);
                // A path holding only the model name replaces the whole tree.
                if ( cnt == 1 )
                {
                    root = convertedValue;
                }
                else
                {
                    JsonData file = root;
                    // Walks to the parent of the target; a segment that parses as an int indexes
                    // an array, and any other segment is an object key.
                    for (int i = 1; i < cnt - 1; ++i)
                    {
                        int tmp = -1;
                        if (int.TryParse(splitter.Results[i], out tmp))
                        {
                            file = file[tmp];
                        }
                        else
                        {
                            file = file[splitter.Results[i]];
                        }
                    }

                    int indexValue = -1;
                    // A numeric last segment grows the array with empty entries up to that index
                    // before assigning. For example, "Match/players/3" on a one-item list adds
                    // three entries, giving four, then sets index 3.
                    if (int.TryParse(splitter.Results[cnt - 1], out indexValue))
                    {
                        var list = file as IList;
                        for (int i = list.Count; i <= indexValue; ++i)
                        {
                            list.Add(new JsonData()); ;
                        }
                        file[indexValue] = convertedValue;
                    }
                    else
                    {
                        file[splitter.Results[cnt - 1]] = convertedValue;
                    }
                }
            }

            // The written path is passed as both arguments once the tree has been updated.
            dispather.DispathMsg(path, path);
        }

        private JsonData FindDataWithPath(string path)
        {
            int cnt = splitter.Split(path, SEPARATOR);
            if (cnt <= 0 || splitter.Results[0] != modelName)
            {
                throw new ArgumentException("Invalid Path: " + path);
            }

            JsonData file = root;
            for (int i = 1; i < cnt; ++i)
            {
                int tmp = -1;
                if (int.TryParse(splitter.Results[i], out tmp))
                {
                    file = file[tmp];
                }
                else
                {
                    file = file[splitter.Results[i]];
                }
            }
            return file;
        }

        public object GetWithPath(string path)
        {
            try
            {
                JsonData file = FindDataWithPath(path);
                
                if (file == null) return null;
                // Strings come back as C# strings, objects and arrays as serialized JSON text, and
                // numbers or booleans as the JsonData node itself.
                if (file.IsString) return (string)file;

                if (file.IsObject || file.IsArray)
                {
                    return file.ToJson() ;
                }

                return file;
            }
            catch (Exception ex)
            {
                // Every failure is logged and turned into null; an empty container gets its own
                // message.
                if (root == null)
                {
                    UnityEngine.Debug.LogError("[JsonDataContainer] Container is Empty");
                }
                else
                {
                    UnityEngine.Debug.LogErrorFormat("[JsonDataContainer] Can not find result in path: {0} \nException {1}", path, ex.ToString());
                }
            }
            return null;
        }

        public int GetCountWithPath(string path)
        {
            try
            {
                // Any failure, including a wrong model name, counts as zero items.
                JsonData file = FindDataWithPath(path);
                return file.Count;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public bool ExistWithPath(string path)
        {
            bool flag = false;
            try
            {
                // A path exists when the walk neither throws nor ends on null.
                if (FindDataWithPath(path) != null)
                {
                    flag = true;
                }
            }
            catch (Exception)
            {
                flag = false;
            }

            return flag;
        }

        public MsgDispather<string> GetMsgDispather()
        {
            return dispather;
        }

        /// <summary>
        /// Parses text as JSON, and falls back to scalar conversion when parsing throws or yields a
        /// node of type None.
        /// </summary>
        public static JsonData ConvertToJsonData(string text)
        {
            JsonData jData = null;
            try
            {
                jData = JsonMapper.ToObject(text);

                if (jData.GetJsonType() == JsonType.None) // for bool, int, long, float, double, string 
                {
                    jData = ConvertValueTypeToJsonData(text);
                }
            }
            catch
            {
                jData = ConvertValueTypeToJsonData(text);
            }

            return jData;
        }

        protected static JsonData ConvertValueTypeToJsonData(string text)
        {
            bool flagBool;
            int intValue;
            long longValue;
            float floatValue;
            double doubleValue;
            
            // Scalars are tried in order bool, int, long, float, double, then plain string: "true"
            // gives a bool, "42" an int, and "5000000000", too large for int, a long.
            if (bool.TryParse(text, out flagBool))
                return new JsonData(flagBool);
            if (int.TryParse(text, out intValue))
                return new JsonData(intValue);
            if (long.TryParse(text, out longValue))
                return new JsonData(longValue);
            if (float.TryParse(text, out floatValue))
                return new JsonData(floatValue);
            if (double.TryParse(text, out doubleValue))
                return new JsonData(doubleValue);

            return new JsonData(text);
        }
    }
}
