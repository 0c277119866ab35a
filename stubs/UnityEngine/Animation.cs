// Stand-in for Unity's legacy UnityEngine.Animation: a set of named clips (AnimationStates, enumerable).
// Play() plays `clip`: the clip's name is recorded in `played`, and the animation is playing (isPlaying)
// for the clip's length of scaled time. Nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState>();
		private float m_endTime = -1f;

		public AnimationClip clip { get; set; }

		/// <summary>Stand-in only: names of the clips Play started, oldest first.</summary>
		public List<string> played { get; } = new List<string>();

		public void AddClip(AnimationClip clip, string newName)
		{
			m_states.RemoveAll(s => s.name == newName);
			m_states.Add(new AnimationState(clip, newName));
		}

		public bool isPlaying
		{
			get { return Time.time < m_endTime; }
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			m_endTime = Time.time + clip.length;
			played.Add(clip.name);
			return true;
		}

		public void Stop()
		{
			m_endTime = -1f;
		}

		public IEnumerator GetEnumerator()
		{
			return m_states.ToArray().GetEnumerator();
		}
	}
}
