using UnityEngine;

/// <summary>
/// Plays the game's sounds through two AudioSources on the Managers object: one looping for the
/// background music, one for effects. A sound is the clip Resources/Sound/&lt;CM_SOUND name&gt;.
/// </summary>
public class SoundManager : MonoBehaviour
{
	AudioSource bgm;
	AudioSource effect;

	public void Initialize()
	{
		bgm = gameObject.AddComponent<AudioSource>();
		bgm.loop = true;
		effect = gameObject.AddComponent<AudioSource>();
	}

	public void Delete()
	{
		bgm.Stop();
		bgm = null;
		effect = null;
	}

	/// <summary>
	/// Replaces the music that is playing.
	/// </summary>
	public void BgmSoundPlay(CM_SOUND sound)
	{
		bgm.clip = Load(sound);
		bgm.Play();
	}

	/// <summary>
	/// Plays an effect over whatever is playing.
	/// </summary>
	public void EffectSoundPlay(CM_SOUND sound)
	{
		effect.PlayOneShot(Load(sound));
	}

	AudioClip Load(CM_SOUND sound)
	{
		return Resources.Load<AudioClip>("Sound/" + sound.ToString());
	}
}
