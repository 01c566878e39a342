using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using XLua;

namespace SoccerVR
{
    /// <summary>
    /// The viewer's Lua side. Initialize (yielded by VRSplash) makes the LuaEnv once, registers the
    /// generated wrap classes (XLua.CSObjectWrap.*Wrap, so scripts see CS.UnityEngine.WaitForSeconds
    /// and the rest), then runs the Lua scripts in StreamingAssets/Lua in name order, one a frame.
    /// This build ships no scripts. A script that fails is logged and the others still run.
    /// </summary>
    public static class LuaManager
    {
        public const string WrapNamespace = "XLua.CSObjectWrap";

        public static LuaEnv Env { get; private set; }

        public static IEnumerator Initialize()
        {
            if (Env == null || Env.IsDisposed)
            {
                Env = new LuaEnv();
                RegisterWraps(Env);
            }
            yield return null;
            foreach (string file in ScriptFiles())
            {
                RunScript(file);
                yield return null;
            }
        }

        /// <summary>
        /// Calls __Register of every wrap class of this assembly on env's Lua state.
        /// </summary>
        public static void RegisterWraps(LuaEnv env)
        {
            var wraps = typeof(LuaManager).Assembly.GetTypes()
                .Where(t => t.Namespace == WrapNamespace)
                .OrderBy(t => t.FullName, StringComparer.Ordinal);
            foreach (Type wrap in wraps)
            {
                MethodInfo register = wrap.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);
                if (register != null)
                {
                    register.Invoke(null, new object[] { env.rawL });
                }
            }
        }

        static string[] ScriptFiles()
        {
            string folder = Path.Combine(Application.streamingAssetsPath, "Lua");
            if (!Directory.Exists(folder))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(folder, "*.lua");
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        static void RunScript(string file)
        {
            try
            {
                Env.DoString(File.ReadAllText(file), "@" + Path.GetFileName(file));
            }
            catch (Exception e)
            {
                Debug.LogError("[LuaManager] " + Path.GetFileName(file) + ": " + e.Message);
            }
        }
    }
}
