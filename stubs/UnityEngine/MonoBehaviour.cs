// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of every script. Its messages (Awake, Start,
// Update, ...) are found by name and called by the engine stand-in (Scene.cs, Engine.cs); coroutines
// run in the frame loop (Coroutines.cs).
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Lifecycle state kept by the stand-in: Awake called, OnEnable delivered (OnDisable owed), Start called.
		[NonSerialized] internal bool m_awoken;
		[NonSerialized] internal bool m_live;
		[NonSerialized] internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopOwner(this);
		}
	}
}
