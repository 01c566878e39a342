// Stand-in for UnityEngine.Debug (engine stand-in, not Unity): one line each to standard output.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    public static class Debug
    {
        static readonly object gate = new object();

        public static ILogger unityLogger { get; } = new Logger();

        public static ILogger logger { get { return unityLogger; } }

        /// <summary>
        /// Always true here; Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static bool developerConsoleVisible { get; set; }

        internal static void Write(LogType type, string message, string stack)
        {
            // Only logEnabled is checked, and filterLogType is never applied; Unity's logger drops
            // messages whose type its filter excludes.
            if (!unityLogger.logEnabled) return;
            string prefix = type == LogType.Log ? "[Log] " : type == LogType.Warning ? "[Warning] " : "[Error] ";
            lock (gate) Console.Out.WriteLine(prefix + message);
            // Messages other than exceptions reach the log events with an empty stack trace; Unity
            // passes one with them.
            Application.RaiseLog(message, stack ?? "", type);
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(LogType.Log, Text(message), null); }

        public static void Log(object message, Object context) { Log(message); }

        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }

        public static void LogFormat(Object context, string format, params object[] args) { Log(string.Format(format, args)); }

        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }

        public static void LogWarning(object message, Object context) { LogWarning(message); }

        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }

        public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarning(string.Format(format, args)); }

        public static void LogError(object message) { Write(LogType.Error, Text(message), null); }

        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogErrorFormat(Object context, string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            lock (EngineLoop.Exceptions) EngineLoop.Exceptions.Add(exception);
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
            string trace = exception.StackTrace;
            if (trace != null && unityLogger.logEnabled)
                lock (gate) Console.Out.WriteLine(string.Join(Environment.NewLine, Array.FindAll(trace.Split('\n'), l => l.Length > 0)).TrimEnd());
        }

        public static void LogAssertion(object message) { Write(LogType.Assert, Text(message), null); }

        public static void Assert(bool condition) { if (!condition) LogAssertion("Assertion failed"); }

        public static void Assert(bool condition, object message) { if (!condition) LogAssertion(message); }

        public static void Assert(bool condition, string message) { if (!condition) LogAssertion(message); }

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        public static void DrawRay(Vector3 start, Vector3 dir) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        public static void Break() { }

        public static void ClearDeveloperConsole() { }
    }
}
