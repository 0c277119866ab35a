// Stand-in for Unity's UnityEngine.AnimationState: one named clip of an Animation.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float speed { get; set; } = 1f;

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}
	}
}
