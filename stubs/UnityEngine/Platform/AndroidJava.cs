// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject (engine stand-in, not Unity): calls go to handlers registered by Java class name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    // The Java side of one class (its static members) or of one object (its instance members).
    public interface IAndroidJavaHandler
    {
        object Call(string method, object[] args);

        object Get(string field) { throw new AndroidJavaException("java.lang.NoSuchFieldError: " + field); }

        void Set(string field, object value) { throw new AndroidJavaException("java.lang.NoSuchFieldError: " + field); }

        // new AndroidJavaObject(className, args): the handler of the new object.
        IAndroidJavaHandler New(object[] args) { throw new AndroidJavaException("java.lang.NoSuchMethodError: <init>"); }
    }

    // A ready handler: methods answered by a function, fields kept in a dictionary.
    public class AndroidJavaHandler : IAndroidJavaHandler
    {
        readonly Func<string, object[], object> calls;

        public AndroidJavaHandler(Func<string, object[], object> calls, Func<object[], IAndroidJavaHandler> create = null)
        {
            this.calls = calls;
            Create = create;
        }

        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        public Func<object[], IAndroidJavaHandler> Create { get; set; }

        public object Call(string method, object[] args) { return calls(method, args); }

        public object Get(string field) { return Fields.TryGetValue(field, out object v) ? v : null; }

        public void Set(string field, object value) { Fields[field] = value; }

        public IAndroidJavaHandler New(object[] args)
        {
            if (Create == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: <init>");
            return Create(args);
        }
    }

    // The Java classes present on the stand-in device, by name ("com.dorvera.tools.SettingTool").
    public static class AndroidJavaHost
    {
        static readonly Dictionary<string, IAndroidJavaHandler> classes = new Dictionary<string, IAndroidJavaHandler>();

        static AndroidJavaHost()
        {
            // Unity's UnityPlayer.currentActivity is the real Android activity. In this stub it is
            // a handler that answers every call with null, and Convert turns a null answer into
            // the default value of the requested type, such as 0, false or null.
            var activity = new AndroidJavaHandler((method, args) => null);
            var player = new AndroidJavaHandler((method, args) => null);
            player.Fields["currentActivity"] = activity;
            Register("com.unity3d.player.UnityPlayer", player);
        }

        public static void Register(string className, IAndroidJavaHandler handler)
        {
            lock (classes) classes[Normalize(className)] = handler;
        }

        public static void Register(string className, Func<string, object[], object> staticCalls)
        {
            Register(className, new AndroidJavaHandler(staticCalls));
        }

        public static void Unregister(string className)
        {
            lock (classes) classes.Remove(Normalize(className));
        }

        static string Normalize(string className) { return className.Replace('/', '.'); }

        internal static IAndroidJavaHandler Find(string className)
        {
            lock (classes)
            {
                if (classes.TryGetValue(Normalize(className), out IAndroidJavaHandler h)) return h;
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        // Converts a handler's answer to what the script asked for.
        internal static T Convert<T>(object value)
        {
            Type t = typeof(T);
            if (value == null) return default(T);
            if (value is T same) return same;
            if (t == typeof(AndroidJavaObject))
            {
                // In Unity a returned AndroidJavaObject wraps a real Java reference. In this stub
                // a plain .NET value from a handler is wrapped instead, and its public methods,
                // properties and fields are reached by name through reflection.
                IAndroidJavaHandler h = value as IAndroidJavaHandler ?? new ReflectionHandler(value);
                return (T)(object)new AndroidJavaObject(h, null);
            }
            if (t.IsArray && value is IEnumerable items)
            {
                Type e = t.GetElementType();
                object[] src = items.Cast<object>().ToArray();
                Array a = Array.CreateInstance(e, src.Length);
                for (int i = 0; i < src.Length; i++) a.SetValue(System.Convert.ChangeType(src[i], e, CultureInfo.InvariantCulture), i);
                return (T)(object)a;
            }
            if (t == typeof(string)) return (T)(object)System.Convert.ToString(value, CultureInfo.InvariantCulture);
            return (T)System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        // A plain .NET object as a Java object: its public methods, properties and fields by name.
        sealed class ReflectionHandler : IAndroidJavaHandler
        {
            readonly object target;

            public ReflectionHandler(object target) { this.target = target; }

            public object Call(string method, object[] args)
            {
                MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + method);
                return m.Invoke(target, args);
            }

            public object Get(string field)
            {
                Type type = target.GetType();
                PropertyInfo p = type.GetProperty(field);
                return p != null ? p.GetValue(target) : type.GetField(field)?.GetValue(target);
            }

            public void Set(string field, object value)
            {
                Type type = target.GetType();
                PropertyInfo p = type.GetProperty(field);
                if (p != null) p.SetValue(target, value); else type.GetField(field)?.SetValue(target, value);
            }
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly IAndroidJavaHandler classHandler;

        internal AndroidJavaObject(IAndroidJavaHandler handler, IAndroidJavaHandler classHandler)
        {
            Handler = handler;
            this.classHandler = classHandler ?? handler;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            classHandler = AndroidJavaHost.Find(className);
            // Unity creates the Java object through JNI. In this stub the registered class
            // handler's New builds it, and it throws NoSuchMethodError for <init> unless the
            // handler was given a Create function.
            Handler = this is AndroidJavaClass ? classHandler : classHandler.New(args ?? new object[0]);
        }

        // Host-facing: the handler behind this object (for handlers that get it back as an argument).
        public IAndroidJavaHandler Handler { get; }

        public void Call(string methodName, params object[] args) { Handler.Call(methodName, args ?? new object[0]); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return AndroidJavaHost.Convert<ReturnType>(Handler.Call(methodName, args ?? new object[0]));
        }

        public void CallStatic(string methodName, params object[] args) { classHandler.Call(methodName, args ?? new object[0]); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return AndroidJavaHost.Convert<ReturnType>(classHandler.Call(methodName, args ?? new object[0]));
        }

        public FieldType Get<FieldType>(string fieldName) { return AndroidJavaHost.Convert<FieldType>(Handler.Get(fieldName)); }

        public void Set<FieldType>(string fieldName, FieldType val) { Handler.Set(fieldName, val); }

        public FieldType GetStatic<FieldType>(string fieldName) { return AndroidJavaHost.Convert<FieldType>(classHandler.Get(fieldName)); }

        public void SetStatic<FieldType>(string fieldName, FieldType val) { classHandler.Set(fieldName, val); }

        /// <summary>
        /// This is empty in the stub, whereas Unity's Dispose releases the Java reference the
        /// object holds.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
