// Stand-in for Unity's UnityEngine.AudioSource: plays AudioClips; nothing is heard, every play appends
// the clip's name to Engine.Sounds. A clip plays (isPlaying) for its length unless it loops.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		private float m_endTime = -1f;
		private bool m_playing;

		public bool isPlaying
		{
			get { return m_playing && (loop || (float)Time.s_unscaledTime < m_endTime); }
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			m_playing = true;
			m_endTime = (float)Time.s_unscaledTime + clip.length;
			Engine.Sounds.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
			{
				Engine.Sounds.Add(clip.name);
			}
		}

		public void Stop()
		{
			m_playing = false;
		}
	}
}
