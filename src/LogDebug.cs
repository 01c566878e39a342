/*
 * Routes Unity log messages to per-type file writers and an optional on-screen list. Awake picks
 * the log file, builds one writer per LogType and subscribes to Application.logMessageReceived;
 * OnDestroy unsubscribes. Each message first passes a level mask and a prefix filter, then goes to
 * the screen list (when enabled) and to its type's writer. Each writer appends one timestamped
 * line to the shared file. LogUI keeps accepted messages in memory and draws them through a hidden
 * persistent MonoBehaviour.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class LogDebug : Singleton<LogDebug>
{
	[FlagsAttribute]
	protected enum LogLevel
	{
		None = 0,
		Info = 1,
		Warning = 2,
		Error = 4,
		Exception = 8,
		Assert = 16,
		Verbose = Info | Warning | Error | Exception | Assert
	}

	/// <summary>
	/// Read only when Awake builds the handlers, so it must be set before then for the on-screen
	/// list to appear.
	/// </summary>
	public static bool ToScreen = false;

	/// <summary>
	/// The mask clears the Info and Warning bits. LogType.Log and Warning are therefore dropped,
	/// while Error, Exception and Assert pass; for example, AllowLog(Log) computes mask &amp; Info
	/// = 0 and returns false.
	/// </summary>
	protected static LogLevel logLevels = ~(LogLevel.Info | LogLevel.Warning);

	protected static LogUI logUIHandler;

	/// <summary>
	/// An empty prefix lets everything through; otherwise only messages that start with it are
	/// kept.
	/// </summary>
	public static string PrefixFilter = string.Empty;

	protected static string logPath = string.Empty;

	protected static Dictionary<LogType, ILog> logHandlers = new Dictionary<LogType, ILog>();

	void Awake()
	{
		InitPathSet();
		InitHandlers();
        Application.logMessageReceived += RegisterHandlerLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= RegisterHandlerLog;
    }

    #region LOG实现部分
    public static void PreLog(params string[] logs)
	{
		// Replaces the file's whole content instead of appending, and relies on Awake having set
		// logPath first.
		File.WriteAllLines(logPath, logs);
	}

	private static void InitPathSet()
	{
		string dir = Application.persistentDataPath + "/Log";
		if(!Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}

		// The file name has minute resolution, so two starts within the same minute share one file
		// and append to it.
		logPath = string.Format("{0}/log_{1}.txt", dir, System.DateTime.Now.ToString("yyyyMMdd_HHmm"));

		if(File.Exists(logPath) == false)
		{
			FileStream fs = null;

			try
			{
				// Leaves an empty file behind; the finally block still closes the stream if an
				// exception skips the Close above.
				fs = File.Create(logPath);
				fs.Close();
			}
			finally
			{
				if(fs != null)
					fs.Close();
			}
		}
	}

	private static void InitHandlers()
	{
		logHandlers[LogType.Error] = new LogError(logPath);
		logHandlers[LogType.Exception] = new LogException(logPath);
		logHandlers[LogType.Log] = new LogInfo(logPath);
		logHandlers[LogType.Warning] = new LogWarning(logPath);
		// Asserts use the Error writer, so they appear in the file labelled "Error".
		logHandlers[LogType.Assert] = new LogError(logPath);

		if (ToScreen)
		{
			logUIHandler = new LogUI();
		}
	}

	private static ILog GetHandler(LogType type)
	{
		// The indexer throws for a type with no writer; InitHandlers registers all five LogType
		// values.
		return logHandlers[type];
	}

	private static void RegisterHandlerLog(string strLog, string strStackTrace, LogType type)
	{
		// Filtering comes before both outputs, so the screen list and the file receive the same
		// messages.
		if (!AllowLog(type, logLevels) || !Grep(strLog))
		{
			return;
		}

		if (logUIHandler != null)
		{
			logUIHandler.Log(type, strLog, strStackTrace);
		}


		ILog handler = GetHandler(type);

		if (handler != null)
		{
			handler.Log(strLog, strStackTrace);
		}
	}


	private static bool Grep(string strLog)
	{
		return string.IsNullOrEmpty(PrefixFilter) ||
				strLog.StartsWith(PrefixFilter);
	}



	private static bool AllowLog(LogType type, LogLevel level)
	{
		switch(type)
		{
			case LogType.Log:
				return (level & LogLevel.Info) == LogLevel.Info;
			case LogType.Warning:
				return (level & LogLevel.Warning) == LogLevel.Warning;
			case LogType.Exception:
				return (level & LogLevel.Exception) == LogLevel.Exception;
			case LogType.Error:
				return (level & LogLevel.Error) == LogLevel.Error;
			case LogType.Assert:
				return (level & LogLevel.Assert) == LogLevel.Assert;
			default:
				return false;
		}
	}
	#endregion

}

public class LogError : ILog
{
	public LogError(string path) : base(path)
	{

	}

	public override void Log(string text,string stackTrace)
	{
		// Error and exception entries put the stack trace on the same line, while info and warning
		// entries leave it out.
		File.AppendAllText(logPath,
							string.Format("{0} Error: {1} {2}\n",
								DateTime.Now,
								text,
                                stackTrace),
							Encoding.UTF8);

	}

}

public class LogException : ILog
{
	public LogException(string path) : base(path)
	{

	}

    public override void Log(string text, string stackTrace)
	{
		File.AppendAllText(logPath,
							string.Format("{0} Exception: {1} {2}\n",
								DateTime.Now,
								text,
                                stackTrace),
							Encoding.UTF8);
	}
}

public class LogInfo : ILog
{
	public LogInfo(string path) : base(path)
	{

	}

	public override void Log(string text,string stackTrace)
	{
		File.AppendAllText(logPath,
							string.Format("{0} Info: {1}\n",
								DateTime.Now,
								text),
							Encoding.UTF8);
	}
}

public class LogUI
{
	internal struct LogElement
	{
		public LogType type;
		public string message;
	}
	internal class UILogPrinter : MonoBehaviour
	{
		protected LogUI _log;

		protected static UILogPrinter _instance;

		protected GUIStyle style = new GUIStyle
		{
			fontSize = 20,
		};

		protected Vector2 scrollPos = Vector2.zero;

		public static void Create(LogUI logUI)
		{
			if (null == _instance)
			{
				GameObject go = new GameObject("UILogPrinter");
				// One hidden printer survives scene loads. Each new LogUI rebinds it, so only the
				// most recently created LogUI is drawn.
				DontDestroyOnLoad(go);
				go.hideFlags = HideFlags.HideInHierarchy;

				_instance = go.AddComponent<UILogPrinter>();
			}

			_instance._log = logUI;
		}

        float fps = 0;
		void OnGUI()
		{
			if (_log == null)
			{
				return;
			}

			scrollPos = GUILayout.BeginScrollView(scrollPos);

			List<LogElement> context = _log.GetContext();
			for (int i = 0; i < context.Count; i++)
			{
                var element = context[i];
                // Exception, Error, Assert and any other type fall into the red branch.
                switch (element.type)
                {
                    case LogType.Exception:
                    case LogType.Error:
                    default:
                        style.normal.textColor = Color.red;
                        GUILayout.Label(context[i].message, style);
                        break;
                    case LogType.Warning:
                        style.normal.textColor = Color.yellow;
                        GUILayout.Label(context[i].message, style);
                        break;
                    case LogType.Log:
                        style.normal.textColor = Color.white;
                        GUILayout.Label(context[i].message, style);
                        break;

                }
			}
			GUILayout.EndScrollView();
            GUILayout.BeginHorizontal();
            {
                // Exponential smoothing with a time constant of about half a second. At 60 fps,
                // deltaTime ≈ 0.0167, so the weighting is 0.0167/0.5167 ≈ 0.032 and the shown
                // value moves about 3% toward the current rate each frame.
                float weighting = Time.deltaTime / (0.5f + Time.deltaTime);
                float current_fps = 1.0f / Time.deltaTime;
                fps = Mathf.Lerp(fps, current_fps, weighting);
                GUILayout.Label(string.Format("FPS: {0}", (int)fps));
                if (GUILayout.Button("Clear"))
                {
                    // Empties the shared list, which otherwise grows with every accepted message.
                    _log.mLines.Clear();
                }
                GUILayout.EndHorizontal();
            }
		}
	}

	internal List<LogElement> mLines = new List<LogElement>();

	public LogUI()
	{
		UILogPrinter.Create(this);

	}

	public void Log(LogType type, params object[] objs)
	{
         LogElement element = new LogElement();
        element.type = type;
        var builder = new System.Text.StringBuilder();
        // Called as (type, message, stackTrace). The first object is always kept, and later ones
        // only for types other than Warning and Log. For example, an Error gives "msg\ntrace\n"
        // and a Warning gives "msg\n".
        for(int i = 0; i < objs.Length; ++i)
        {
            var obj = objs[i];
            if (i == 0)
                builder.AppendLine(obj.ToString());
            if (i > 0 && type != LogType.Warning && type != LogType.Log)
                builder.AppendLine(obj.ToString());
        }
            
        element.message = builder.ToString();

		mLines.Add(element);
	}

	internal List<LogElement> GetContext()
	{
		return mLines;
	}
}

public class LogWarning : ILog
{
	public LogWarning(string path) : base(path)
	{

	}

	public override void Log(string text,string stackTrace)
	{
		File.AppendAllText(logPath,
							string.Format("{0} Warning: {1}\n",
								DateTime.Now,
								text),
							Encoding.UTF8);
	}
}
