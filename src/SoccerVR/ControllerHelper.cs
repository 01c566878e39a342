/*
 * Loads a controller's JSON config and turns its widget list into WidgetMappping entries bound to
 * components found under a parent transform. ReadContorllerConfig supplies the JsonData that
 * CreateControllerModels walks. CreateControllerModels relies on GetControllerByType to fetch each
 * component by its type name.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerVR
{
    public class ControllerHelper
    {
        public static JsonData ReadContorllerConfig(string configFileName)
        {
            TextAsset textAsset = AssetManager.Load<TextAsset>(configFileName);
            // A missing asset and an asset holding only whitespace both raise
            // NullReferenceException with the file name, so a bad config fails loudly.
            if (null == textAsset)
            {
                throw new System.NullReferenceException(string.Format("Controller ConfigFile:{0} NOT EXIST!", configFileName));
            }
            var text = textAsset.text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                throw new System.NullReferenceException(string.Format("Controller ConfigFile:{0} IS EMPTY!", configFileName));
            }
            var json = JsonMapper.ToObject(text);
            return json;
        }

        public static Component GetControllerByType(GameObject obj, string type, bool autoAdd = false)
        {
            if (null == obj)
            {
                return null;
            }
            // Lookup uses the type name string; with autoAdd, the same string is resolved through
            // System.Type.GetType before the component is added.
            var widget = obj.GetComponent(type);
            if (null == widget)
            {
                if (autoAdd)
                    widget = obj.AddComponent(System.Type.GetType(type));
            }
            // An error is logged only when nothing was found and adding was not requested.
            if (null == widget && !autoAdd)
            {
                Debug.LogError("Can not get controller ", obj);
            }
            return widget;
        }

        public static void CreateControllerModels(JsonData data, Transform parent, ref List<WidgetMappping> result)
        {
            if (data == null || parent == null) return;
            // Each entry is an array [path, type, widgetName] with an optional fourth extra
            // string. Entries whose child or component cannot be found are logged and skipped.
            // Found entries are appended to result without clearing it.
            for (int i = 0; i < data.Count; i++)
            {
                WidgetMappping wm = new WidgetMappping
                {
                    path = (string)data[i][0],
                    type = (string)data[i][1],
                    widgetName = (string)data[i][2],
                };
                if (data[i].Count > 3)
                {
                    wm.extra = (string)data[i][3];
                }
                var widgetTransform = parent.FindChildRecursively(wm.widgetName);
                if (widgetTransform == null)
                {
                    Debug.LogError("添加Widget元素 Failed. can not find widget. " + wm.path + "," + wm.type + "," + wm.widgetName, parent);
                    continue;
                }
                wm.widget = GetControllerByType(widgetTransform.gameObject, wm.type);
                if (wm.widget == null)
                {
                    Debug.LogError("添加Widget元素 Failed. can not find widget component. " + wm.path + "," + wm.type + "," + wm.widgetName, parent);
                    continue;
                }
                result.Add(wm);
            }
        }
    }
}
