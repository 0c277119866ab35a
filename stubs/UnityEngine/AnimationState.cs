// Stand-in for Unity's UnityEngine.AnimationState: one clip of an Animation.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		internal AnimationState(AnimationClip clip)
		{
			this.clip = clip;
		}

		public AnimationClip clip { get; private set; }
	}
}
