/*
 * Base for log writers: each one keeps a file path and writes entries.
 */
using UnityEngine;


public abstract class ILog
{
    protected readonly string logPath;

    protected ILog(string path)
    {
        logPath = path;
    }

    public abstract void Log(string text,string stackTrace);
}
