// Stand-in for Unity's UnityEngine.Time: frame timing, advanced by the engine stand-in's frame loop
// (Engine.Run). deltaTime follows timeScale, unscaledDeltaTime does not.
namespace UnityEngine
{
	public static class Time
	{
		// Clocks accumulate in double, so that N frames of 1/N seconds add up to one second.
		internal static double s_time, s_realtime, s_fixedTime;
		internal static float s_deltaTime, s_unscaledDeltaTime;
		internal static int s_frameCount;
		internal static bool s_inFixedStep;
		private static float s_timeScale = 1f;
		private static float s_fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return (float)(s_inFixedStep ? s_fixedTime : s_time); }
		}

		public static float deltaTime
		{
			get { return s_inFixedStep ? s_fixedDeltaTime : s_deltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_unscaledDeltaTime; }
		}

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value; }
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_realtime; }
		}

		public static int frameCount
		{
			get { return s_frameCount; }
		}

		internal static void Reset()
		{
			s_time = s_realtime = s_fixedTime = 0.0;
			s_deltaTime = s_unscaledDeltaTime = 0f;
			s_frameCount = 0;
			s_inFixedStep = false;
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
		}
	}
}
