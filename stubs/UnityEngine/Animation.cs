// Stand-in for Unity's legacy UnityEngine.Animation: a set of clips (AnimationStates, enumerable).
// Play() plays `clip`: the clip's name is recorded in `played`. Nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }

		/// <summary>Stand-in only: names of the clips Play started, oldest first.</summary>
		public List<string> played { get; } = new List<string>();

		public void AddClip(AnimationClip clip, string newName)
		{
			m_states.Add(new AnimationState(clip));
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			played.Add(clip.name);
			return true;
		}

		public IEnumerator GetEnumerator()
		{
			return m_states.ToArray().GetEnumerator();
		}
	}
}
