// Unity stand-in: plays a clip (no sound here: it only keeps what is playing).
namespace UnityEngine;

public class AudioSource : Behaviour
{
	public AudioClip clip;
	public float volume = 1f;
	public bool loop;
	public bool isPlaying;

	public void Play()
	{
		isPlaying = clip;
	}

	public void Stop()
	{
		isPlaying = false;
	}
}
