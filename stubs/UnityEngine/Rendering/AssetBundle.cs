// Stand-in for UnityEngine.AssetBundle and Hash128 (engine stand-in, not Unity): a bundle hands out blank assets of the asked type.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal AssetBundle() { }

        // A bundle file on disk (its content is not read); null when there is no such file.
        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null; }

        public Object LoadAsset(string name, Type type) { return Placeholders.Asset(type, name); }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects) { Destroy(this); }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        ulong u0, u1;

        public Hash128(ulong u64_0, ulong u64_1) { u0 = u64_0; u1 = u64_1; }

        public bool isValid { get { return u0 != 0 || u1 != 0; } }

        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").PadRight(32, '0');
            return new Hash128(Convert.ToUInt64(s.Substring(0, 16), 16), Convert.ToUInt64(s.Substring(16, 16), 16));
        }

        public override string ToString() { return u0.ToString("x16") + u1.ToString("x16"); }

        public bool Equals(Hash128 other) { return u0 == other.u0 && u1 == other.u1; }

        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }

        public override int GetHashCode() { return u0.GetHashCode() ^ u1.GetHashCode(); }

        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }

        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }
}
