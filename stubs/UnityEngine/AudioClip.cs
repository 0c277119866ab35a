// Stand-in for Unity's UnityEngine.AudioClip: a sound asset (a blank placeholder; only its name).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
