// Stand-ins for Unity's yield instructions: YieldInstruction, Coroutine (what StartCoroutine returns; a
// coroutine may yield it to wait for it), WaitForSeconds (scaled time), WaitForEndOfFrame.
// The frame loop that resumes them is in Coroutines.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine }

		internal MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal bool Done;
		internal Wait Kind;
		internal int WaitFrame;
		internal float WaitUntil;
		internal Coroutine WaitFor;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
