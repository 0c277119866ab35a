// Stand-in for Unity's UnityEngine.Input: keys, axes, mouse and touches as the host's part feeds them
// through Engine.Key/Axis/Mouse/Touches. GetKeyDown (and GetMouseButtonDown) is true during the first
// frame that Engine.Run runs after the key goes down; touches last for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_heldLastFrame = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		internal static Vector3 s_mousePosition;
		internal static Touch[] s_touches = new Touch[0];
		internal static bool s_touchesFresh;

		public static bool GetKey(KeyCode key)
		{
			return s_held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_down.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return s_axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static Vector3 mousePosition
		{
			get { return s_mousePosition; }
		}

		public static int touchCount
		{
			get { return s_touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return s_touches[index];
		}

		/// <summary>Start of a frame: keys gone down since the last frame; touches not fed again are gone.</summary>
		internal static void BeginFrame()
		{
			s_down.Clear();
			foreach (KeyCode k in s_held)
			{
				if (!s_heldLastFrame.Contains(k))
				{
					s_down.Add(k);
				}
			}
			s_heldLastFrame.Clear();
			s_heldLastFrame.UnionWith(s_held);
			if (!s_touchesFresh)
			{
				s_touches = new Touch[0];
			}
			s_touchesFresh = false;
		}

		internal static void Reset()
		{
			s_held.Clear();
			s_heldLastFrame.Clear();
			s_down.Clear();
			s_axes.Clear();
			s_mousePosition = Vector3.zero;
			s_touches = new Touch[0];
			s_touchesFresh = false;
		}
	}
}
