/*
 * Plays fade groups on every FadeBase in the scene and turns input off while they run. Each IFade
 * raises a counter and waits for its longest fade, and only the last one to finish turns input
 * back on, so overlapping fades keep input off until all of them end.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : MonoBehaviour
{
	private int _runningCount = 0;

	public bool IsShowingAnyFade
	{
		get{ return _runningCount > 0; }
	}

	private static FadeManager _reference = null;
	public static FadeManager Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	public IEnumerator IFade(params FadeGroups[] groups)
	{
		_runningCount++;
		InputManager.Instance.EnableInput = false;
		float longest = 0f;
		foreach (FadeBase fade in FindObjectsOfType(typeof(FadeBase)))
		{
			longest = Mathf.Max(longest, fade.Fade(groups));
		}
		yield return new WaitForSeconds(longest);
		_runningCount--;
		if (_runningCount == 0)
		{
			InputManager.Instance.EnableInput = true;
		}
	}

	public void Fade(params FadeGroups[] groups)
	{
		StartCoroutine(IFade(groups));
	}
}
