// Stand-in for the Unity engine (UnityEngine.Debug, ILogger, Logger, LogType): logging to the console (Console.Out); drawing calls are inert;
// System.Diagnostics debug and trace output (Debug.Fail, failed Debug.Assert) goes to the log, as Unity's runtime sends it.
using System;

namespace UnityEngine
{
    /// <summary>Kind of a log message.</summary>
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    /// <summary>Where log messages go.</summary>
    public interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    /// <summary>A logger with a filter.</summary>
    public interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void Log(LogType logType, object message, Object context);
        void Log(LogType logType, string tag, object message);
        void Log(LogType logType, string tag, object message, Object context);
        void Log(object message);
        void Log(string tag, object message);
        void Log(string tag, object message, Object context);
        void LogWarning(string tag, object message);
        void LogWarning(string tag, object message, Object context);
        void LogError(string tag, object message);
        void LogError(string tag, object message, Object context);
        void LogFormat(LogType logType, string format, params object[] args);
        void LogException(Exception exception);
    }

    /// <summary>Writes messages to the console and raises Application.logMessageReceived.</summary>
    internal sealed class ConsoleLogHandler : ILogHandler
    {
        /// <summary>
        /// The context object is ignored by this handler, unlike Unity, whose console links a
        /// logged message to its context object.
        /// </summary>
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            Write(logType, message, string.Empty);
        }

        public void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        private static void Write(LogType logType, string message, string stackTrace)
        {
            string prefix = logType == LogType.Log ? string.Empty : "[" + logType + "] ";
            Console.Out.WriteLine(prefix + message);
            Application.RaiseLogMessage(message, stackTrace, logType);
        }
    }

    /// <summary>A logger handing messages to its handler when its filter lets them pass.</summary>
    public class Logger : ILogger
    {
        public Logger(ILogHandler logHandler)
        {
            this.logHandler = logHandler;
            logEnabled = true;
            filterLogType = LogType.Log;
        }

        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; }
        public LogType filterLogType { get; set; }

        public bool IsLogTypeAllowed(LogType logType)
        {
            if (!logEnabled)
            {
                return false;
            }
            if (logType == LogType.Exception)
            {
                return true;
            }
            if (filterLogType != LogType.Exception)
            {
                return logType <= filterLogType;
            }
            return false;
        }

        private static string Text(object message)
        {
            // Formattable values such as floats are turned to text with the current culture here,
            // unlike Unity's logger, which formats them with the invariant culture.
            return message == null ? "Null" : message is Object o && o == null ? "null" : message.ToString();
        }

        public void Log(LogType logType, object message)
        {
            if (IsLogTypeAllowed(logType))
            {
                logHandler.LogFormat(logType, null, "{0}", Text(message));
            }
        }

        public void Log(LogType logType, object message, Object context)
        {
            if (IsLogTypeAllowed(logType))
            {
                logHandler.LogFormat(logType, context, "{0}", Text(message));
            }
        }

        public void Log(LogType logType, string tag, object message)
        {
            if (IsLogTypeAllowed(logType))
            {
                logHandler.LogFormat(logType, null, "{0}: {1}", tag, Text(message));
            }
        }

        public void Log(LogType logType, string tag, object message, Object context)
        {
            if (IsLogTypeAllowed(logType))
            {
                logHandler.LogFormat(logType, context, "{0}: {1}", tag, Text(message));
            }
        }

        public void Log(object message) { Log(LogType.Log, message); }
        public void Log(string tag, object message) { Log(LogType.Log, tag, message); }
        public void Log(string tag, object message, Object context) { Log(LogType.Log, tag, message, context); }
        public void LogWarning(string tag, object message) { Log(LogType.Warning, tag, message); }
        public void LogWarning(string tag, object message, Object context) { Log(LogType.Warning, tag, message, context); }
        public void LogError(string tag, object message) { Log(LogType.Error, tag, message); }
        public void LogError(string tag, object message, Object context) { Log(LogType.Error, tag, message, context); }

        public void LogFormat(LogType logType, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType))
            {
                logHandler.LogFormat(logType, null, format, args);
            }
        }

        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            if (IsLogTypeAllowed(logType))
            {
                logHandler.LogFormat(logType, context, format, args);
            }
        }

        public void LogException(Exception exception)
        {
            if (logEnabled)
            {
                logHandler.LogException(exception, null);
            }
        }

        public void LogException(Exception exception, Object context)
        {
            if (logEnabled)
            {
                logHandler.LogException(exception, context);
            }
        }
    }

    /// <summary>Logging and debug drawing.</summary>
    public static class Debug
    {
        private static readonly ILogger s_Logger = new Logger(new ConsoleLogHandler());

        public static ILogger unityLogger => s_Logger;
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false in non-development player
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static bool developerConsoleVisible { get; set; }
        public static bool developerConsoleEnabled { get; set; }

        public static void Log(object message) { s_Logger.Log(LogType.Log, message); }
        public static void Log(object message, Object context) { s_Logger.Log(LogType.Log, message, context); }
        public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }
        public static void LogFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Log, context, format, args); }
        public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { s_Logger.Log(LogType.Warning, message, context); }
        public static void LogWarningFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, format, args); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, context, format, args); }
        public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { s_Logger.Log(LogType.Error, message, context); }
        public static void LogErrorFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Error, format, args); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { s_Logger.LogFormat(LogType.Error, context, format, args); }
        public static void LogException(Exception exception) { s_Logger.LogException(exception, null); }
        public static void LogException(Exception exception, Object context) { s_Logger.LogException(exception, context); }
        public static void LogAssertion(object message) { s_Logger.Log(LogType.Assert, message); }
        public static void LogAssertion(object message, Object context) { s_Logger.Log(LogType.Assert, message, context); }
        public static void LogAssertionFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Assert, format, args); }

        /// <summary>
        /// These Assert overloads carry no Conditional attribute here, so calls to them are always
        /// compiled in, unlike Unity, where they are compiled only when UNITY_ASSERTIONS is
        /// defined.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, "Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, message);
            }
        }

        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, message);
            }
        }

        public static void Assert(bool condition, Object context)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, (object)"Assertion failed", context);
            }
        }

        public static void Assert(bool condition, object message, Object context)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, message, context);
            }
        }

        public static void Assert(bool condition, string message, Object context)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, (object)message, context);
            }
        }

        public static void AssertFormat(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                s_Logger.LogFormat(LogType.Assert, format, args);
            }
        }

        /// <summary>
        /// The drawing calls have empty bodies in this stub, unlike Unity, which draws the line or
        /// ray in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        /// <summary>
        /// Empty in this stub, unlike Unity, where Break pauses the editor, DebugBreak breaks into
        /// an attached native debugger and ClearDeveloperConsole clears the development console.
        /// </summary>
        public static void Break() { }
        public static void DebugBreak() { }
        public static void ClearDeveloperConsole() { }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Hands System.Diagnostics debug and trace output to the log: a failure (Debug.Fail, a failed
    /// Debug.Assert) is logged as an assertion and the program goes on, where .NET's default
    /// listener would end the process.
    /// </summary>
    internal sealed class LogTraceListener : System.Diagnostics.TraceListener
    {
        public override void Write(string message)
        {
            Debug.Log(message);
        }

        public override void WriteLine(string message)
        {
            Debug.Log(message);
        }

        public override void Fail(string message, string detailMessage)
        {
            Debug.LogAssertion(message);
        }
    }

    /// <summary>Stack traces as text.</summary>
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            // Gives the .NET runtime's stack trace text, which includes the frames of this method
            // and Environment itself, unlike Unity, which formats frames in its own style.
            return System.Environment.StackTrace;
        }
    }
}
