// Engine stand-in internals: script messages found by name through reflection, and types found by name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> cache = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

        // Most-derived first, any access level; argCount -1 takes the first of either arity.
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            return cache.GetOrAdd((type, name, argCount), key =>
            {
                for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var methods = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == key.Item2 && !m.IsGenericMethodDefinition).ToArray();
                    MethodInfo m0 = methods.FirstOrDefault(m => key.Item3 < 0 || m.GetParameters().Length == key.Item3);
                    if (m0 != null) return m0;
                    if (key.Item3 == 1) { m0 = methods.FirstOrDefault(m => m.GetParameters().Length == 0); if (m0 != null) return m0; }
                }
                return null;
            });
        }

        // Runs a lifecycle message; exceptions are logged as the engine does.
        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            return null;
        }

        // A message to an object that is no script (ScriptableObject).
        internal static void CallPlain(object target, string name)
        {
            MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static bool Has(Type type, string name) { return Find(type, name, 0) != null; }

        internal static bool Send(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg == null ? -1 : 1);
            if (m == null) return false;
            var ps = m.GetParameters();
            try { m.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            return true;
        }

        internal static object Invoke(MonoBehaviour target, string name, object arg, bool rethrow)
        {
            MethodInfo m = Find(target.GetType(), name, arg == null ? -1 : 1);
            if (m == null) return null;
            var ps = m.GetParameters();
            try { return m.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); return null; }
        }
    }

    internal static class TypeFinder
    {
        static readonly ConcurrentDictionary<string, Type> cache = new ConcurrentDictionary<string, Type>();

        internal static Type Find(string name)
        {
            Type found = cache.GetOrAdd(name, n => Search(n, AppDomain.CurrentDomain.GetAssemblies()));
            if (found != null) return found;
            // Not loaded yet: the assemblies that the loaded ones reference.
            var more = new List<Assembly>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    try { more.Add(Assembly.Load(r)); } catch (Exception) { }
            found = Search(name, more.Distinct());
            if (found != null) cache[name] = found;
            return found;
        }

        static Type Search(string n, IEnumerable<Assembly> assemblies)
        {
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                Type t = types.FirstOrDefault(x => x.FullName == n) ?? types.FirstOrDefault(x => x.Name == n && typeof(Component).IsAssignableFrom(x));
                if (t != null) return t;
            }
            return null;
        }
    }
}
