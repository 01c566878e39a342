/*
 * Binds child UI components to values in the shared VRData store, as described by a JSON config
 * file. On enable it reads the config once into a list of WidgetMappping entries, registers for
 * change events on elementRoot and draws at once. Each event then redraws every mapping. A mapping
 * reads the value at elementRoot plus its own path, then writes it into a Text, loads it as a
 * texture URL into a RawImage, or hands it to a nested IController.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SoccerVR
{
    /// <summary>
    /// GameObject上的Component数据挂载点
    /// </summary>
    public sealed class Controller : MonoBehaviour, IController
    {
        /// <summary>
        /// Name of the config asset read by ControllerHelper.ReadContorllerConfig; its first entry
        /// holds the element root, the widget list and an object with RefreshElementRoot.
        /// </summary>
        public string configFileName;

        private bool reflushOnEnable = false;
        public bool updateViewOnEnable = true;

        [HideInInspector]
        public string elementRoot;
        private List<WidgetMappping> widgets = new List<WidgetMappping>();

        /// <summary>
        /// 初始刷新url
        /// </summary>
        [HideInInspector]
        public string refreshPath;

        /// <summary>
        /// 元数据到widget的映射
        /// </summary>
        public void OnEnable()
        {
            // The config is read only while no mappings exist, so re-enabling reuses the list
            // built earlier; a config whose entries all fail to resolve is read again on every
            // enable.
            if (widgets.Count <= 0)
            {
                JsonData config = ControllerHelper.ReadContorllerConfig(configFileName);
                elementRoot = (string)config[0][0];
                refreshPath = (string)config[0][2]["RefreshElementRoot"];
                ControllerHelper.CreateControllerModels(config[0][1], transform, ref widgets);
            }

            // Registered on each enable and removed in OnDisable, so changes under elementRoot
            // trigger a full redraw through OnEvent.
            VRSingleton<VRData>.Instance.RegisterListener(elementRoot, OnEvent);

            if (!string.IsNullOrEmpty(refreshPath) && reflushOnEnable)
            {
                VRSingleton<VRData>.Instance.RefreshData(refreshPath, null);
            }
            if (!string.IsNullOrEmpty(elementRoot) && updateViewOnEnable)
                UpdateView(null, string.Empty);
        }

        void OnEvent(string eventPath)
        {
            UpdateView(null, string.Empty);
        }

        public void OnDisable()
        {
            // Unregistering is skipped while VRSingleton reports that the application is quitting.
            if (!VRSingleton<VRData>.IsAppQuitting)
            {
                VRSingleton<VRData>.Instance.UnregisterListener(elementRoot, OnEvent);
            }
        }

        /// <summary>
        /// 立即刷新数据，需要Attach一个父对象
        /// </summary>
        public void UpdateView(object obj, string extra)
        {
            if (widgets.Count < 0)
            {
                return;
            }

            //刷新
            for (int index = 0; index < widgets.Count; ++index)
            {
                var dataModel = widgets[index];

                if (null == dataModel.widget)
                {
                    continue;
                }
                dataModel.UpdateWidget(elementRoot);
            }
        }
    }

    /// <summary>
    /// One config entry: a data path relative to a root, a component type name, a child object
    /// name, the component found there and an optional extra tag.
    /// </summary>
    public struct WidgetMappping
    {
        public string path;
        public string type;
        public string widgetName;
        public Component widget;
        public string extra;
        public void UpdateWidget(string elementRoot)
        {
            // Paths are joined by plain concatenation, so any separator must already be in the
            // root or the path; root "Team/3/" and path "name" read "Team/3/name".
            String valuePath = elementRoot + path;
            object val = VRSingleton<VRData>.Instance.GetResultWithPath(valuePath);
            switch (type)
            {
                case "Text":
                    {
                        var widget1 = (Text)widget;
                        widget1.text = val == null ? string.Empty : val.ToString();
                        break;
                    }

                case "RawImage":
                    {
                        string url = val as string;
                        if (string.IsNullOrEmpty(url)) break;
                        // The extra tag picks the fallback texture path: "landscape" uses
                        // DefaultCommon, and every other tag, or none, uses DefaultIcon.
                        if ("head".Equals(extra))
                        {
                            UIHandler<UITextureHandler>.Get(widget.gameObject).Load(url, "Texture\\DefaultIcon");
                        }
                        else if ("icon".Equals(extra))
                        {
                            UIHandler<UITextureHandler>.Get(widget.gameObject).Load(url, "Texture\\DefaultIcon");
                        }
                        else if ("landscape".Equals(extra))
                        {
                            UIHandler<UITextureHandler>.Get(widget.gameObject).Load(url, "Texture\\DefaultCommon");
                        }
                        else
                        {
                            UIHandler<UITextureHandler>.Get(widget.gameObject).Load(url, "Texture\\DefaultIcon");
                        }
                        break;
                    }


                // Any other type name is treated as a nested controller, which receives the raw
                // value and the extra tag; the component must implement IController or the cast
                // throws.
                default:
                    ((IController)widget).UpdateView(val, extra);
                    break;
            }
        }
    }
}
