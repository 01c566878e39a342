/*
 * Stores typed settings in Unity PlayerPrefs as strings, using a PrefKey that holds the pref path
 * and a fallback value. Value types and strings go through their TypeDescriptor converter with
 * invariant culture, while other types go through LitJson. Read a key with the same T it was
 * written with, because T decides the format.
 */
using UnityEngine;
using LitJson;
using System.ComponentModel;

namespace SoccerVR
{
    public class VRSetting
    {
        public struct PrefKey<T>
        {
            public PrefKey(string k)
            {
                // A key made this way falls back to 0, false or null.
                defaultValue = default(T);
                path = k;
            }
            public PrefKey(string k, T dValue)
            {
                defaultValue = dValue;
                path = k;
            }
            public T defaultValue;
            public string path;
        }

        public static T GetSetting<T>(PrefKey<T> key)
        {
            if (PlayerPrefs.HasKey(key.path))
            {
                string serializeString = PlayerPrefs.GetString(key.path);
                // This matches SetSetting's branch, so an int 5 stored as "5" parses back to 5.
                if (typeof(T).IsValueType || typeof(T) == typeof(string))
                {
                    TypeConverter convert = TypeDescriptor.GetConverter(typeof(T));
                    return (T)convert.ConvertFromInvariantString(serializeString);
                }
                else
                {
                    return JsonMapper.ToObject<T>(serializeString);
                }
            }
            else
            {
                // A missing key returns the fallback without storing it.
                return key.defaultValue;
            }
        }
        public static void SetSetting<T>(PrefKey<T> key, T value)
        {
            string serializeString = string.Empty;
            if (!typeof(T).IsValueType && typeof(T) != typeof(string))
            {
                serializeString = JsonMapper.ToJson(value);
            }
            else
            {
                TypeConverter convert = TypeDescriptor.GetConverter(typeof(T));
                // With invariant culture, 1.5f is always written as "1.5", whatever the device's
                // locale.
                serializeString = convert.ConvertToInvariantString(value);
            }

            PlayerPrefs.SetString(key.path, serializeString);
        }
    }
}
