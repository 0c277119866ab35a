// Stand-in for Unity's UnityEngine.AnimationClip: a clip asset. It has no curves, so its length is set
// directly (stand-in only setter; a blank clip lasts 0 seconds).
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}
}
