// Stand-in for Unity's UnityEngine.Application: a player (not the editor) in Korean, the loaded scene's
// name, the log callback (RegisterLogCallback), Quit (recorded), and a persistent data folder (a temp
// folder).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_logCallback;
		internal static string s_loadedLevelName;
		internal static string s_persistentDataPath;

		internal static bool s_quitRequested;

		public static bool isEditor
		{
			get { return false; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.Korean; }
		}

		public static string loadedLevelName
		{
			get { return s_loadedLevelName; }
		}

		public static bool runInBackground { get; set; }

		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null)
				{
					s_persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
					Directory.CreateDirectory(s_persistentDataPath);
				}
				return s_persistentDataPath;
			}
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			s_logCallback = handler;
		}

		public static void Quit()
		{
			s_quitRequested = true;
		}

		internal static void Reset()
		{
			s_logCallback = null;
			s_loadedLevelName = "";
			s_quitRequested = false;
			runInBackground = false;
			targetFrameRate = -1;
		}
	}
}
