/*
 * Wraps UnityEngine.Debug under the same name, which other files select with a using alias. Most
 * log calls prefix the text with the milliseconds since the level loaded, while asserts, line
 * drawing and exceptions pass through unchanged. A few overloads produce no output.
 */
using System;
using UnityEngine;

namespace SYSALIN
{
	public static partial class Debug
	{
		public const string UnityObjectProperty = "UnityObject";

		public static bool ExtractStackTraces { get; set; }

		public static void Assert(bool condition, UnityEngine.Object context = null)
		{
			UnityEngine.Debug.Assert(condition, context);
		}

		public static void Assert(bool condition, object message, UnityEngine.Object context = null)
		{
			UnityEngine.Debug.Assert(condition, message, context);
		}

		/// <summary>
		/// The filtered overload writes nothing.
		/// </summary>
		public static void Log(string filter, object message, UnityEngine.Object context = null)
		{
		}

		/// <summary>
		/// Calls message.ToString(), so a null message throws before anything is logged.
		/// </summary>
		public static void Log(object message, UnityEngine.Object context = null)
		{
			UnityEngine.Debug.Log(PrependFrameTime(message.ToString()), context);
		}

		public static void LogError(object message, UnityEngine.Object context = null)
		{
			UnityEngine.Debug.LogError(PrependFrameTime(message.ToString()), context);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			UnityEngine.Debug.LogError(PrependFrameTime(string.Format(format, args)));
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true)
		{
			UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
		}

		public static void DrawRay(Vector3 start, Vector3 direction, Color color = default, float duration = 0f, bool depthTest = true)
		{
			UnityEngine.Debug.DrawRay(start, direction, color, duration, depthTest);
		}

		public static void LogException(Exception exception, UnityEngine.Object context = null)
		{
			UnityEngine.Debug.LogException(exception, context);
		}

		public static void LogInfo(object message, UnityEngine.Object context = null)
		{
			UnityEngine.Debug.Log(PrependFrameTime(message.ToString()), context);
		}

		/// <summary>
		/// Writes nothing.
		/// </summary>
		public static void LogTrace(object message, UnityEngine.Object context = null)
		{
		}

		/// <summary>
		/// A log line about this client's own work (as opposed to the host's).
		/// </summary>
		public static void LogClient(object message, UnityEngine.Object context = null)
		{
			// Built by concatenation, so a null message logs just the prefix, unlike Log.
			UnityEngine.Debug.Log(PrependFrameTime("[Client] " + message), context);
		}

		/// <summary>
		/// True in development builds, as UnityEngine.Debug reports it.
		/// </summary>
		public static bool isDebugBuild => UnityEngine.Debug.isDebugBuild;

		public static void LogWarning(object message, UnityEngine.Object context = null)
		{
			// Goes through unityLogger with LogType.Warning rather than
			// UnityEngine.Debug.LogWarning.
			UnityEngine.Debug.unityLogger.Log(LogType.Warning, (object)PrependFrameTime(message.ToString()), context);
		}


		/// <summary>
		/// Same as LogWarning, with the context given first.
		/// </summary>
		public static void AtWarning(UnityEngine.Object context, object message) => LogWarning(message, context);

		public static string PrependFrameNumber(string original)
		{
			return "[Frame: " + Time.frameCount + "]" + original;
		}

		public static string PrependFrameTime(string original)
		{
			// Example: 2.3456 s since load rounds to 2346, giving "[Time: 2346]" with no space
			// before the text.
			return "[Time: " + Mathf.RoundToInt(Time.timeSinceLevelLoad * 1000) + "]" + original;
		}

		/// <summary>
		/// Writes nothing.
		/// </summary>
		public static void PLog(params object[] objs)
		{
		}
	}
}
