// Stand-in for UnityEngine's Debug: log messages written to the console and handed to Application's log callback (written from the game's calls).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log, Environment.StackTrace);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, Environment.StackTrace);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, Environment.StackTrace);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        }

        static void Write(object message, LogType type, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            // Written to Engine.LogOutput, with a [type] prefix for every type except Log, instead
            // of to Unity's console and log file.
            TextWriter output = Engine.LogOutput;
            if (type == LogType.Log)
                output.WriteLine(text);
            else
                output.WriteLine("[" + type + "] " + text);
            if (type == LogType.Exception)
                output.WriteLine(stackTrace);
            Application.ReportLog(text, stackTrace, type);
        }
    }
}
