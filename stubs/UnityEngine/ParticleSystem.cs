// Unity stand-in: a particle system that plays for its duration.
namespace UnityEngine;

public class ParticleSystem : Component
{
	public Color startColor = Color.white;
	public float duration = 1f;

	private float _endTime = -1f;

	public bool isPlaying
	{
		get { return Time.time < _endTime; }
	}

	public void Play()
	{
		_endTime = Time.time + duration;
	}

	// fast-forwards by t seconds and pauses
	public void Simulate(float t)
	{
		_endTime = -1f;
	}
}
