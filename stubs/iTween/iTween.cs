// Stand-in for the iTween animation library (used through the StansAssets.Animation namespace).
// MoveTo/ScaleTo add an iTween component to the target that eases its world position / local scale
// to the value given under "position" / "scale" over "time" seconds (default 1) with iTween's
// default ease-out-expo curve, then removes itself. A new tween replaces one of the same kind on
// the same object; Stop removes every running tween.
using System;
using System.Collections;
using UnityEngine;

namespace StansAssets.Animation
{
	public class iTween : MonoBehaviour
	{
		enum Kind { Move, Scale }

		Kind kind;
		Vector3 start;
		Vector3 end;
		float time = 1f;
		float elapsed;
		bool started;

		/// <summary>A Hashtable from alternating key, value arguments.</summary>
		public static Hashtable Hash(params object[] args)
		{
			if (args.Length % 2 != 0)
			{
				Debug.LogError("iTween.Hash: arguments must be key/value pairs");
				return null;
			}
			Hashtable table = new Hashtable(args.Length / 2);
			for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
			return table;
		}

		public static void MoveTo(GameObject target, Hashtable args)
		{
			Launch(target, Kind.Move, (Vector3)args["position"], args);
		}

		public static void ScaleTo(GameObject target, Hashtable args)
		{
			Launch(target, Kind.Scale, (Vector3)args["scale"], args);
		}

		public static void Stop()
		{
			foreach (iTween tw in FindObjectsOfType<iTween>())
			{
				tw.enabled = false;
				Destroy(tw);
			}
		}

		static void Launch(GameObject target, Kind kind, Vector3 end, Hashtable args)
		{
			foreach (iTween old in target.GetComponents<iTween>())
			{
				if (old.kind != kind) continue;
				old.enabled = false;
				Destroy(old);
			}
			iTween tw = target.AddComponent<iTween>();
			tw.kind = kind;
			tw.end = end;
			if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
		}

		void Update()
		{
			if (!started)
			{
				start = kind == Kind.Move ? transform.position : transform.localScale;
				started = true;
			}
			elapsed += Time.deltaTime;
			float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
			float eased = t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			Vector3 v = start + (end - start) * eased;
			if (kind == Kind.Move) transform.position = v;
			else transform.localScale = v;
			if (t >= 1f) Destroy(this);
		}
	}
}
