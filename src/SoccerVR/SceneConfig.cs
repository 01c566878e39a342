using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace SoccerVR
{
    /// <summary>
    /// A scene's window layouts by key ("Spidercam_NavigationWindow"), read from a TextAsset:
    /// {"key": {"LocalPos": [x,y,z], "LocalEuler": [x,y,z], "LocalScale": [x,y,z]}, ...}.
    /// </summary>
    public class SceneConfig
    {
        private Dictionary<string, UIConfig> windows = new Dictionary<string, UIConfig>();

        /// <summary>
        /// A missing or empty asset gives a config with no keys.
        /// </summary>
        public static SceneConfig Load(string assetName)
        {
            SceneConfig config = new SceneConfig();
            TextAsset asset = AssetManager.Load<TextAsset>(assetName);
            if (asset == null || string.IsNullOrEmpty(asset.text.Trim()))
            {
                return config;
            }
            JsonData json = JsonMapper.ToObject(asset.text);
            foreach (string key in json.Keys)
            {
                JsonData w = json[key];
                config.windows[key] = new UIConfig()
                {
                    LocalPos = ToVector3(w["LocalPos"]),
                    LocalEuler = ToVector3(w["LocalEuler"]),
                    LocalScale = ToVector3(w["LocalScale"])
                };
            }
            return config;
        }

        /// <summary>
        /// A key with no entry logs a warning and leaves the window where it is placed: zero
        /// position and rotation, scale one.
        /// </summary>
        public UIConfig GetWindowConfig(string key)
        {
            UIConfig config;
            if (windows.TryGetValue(key, out config))
            {
                return config;
            }
            Debug.LogWarningFormat("[SceneConfig] no window config {0}", key);
            return new UIConfig() { LocalPos = Vector3.zero, LocalEuler = Vector3.zero, LocalScale = Vector3.one };
        }

        private static Vector3 ToVector3(JsonData v)
        {
            return new Vector3(ToFloat(v[0]), ToFloat(v[1]), ToFloat(v[2]));
        }

        private static float ToFloat(JsonData v)
        {
            return float.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
