// Stand-in for the launcher app and the device behind the scripts' Java calls (not the real app): registration, the record of what was sent, messages back to Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AndroidHost
{
    public static partial class LauncherApp
    {
        public const string Tools = "com.dorvera.tools.";

        // What the scripts sent to the app, one printed line each: "[host] <Class>.<method> <args>".
        public static readonly List<string> Sent = new List<string>();

        // Calls to methods or fields the stand-in does not know, as printed.
        public static readonly List<string> Unhandled = new List<string>();

        static readonly Queue<Action> later = new Queue<Action>();

        // Registers every Java class of the launcher app and the device, with fresh state.
        public static void Register()
        {
            Reset();
            RegisterDevice();
            RegisterConnectivity();
            RegisterMedia();
            RegisterApps();
            RegisterMessages();
            RegisterSoccerVRPlugin();
        }

        // Fresh state: default settings, nothing sent, nothing queued.
        public static void Reset()
        {
            Sent.Clear();
            Unhandled.Clear();
            later.Clear();
            ResetDevice();
            ResetConnectivity();
            ResetMedia();
            ResetApps();
            ResetMessages();
        }

        static JavaClass Add(string className)
        {
            var c = new JavaClass(className);
            AndroidJavaHost.Register(className, c);
            return c;
        }

        // A message from the script to the app: printed and recorded.
        internal static void Send(string className, string method, object[] args)
        {
            string line = "[host] " + className + "." + method;
            if (args != null && args.Length > 0) line += " " + string.Join(" ", args.Select(Format));
            Sent.Add(line);
            Console.Out.WriteLine(line);
        }

        internal static void NotHandled(string className, string member)
        {
            string line = "[host] " + className + "." + member + " (not handled)";
            Unhandled.Add(line);
            Console.Out.WriteLine(line);
        }

        static string Format(object value)
        {
            switch (value)
            {
                case null: return "null";
                case bool b: return b ? "true" : "false";
                case string s: return s;
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                case IEnumerable e: return string.Join(",", e.Cast<object>().Select(Format));
                default: return value.ToString();
            }
        }

        internal static object Arg(object[] args, int i) { return args != null && i < args.Length ? args[i] : null; }

        internal static string Str(object[] args, int i) { object v = Arg(args, i); return v == null ? null : Format(v); }

        internal static int Int(object[] args, int i) { return Convert.ToInt32(Arg(args, i) ?? 0, CultureInfo.InvariantCulture); }

        internal static long Long(object[] args, int i) { return Convert.ToInt64(Arg(args, i) ?? 0L, CultureInfo.InvariantCulture); }

        internal static bool Bool(object[] args, int i) { return Convert.ToBoolean(Arg(args, i) ?? false, CultureInfo.InvariantCulture); }

        // The app's UnitySendMessage(<PluginInterface's object>, "MessageFromPlugin", message), delivered at the start of the next frame.
        public static void UnitySendMessage(string message)
        {
            Later(() => SendNow(message));
        }

        // Work the app finishes on its own threads: run at the start of the next frame, on the main thread.
        internal static void Later(Action action)
        {
            later.Enqueue(action);
            EngineLoop.BeforeFrame -= RunLater;
            EngineLoop.BeforeFrame += RunLater;
        }

        static void RunLater()
        {
            EngineLoop.BeforeFrame -= RunLater;
            Action[] now = later.ToArray();
            later.Clear();
            foreach (Action a in now)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void SendNow(string message)
        {
            Component target = FindPluginInterface();
            Console.Out.WriteLine("[host] UnitySendMessage MessageFromPlugin " + message + (target == null ? " (no receiver)" : ""));
            if (target != null) target.SendMessage("MessageFromPlugin", message);
        }

        static Component FindPluginInterface()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType("PluginInterface", false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return Object.FindObjectOfType(t) as Component;
            }
            return null;
        }
    }

    // One Java class or object of the launcher app: its methods by name and its fields; an unknown one is printed and answers default.
    public sealed class JavaClass : IAndroidJavaHandler
    {
        readonly Dictionary<string, Func<object[], object>> methods = new Dictionary<string, Func<object[], object>>();

        public JavaClass(string className)
        {
            Name = className.Substring(className.LastIndexOf('.') + 1);
        }

        // The short class name used in the printed lines.
        public string Name { get; }

        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        public IEnumerable<string> Methods { get { return methods.Keys; } }

        // A method that answers.
        public JavaClass Answer(string method, Func<object[], object> answer)
        {
            methods[method] = answer;
            return this;
        }

        // A method that only changes state.
        public JavaClass Do(string method, Action<object[]> action)
        {
            methods[method] = args => { action(args); return null; };
            return this;
        }

        // Methods that carry a message to the app: printed and recorded in LauncherApp.Sent, then the action if any.
        public JavaClass Sends(string method, Action<object[]> action)
        {
            methods[method] = args =>
            {
                LauncherApp.Send(Name, method, args);
                action?.Invoke(args);
                return null;
            };
            return this;
        }

        public JavaClass Sends(params string[] names)
        {
            foreach (string n in names) Sends(n, (Action<object[]>)null);
            return this;
        }

        public object Call(string method, object[] args)
        {
            if (methods.TryGetValue(method, out Func<object[], object> f)) return f(args ?? new object[0]);
            LauncherApp.NotHandled(Name, method);
            return null;
        }

        public object Get(string field)
        {
            if (Fields.TryGetValue(field, out object v)) return v;
            LauncherApp.NotHandled(Name, field);
            return null;
        }

        public void Set(string field, object value) { Fields[field] = value; }
    }
}
