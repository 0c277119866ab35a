// Stand-in for Unity's UnityEngine.AudioClip: a sound asset (a blank placeholder; only its name and length).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}
}
