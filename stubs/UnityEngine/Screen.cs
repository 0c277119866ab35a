// Stand-in for Unity's UnityEngine.Screen: a 1280x720 screen unless SetResolution says otherwise.
namespace UnityEngine
{
	public static class Screen
	{
		internal static int s_width = 1280;
		internal static int s_height = 720;

		public static int width
		{
			get { return s_width; }
		}

		public static int height
		{
			get { return s_height; }
		}

		public static bool lockCursor { get; set; }

		public static bool fullScreen { get; set; } = true;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_width = width;
			s_height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			s_width = 1280;
			s_height = 720;
			lockCursor = false;
			fullScreen = true;
		}
	}
}
