// Stand-in for UnityEngine.PlayerPrefs (engine stand-in, not Unity): kept in playerprefs.json in the data folder, saved on each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly object gate = new object();
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static Store store;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.DataFolder, "playerprefs.json"); } }

        // The store of the current data folder, read on first use (and again when the folder changes).
        static Store Prefs
        {
            get
            {
                string path = FilePath;
                if (store == null || path != loadedFrom)
                {
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                    loadedFrom = path;
                }
                return store;
            }
        }

        /// <summary>
        /// Unity's PlayerPrefs has no Reload. Here it drops the cached store, so the next call
        /// reads playerprefs.json again and picks up changes made to the file from outside.
        /// </summary>
        public static void Reload()
        {
            lock (gate) store = null;
        }

        /// <summary>
        /// Unity keeps changes in memory until Save or quit. Here every Set and Delete rewrites the
        /// whole file right away, first to a .tmp beside it and then moved over it.
        /// </summary>
        static void Write()
        {
            string tmp = loadedFrom + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(store, options));
            File.Move(tmp, loadedFrom, true);
        }

        static void Put<T>(Func<Store, Dictionary<string, T>> table, string key, T value)
        {
            lock (gate)
            {
                Store s = Prefs;
                s.ints.Remove(key);
                s.floats.Remove(key);
                s.strings.Remove(key);
                table(s)[key] = value;
                Write();
            }
        }

        static T Take<T>(Func<Store, Dictionary<string, T>> table, string key, T defaultValue)
        {
            lock (gate) return table(Prefs).TryGetValue(key, out T v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Put(s => s.ints, key, value); }

        public static void SetFloat(string key, float value) { Put(s => s.floats, key, value); }

        public static void SetString(string key, string value) { Put(s => s.strings, key, value); }

        public static int GetInt(string key, int defaultValue) { return Take(s => s.ints, key, defaultValue); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static float GetFloat(string key, float defaultValue) { return Take(s => s.floats, key, defaultValue); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }

        public static string GetString(string key, string defaultValue) { return Take(s => s.strings, key, defaultValue); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                Store s = Prefs;
                return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                Store s = Prefs;
                s.ints.Remove(key);
                s.floats.Remove(key);
                s.strings.Remove(key);
                Write();
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Prefs.ints.Clear();
                store.floats.Clear();
                store.strings.Clear();
                Write();
            }
        }

        // Every change is already on disk.
        public static void Save() { }
    }
}
