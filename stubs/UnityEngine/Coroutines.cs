// Part of the Unity engine stand-in (no Unity type of its own): runs coroutines the way Unity does.
// StartCoroutine runs the routine to its first yield at once; then the frame loop resumes it:
// null (or any other value) -> next frame, after Update; WaitForSeconds -> once Time.time (scaled) has
// passed; WaitForEndOfFrame -> at the end of the frame;
// a nested IEnumerator runs inside the same coroutine; a Coroutine is waited for until it ends.
// A coroutine ends with its object (destroyed or deactivated); disabling the script does not stop it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		internal static readonly List<Coroutine> All = new List<Coroutine>();
		private static bool s_inEndOfFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine not started: the game object '" + owner.name + "' is inactive");
				return null;
			}
			Coroutine c = new Coroutine();
			c.Owner = owner;
			c.Stack.Push(routine);
			All.Add(c);
			Step(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			while (!c.Done)
			{
				IEnumerator top = c.Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.Done)
				{
					return;
				}
				if (!moved)
				{
					c.Stack.Pop();
					if (c.Stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				object y = top.Current;
				c.WaitFrame = Time.frameCount;
				if (y is IEnumerator nested)
				{
					c.Stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.Done)
					{
						continue;
					}
					c.Kind = Coroutine.Wait.Routine;
					c.WaitFor = other;
				}
				else if (y is WaitForSeconds ws)
				{
					c.Kind = Coroutine.Wait.Seconds;
					c.WaitUntil = Time.time + ws.m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					c.Kind = Coroutine.Wait.EndOfFrame;
					if (s_inEndOfFrame)
					{
						c.WaitFrame++;
					}
				}
				else
				{
					c.Kind = Coroutine.Wait.NextFrame;
				}
				return;
			}
		}

		private static void Finish(Coroutine c)
		{
			c.Done = true;
			c.Stack.Clear();
			All.Remove(c);
		}

		internal static void StopOwner(MonoBehaviour owner)
		{
			foreach (Coroutine c in All.ToArray())
			{
				if (ReferenceEquals(c.Owner, owner))
				{
					Finish(c);
				}
			}
		}

		/// <summary>Resumes the coroutines waiting for a frame, for time or for another coroutine (after Update).</summary>
		internal static void ResumeAfterUpdate()
		{
			foreach (Coroutine c in All.ToArray())
			{
				if (c.Done || !Runnable(c))
				{
					continue;
				}
				bool ready = false;
				switch (c.Kind)
				{
					case Coroutine.Wait.NextFrame:
						ready = Time.frameCount > c.WaitFrame;
						break;
					case Coroutine.Wait.Seconds:
						ready = Time.frameCount > c.WaitFrame && Time.time >= c.WaitUntil;
						break;
					case Coroutine.Wait.Routine:
						ready = c.WaitFor.Done;
						break;
				}
				if (ready)
				{
					Step(c);
				}
			}
		}

		internal static void ResumeEndOfFrame()
		{
			s_inEndOfFrame = true;
			try
			{
				foreach (Coroutine c in All.ToArray())
				{
					if (!c.Done && c.Kind == Coroutine.Wait.EndOfFrame && Time.frameCount >= c.WaitFrame && Runnable(c))
					{
						Step(c);
					}
				}
			}
			finally
			{
				s_inEndOfFrame = false;
			}
		}

		private static bool Runnable(Coroutine c)
		{
			if (!Object.IsAlive(c.Owner) || !c.Owner.m_gameObject.activeInHierarchy)
			{
				Finish(c);
				return false;
			}
			return true;
		}
	}
}
