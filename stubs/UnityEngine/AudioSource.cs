// Stand-in for Unity's UnityEngine.AudioSource: plays AudioClips; nothing is heard, every play appends
// the clip's name to Engine.Sounds.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public void Play()
		{
			if (clip != null)
			{
				Engine.Sounds.Add(clip.name);
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
			{
				Engine.Sounds.Add(clip.name);
			}
		}

		public void Stop()
		{
		}
	}
}
