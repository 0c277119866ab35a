// Stand-in-only entry points of the Unity engine stand-in (Unity has no such type): what the host's part
// (examples/Play) and the tests use to run the scripts instead of the Unity player.
//   Engine.Reset()                  empty scene (every object destroyed, no messages), PlayerPrefs cleared,
//                                   Time (time 0, timeScale 1), Input, Screen (1280x720), physics layer pairs,
//                                   Log, Sounds, Gui, loaded prefabs, Application callback/level name.
//   Engine.Run(frames, deltaTime)   runs N frames: Start for new scripts, FixedUpdate (+ trigger
//                                   messages) per fixed step, OnMouseDrag (MouseEvents.cs),
//                                   Update, coroutines, LateUpdate,
//                                   OnGUI (Gui record reset then filled), end-of-frame coroutines, deferred
//                                   destroys. deltaTime = the real (unscaled) frame time.
//   Engine.Key(key, down)           held state; GetKeyDown is true in the first frame after going down.
//   Engine.Axis(name, value)        Input.GetAxis value.
//   Engine.Mouse(pos, button0)      Input.mousePosition and mouse button 0.
//   Engine.Touches(touches)         Input.touchCount and GetTouch for the next frame.
//   Engine.Pause(paused)            OnApplicationPause to every live script.
//   Engine.Focus(focused)           OnApplicationFocus to every live script.
//   Engine.Click(go)                go.SendMessage("OnClick") (NGUI's UIButton.OnClick sets UIButton.current).
//   Engine.Press(go, pressed), Engine.Drag(go, delta)   OnPress(bool) / OnDrag(Vector2).
//   Engine.Level(name)              Application.loadedLevelName (the scene the run stands for).
//   Engine.Log                      every Debug.Log* message since Reset (also printed to the console).
//   Engine.Sounds                   names of AudioClips played (AudioSource.Play/PlayOneShot) since Reset.
//   Engine.Gui                      what OnGUI drew in the last frame (GUI.Label text or texture name).
//   Engine.GuiRects                 where on the screen each of those was drawn (its Rect through GUI.matrix).
//   Engine.QuitRequested            Application.Quit since Reset.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Sounds = new List<string>();
		public static readonly List<string> Gui = new List<string>();
		public static readonly List<Rect> GuiRects = new List<Rect>();

		public static bool QuitRequested
		{
			get { return Application.s_quitRequested; }
		}

		public static void Reset()
		{
			Scene.Clear();
			Resources.Reset();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Physics.Reset();
			MouseEvents.Reset();
			GUI.Reset();
			Application.Reset();
			QualitySettings.vSyncCount = 1;
			Log.Clear();
			Sounds.Clear();
			Gui.Clear();
			GuiRects.Clear();
		}

		public static void Run(int frames = 1, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < frames; i++)
			{
				Frame(deltaTime);
			}
		}

		private static void Frame(float dt)
		{
			Input.BeginFrame();
			Time.s_frameCount++;
			Time.s_unscaledDeltaTime = dt;
			Time.s_deltaTime = dt * Time.timeScale;
			Time.s_time += Time.s_deltaTime;
			Time.s_realtime += dt;

			RunStarts();

			while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6)
			{
				Time.s_fixedTime += Time.fixedDeltaTime;
				Time.s_inFixedStep = true;
				try
				{
					Each("FixedUpdate");
					Physics.Step();
				}
				finally
				{
					Time.s_inFixedStep = false;
				}
			}

			MouseEvents.Send();
			Each("Update");
			Coroutines.ResumeAfterUpdate();
			Each("LateUpdate");
			Gui.Clear();
			GuiRects.Clear();
			GUI.BeginFrame();
			Each("OnGUI");
			Coroutines.ResumeEndOfFrame();
			Scene.ProcessPendingDestroys();
		}

		/// <summary>Start for every script that is live and has not started yet (also those that the Starts add).</summary>
		private static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Scene.Scripts.ToArray())
				{
					if (mb.m_live && !mb.m_started && !mb.m_destroyed)
					{
						mb.m_started = true;
						any = true;
						// A Start that returns IEnumerator runs as a coroutine, as in Unity.
						if (Messages.Invoke(mb, "Start", null, false) is System.Collections.IEnumerator routine && mb.m_gameObject.activeInHierarchy)
						{
							Coroutines.Start(mb, routine);
						}
					}
				}
			}
		}

		private static void Each(string message)
		{
			foreach (MonoBehaviour mb in Scene.Scripts.ToArray())
			{
				if (mb.m_live && mb.m_started && !mb.m_destroyed)
				{
					Messages.Call(mb, message);
				}
			}
		}

		private static void ToEveryScript(string message, bool value)
		{
			foreach (MonoBehaviour mb in Scene.Scripts.ToArray())
			{
				if (mb.m_awoken && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
				{
					Messages.Call(mb, message, value);
				}
			}
		}

		public static void Key(KeyCode key, bool down)
		{
			if (down)
			{
				Input.s_held.Add(key);
			}
			else
			{
				Input.s_held.Remove(key);
			}
		}

		public static void Axis(string name, float value)
		{
			Input.s_axes[name] = value;
		}

		public static void Mouse(Vector3 position, bool button0)
		{
			Input.s_mousePosition = position;
			Key(KeyCode.Mouse0, button0);
		}

		public static void Touches(params Touch[] touches)
		{
			Input.s_touches = (Touch[])touches.Clone();
			Input.s_touchesFresh = true;
		}

		public static void Pause(bool paused)
		{
			ToEveryScript("OnApplicationPause", paused);
		}

		public static void Focus(bool focused)
		{
			ToEveryScript("OnApplicationFocus", focused);
		}

		public static void Click(GameObject go)
		{
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		public static void Press(GameObject go, bool pressed)
		{
			go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		}

		public static void Drag(GameObject go, Vector2 delta)
		{
			go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		}

		public static void Level(string name)
		{
			Application.s_loadedLevelName = name;
		}
	}
}
