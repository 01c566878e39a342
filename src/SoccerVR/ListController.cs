/*
 * Renders a JSON array from VRData as a list of prefab clones under childContainer, each bound
 * through its own WidgetMappping list built from the config. OnEnable loads the config, hides the
 * template, pre-fills the clone pool, registers for changes on elementRoot and draws; every change
 * event redraws the whole list. UpdateView binds each clone to an array item offset by beginIndex,
 * grows the pool as needed and hides clones past the data or endIndex. SetConfigFileName tears
 * everything down and runs OnEnable again.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// 列表数据的GameObject的Component
    /// </summary>
    public sealed class ListController : MonoBehaviour, IController
    {
        private class ChildWidget
        {
            public List<WidgetMappping> controllerModels;
            public GameObject gameObject;
        }
        public int beginIndex = 0;
        /// <summary>
        /// A negative endIndex means no upper bound.
        /// </summary>
        public int endIndex = -1;
        public Transform childContainer;
        public GameObject prefab;
        public bool updateViewOnEnable = true;
        public int preCreatedCount = 11;
        readonly List<ChildWidget> childs = new List<ChildWidget>();

        private readonly bool reflushOnEnable = false;

        public string configFileName;
        private string elementRoot;
        private string refreshPath;

        /// <summary>
        /// Widget entries from the config, reused for every clone the pool creates.
        /// </summary>
        private JsonData widgetMappingJson;
        /// <summary>
        /// 元数据到widget的映射
        /// </summary>
        public void OnEnable()
        {
            // The config is reloaded only while elementRoot or refreshPath is empty, so a config
            // with an empty RefreshElementRoot is read on every enable.
            if (string.IsNullOrEmpty(elementRoot) || string.IsNullOrEmpty(refreshPath))
            {
                JsonData config = ControllerHelper.ReadContorllerConfig(configFileName);
                elementRoot = (string)config[0][0];
                refreshPath = (string)config[0][2]["RefreshElementRoot"];
                widgetMappingJson = config[0][1];
            }
            prefab.SetActive(false);
            // The pool is filled to preCreatedCount before the first draw; SetConfigFileName empties it.
            while (childs.Count < preCreatedCount)
            {
                var newItem = CreateChildWidget(prefab, widgetMappingJson);
                childs.Add(newItem);
            }

            VRSingleton<VRData>.Instance.RegisterListener(elementRoot, OnEvent);

            if (!string.IsNullOrEmpty(refreshPath) && reflushOnEnable)
            {
                VRSingleton<VRData>.Instance.RefreshData(refreshPath, null);
            }

            if (updateViewOnEnable)
                UpdateNow();
        }

        public void OnDisable()
        {
            VRSingleton<VRData>.Instance.UnregisterListener(elementRoot, OnEvent);
        }

        /// <summary>
        /// 立即刷新数据，需要Attach一个父对象
        /// 这个方法如果加上GameObjectPool，效率会高一些
        /// </summary>
        public void UpdateView(object value, string extra)
        {
            if (string.IsNullOrEmpty(elementRoot))
            {
                return;
            }
            // The item count at elementRoot decides both how many clones show and how many must
            // exist.
            int totalCount = VRSingleton<VRData>.Instance.GetCountWithPath(elementRoot);

            //用EndIndex决定渲染个数
            //子Item渲染时知道当前index
            var begin = Mathf.Max(beginIndex, 0);
            var end = endIndex >= 0 ? endIndex : int.MaxValue;
            // The loop covers both the data and the existing pool, so surplus clones are hidden.
            // With beginIndex 0, endIndex -1, three items and eleven clones, clones 0 to 2 bind to
            // items 0 to 2 and clones 3 to 10 are deactivated.
            for (int i = begin; i < totalCount || i < childs.Count; ++i)
            {
                // Creates a clone when the index passes the end of the pool, so lists longer than
                // preCreatedCount still draw.
                if (i - beginIndex >= childs.Count)
                {
                    var newItem = CreateChildWidget(prefab, widgetMappingJson);
                    childs.Add(newItem);
                }
                if (i < totalCount && i < end)
                {
                    childs[i - beginIndex].gameObject.SetActive(true);
                    // Each item root ends with a slash so that mapping paths append directly, for
                    // example "Matches/4/" plus "name".
                    string childElementRoot = string.Format("{0}/{1}/", elementRoot, i);
                    for (int j = 0; j < childs[i - beginIndex].controllerModels.Count; j++)
                    {
                        childs[i - beginIndex].controllerModels[j].UpdateWidget(childElementRoot);
                    }
                }
                else
                {
                    //deactive prefab
                    childs[i - beginIndex].gameObject.SetActive(false);
                }
            }
        }

        ChildWidget CreateChildWidget(GameObject pre, JsonData setting)
        {
            var child = new ChildWidget();
            child.gameObject = UITools.AddChild(childContainer.gameObject, pre);
            child.controllerModels = new List<WidgetMappping>();
            // Each clone gets its own mapping list, resolved against its own children.
            ControllerHelper.CreateControllerModels(setting, child.gameObject.transform, ref child.controllerModels);

            return child;
        }

        void OnEvent(string eventPath)
        {
            UpdateView(null, string.Empty);
        }

        public void SetConfigFileName(string name)
        {
            configFileName = name;
            // Unregisters with the old root before it is cleared; once it is empty, OnEnable
            // re-reads the config from the new file.
            VRSingleton<VRData>.Instance.UnregisterListener(elementRoot, OnEvent);
            elementRoot = null;
            refreshPath = null;
            foreach (var child in childs)
            {
                Destroy(child.gameObject);
            }
            childs.Clear();

            OnEnable();
        }

        void UpdateNow()
        {
            UpdateView(null, string.Empty);
        }
    }
}
