/*
 * Base for components animated by fade group: Fade starts a coroutine for each entry whose group
 * is requested and returns the largest delay plus duration, which FadeManager waits out. Each
 * coroutine waits its delay, calls begin, then calls step each frame with progress up to 1.
 */
using UnityEngine;
using System.Collections;

public abstract class FadeBase : MonoBehaviour
{
	[System.Serializable]
	public class FadeData
	{
		public FadeGroups MyFadeGroup;
		public float Duration;
		public float Delay;
	}

	protected abstract FadeData[] DataArr { get; }

	protected abstract void begin(FadeData data);

	protected abstract void step(FadeData data, float t);

	public void SetEnable(bool state)
	{
		gameObject.SetActiveRecursively(state);
	}

	public float Fade(FadeGroups[] groups)
	{
		float longest = 0f;
		foreach (FadeData data in DataArr)
		{
			if (System.Array.IndexOf(groups, data.MyFadeGroup) >= 0)
			{
				StartCoroutine(iFade(data));
				longest = Mathf.Max(longest, data.Delay + data.Duration);
			}
		}
		return longest;
	}

	IEnumerator iFade(FadeData data)
	{
		yield return new WaitForSeconds(data.Delay);
		begin(data);
		for (float time = 0f; time < data.Duration; time += Time.deltaTime)
		{
			step(data, time / data.Duration);
			yield return null;
		}
		step(data, 1f);
	}
}
