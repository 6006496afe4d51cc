/*
 * Runs timed effects on its object: renderer alpha fades, moves, shakes and scaling. Each is a
 * coroutine that feeds progress from 0 to 1 into a step, and StopFade cancels all of them and sets
 * alpha fully on or off.
 */
using UnityEngine;
using System.Collections;

public class Effect : MonoBehaviour
{
	private Renderer _renderer;

	void Awake()
	{
		_renderer = GetComponent<Renderer>();
	}

	public void StopFade(bool visible)
	{
		StopAllCoroutines();
		setAlpha(visible ? 1f : 0f);
	}

	public void StartFade(bool fadeIn, float duration)
	{
		StartCoroutine(iLerp(duration, t => setAlpha(fadeIn ? t : 1f - t)));
	}

	public void StartMove(Vector3 from, Vector3 to, float duration)
	{
		StartCoroutine(iLerp(duration, t => transform.position = Vector3.Lerp(from, to, t)));
	}

	public void StartShake(float amount, float duration)
	{
		Vector3 pos = transform.position;
		//the last step (t = 1) puts it back
		StartCoroutine(iLerp(duration, t => transform.position = t < 1f ? pos + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f) : pos));
	}

	public void StartSizeChange(float from, float to, float duration)
	{
		StartCoroutine(iLerp(duration, t => transform.localScale = Vector3.one * Mathf.Lerp(from, to, t)));
	}

	private void setAlpha(float alpha)
	{
		Color col = _renderer.material.color;
		col.a = alpha;
		_renderer.material.color = col;
	}

	IEnumerator iLerp(float duration, System.Action<float> apply)
	{
		// Progress is elapsed time divided by duration, and the last call is always apply(1), so
		// the effect ends exactly on its target; a duration of 0 or less runs only that final
		// step.
		for (float time = 0f; time < duration; time += Time.deltaTime)
		{
			apply(time / duration);
			yield return null;
		}
		apply(1f);
	}
}
