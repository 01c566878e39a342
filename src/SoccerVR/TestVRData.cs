/*
 * Fills VRData with JSON from text assets. Awake writes every initPaths asset once. A coroutine
 * then replays pushPaths in an endless round, one asset every pushDeltaSeconds.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using SoccerVR;
using LitJson;

using UnityEngine;

namespace SoccerVR
{
    public class TestVRData : MonoBehaviour
    {
        public List<TextAsset> pushPaths = new List<TextAsset>();
        public List<TextAsset> initPaths = new List<TextAsset>();

        public float pushDeltaSeconds = 0.5f;

        private void Awake()
        {
            VRApplication.CreateSingleton();

            //所有预拉取数据PreLoadRequest，模拟其有相应的值
            TestInit();

            StartCoroutine(TestPush());
        }

        private void TestInit()
        {
            for (int i = 0; i < initPaths.Count; ++i)
            {
                MockDataFromAsset(initPaths[i]);
            }
        }

        private IEnumerator TestPush()
        {
            yield return 1;

            var wait = new WaitForSeconds(pushDeltaSeconds);
            // The index wraps to 0 after the last asset, so the loop never ends. With an empty
            // list the condition fails first, so the modulo by zero is never evaluated.
            for (int i = 0; i < pushPaths.Count; i = (i + 1) % pushPaths.Count)
            {
                MockDataFromAsset(pushPaths[i]);

                yield return wait;
            }
        }

        /// <summary>
        /// Accepts one object or an array of objects, each with Path and Data keys, and skips any
        /// item lacking either. Each kept Data value is stored as JSON text under its Path, so
        /// {"Path":"Data/X","Data":{"a":1}} stores {"a":1} at Data/X.
        /// </summary>
        public void MockDataFromAsset(TextAsset asset)
        {
            JsonData _json = JsonMapper.ToObject<JsonData>(asset.text);
            if (_json.IsArray)
            {
                for (int i = 0; i < _json.Count; ++i)
                {
                    JsonData item = _json[i];
                    if (!item.Keys.Contains("Path")
                        || !item.Keys.Contains("Data"))
                        continue;
                    Data d = new Data()
                    {
                        timestamp = -1,
                        path = item["Path"].ToString(),
                        value = item["Data"].ToJson()
                    };
                    VRData.Instance.SetResultWithPaht(d.path, d.value);
                }
            }
            else
            {
                if (!_json.Keys.Contains("Path")
                    || !_json.Keys.Contains("Data"))
                    return;
                Data d = new Data()
                {
                    timestamp = -1,
                    path = _json["Path"].ToString(),
                    value = _json["Data"].ToJson()
                };
                VRData.Instance.SetResultWithPaht(d.path, d.value);
            }
        }
    }
}
