// Stand-in for Unity's UnityEngine.Debug: every Log* line is printed to the console, appended to
// Engine.Log and handed to the callback set by Application.RegisterLogCallback with its LogType.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write(LogType.Log, message, "");
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message, "");
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message, Environment.StackTrace);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		private static bool s_inCallback;

		private static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
			Engine.Log.Add(text);
			Application.LogCallback callback = Application.s_logCallback;
			if (callback != null && !s_inCallback)
			{
				s_inCallback = true;
				try
				{
					callback(text, stackTrace, type);
				}
				finally
				{
					s_inCallback = false;
				}
			}
		}
	}
}
