/*
 * Plays clips picked by index from MusicClipsArr or SENClipsArr, each on its own AudioSource and
 * looping at its inspector volume. Update keeps this object on AudioListenerTransform when one is
 * set.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource MusicSource;
	public AudioSource SENSource;
	public AudioClip[] MusicClipsArr;
	public AudioClip[] SENClipsArr;
	public float MusicVolume = 1f;
	public float SFX_SENVolume = 1f;

	[HideInInspector]
	public Transform AudioListenerTransform;

	private static SoundManager _reference = null;
	public static SoundManager Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	void Update()
	{
		if (AudioListenerTransform)
		{
			transform.position = AudioListenerTransform.position;
		}
	}

	public void PlayMusic(int id)
	{
		play(MusicSource, MusicClipsArr[id], MusicVolume);
	}

	public void PlaySEN(int id)
	{
		play(SENSource, SENClipsArr[id], SFX_SENVolume);
	}

	public void StopMusic()
	{
		MusicSource.Stop();
	}

	private void play(AudioSource source, AudioClip clip, float volume)
	{
		// Loop is set for SEN clips too, so a SEN clip repeats until the next PlaySEN replaces it.
		source.clip = clip;
		source.loop = true;
		source.volume = volume;
		source.Play();
	}
}
