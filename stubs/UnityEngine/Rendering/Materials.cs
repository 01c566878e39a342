// Stand-in for UnityEngine.Material and Shader (engine stand-in, not Unity): keeps properties and keywords, draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly List<string> names = new List<string>();

        internal Shader() { }

        public int renderQueue { get; internal set; } = 2000;

        // A named blank shader; the same one for the same name, as the engine gives.
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader s) || s == null)
            {
                // Any name yields a shader here, unlike Unity, whose Shader.Find gives null for a
                // shader that is not in the build.
                s = new Shader { name = name };
                found[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = names.Count + 1;
                ids[name] = id;
                names.Add(name);
            }
            return id;
        }

        internal static string NameOf(int id) { return id > 0 && id <= names.Count ? names[id - 1] : "#" + id; }

        /// <summary>
        /// Does nothing here, while Unity fully loads all shaders on this call.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        HashSet<string> keywords = new HashSet<string>();
        int queue = -1;
        Shader shaderValue;

        // Property names every material answers to, as the common built-in shaders declare them.
        static readonly HashSet<string> known = new HashSet<string> { "_Color", "_MainTex" };

        internal Material() : this(Shader.Find("Standard")) { }

        public Material(Shader shader)
        {
            shaderValue = shader;
        }

        public Material(Material source)
        {
            shaderValue = source.shaderValue;
            CopyPropertiesFromMaterial(source);
            name = source.name;
        }

        internal override void AfterClone()
        {
            props = new Dictionary<string, object>(props);
            keywords = new HashSet<string>(keywords);
        }

        public Shader shader { get { return shaderValue; } set { shaderValue = value; } }

        public int renderQueue
        {
            get { return queue >= 0 ? queue : shaderValue != null ? shaderValue.renderQueue : 2000; }
            set { queue = value; }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        T Get<T>(string name, T fallback) { return props.TryGetValue(name, out object v) && v is T t ? t : fallback; }

        /// <summary>
        /// Unity answers from the properties the shader declares; this stub answers true for any
        /// name once set, for a texture whose offset or scale was set, and for the two names in
        /// known, whatever the shader.
        /// </summary>
        public bool HasProperty(string name) { return props.ContainsKey(name) || props.ContainsKey(name + "_ST") || known.Contains(name); }

        public bool HasProperty(int nameID) { return HasProperty(Shader.NameOf(nameID)); }

        public void SetFloat(string name, float value) { props[name] = value; }

        public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }

        public float GetFloat(string name)
        {
            object v;
            if (!props.TryGetValue(name, out v)) return 0f;
            return v is int i ? i : v is float f ? f : 0f;
        }

        public float GetFloat(int nameID) { return GetFloat(Shader.NameOf(nameID)); }

        public void SetInt(string name, int value) { props[name] = (float)value; }

        public void SetInt(int nameID, int value) { SetInt(Shader.NameOf(nameID), value); }

        public int GetInt(string name) { return (int)GetFloat(name); }

        public int GetInt(int nameID) { return GetInt(Shader.NameOf(nameID)); }

        public void SetColor(string name, Color value) { props[name] = value; }

        public void SetColor(int nameID, Color value) { SetColor(Shader.NameOf(nameID), value); }

        public Color GetColor(string name)
        {
            object v;
            if (!props.TryGetValue(name, out v)) return name == "_Color" ? Color.white : Color.clear;
            return v is Vector4 q ? new Color(q.x, q.y, q.z, q.w) : v is Color c ? c : Color.clear;
        }

        public Color GetColor(int nameID) { return GetColor(Shader.NameOf(nameID)); }

        public void SetVector(string name, Vector4 value) { props[name] = value; }

        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.NameOf(nameID), value); }

        public Vector4 GetVector(string name)
        {
            object v;
            if (!props.TryGetValue(name, out v)) return Vector4.zero;
            return v is Color c ? new Vector4(c.r, c.g, c.b, c.a) : v is Vector4 q ? q : Vector4.zero;
        }

        public Vector4 GetVector(int nameID) { return GetVector(Shader.NameOf(nameID)); }

        public void SetTexture(string name, Texture value) { props[name] = value; }

        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.NameOf(nameID), value); }

        public Texture GetTexture(string name) { return Get<Texture>(name, null); }

        public Texture GetTexture(int nameID) { return GetTexture(Shader.NameOf(nameID)); }

        // Offset and scale are kept as the shader's <name>_ST vector: (scale.x, scale.y, offset.x, offset.y).
        Vector4 ST(string name) { return Get(name + "_ST", new Vector4(1f, 1f, 0f, 0f)); }

        public void SetTextureOffset(string name, Vector2 value) { Vector4 st = ST(name); props[name + "_ST"] = new Vector4(st.x, st.y, value.x, value.y); }

        public void SetTextureScale(string name, Vector2 value) { Vector4 st = ST(name); props[name + "_ST"] = new Vector4(value.x, value.y, st.z, st.w); }

        public Vector2 GetTextureOffset(string name) { Vector4 st = ST(name); return new Vector2(st.z, st.w); }

        public Vector2 GetTextureScale(string name) { Vector4 st = ST(name); return new Vector2(st.x, st.y); }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }

        public void DisableKeyword(string keyword) { keywords.Remove(keyword); }

        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            props = new Dictionary<string, object>(mat.props);
            keywords = new HashSet<string>(mat.keywords);
            queue = mat.queue;
        }
    }
}
