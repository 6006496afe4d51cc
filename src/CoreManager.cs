/*
 * Keeps a persistent list of pauseable objects and passes every game state given to SetState on to
 * each of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoreManager : MonoBehaviour
{
	public static Color ColorWhite = new Color(1f, 1f, 1f, 1f);

	private List<PauseableObject> _pauseableList = new List<PauseableObject>();

	private static CoreManager _reference = null;
	public static CoreManager Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
		DontDestroyOnLoad(gameObject);
	}

	public void AddPauseable(PauseableObject obj)
	{
		_pauseableList.Add(obj);
	}

	public void RemovePauseable(PauseableObject obj)
	{
		_pauseableList.Remove(obj);
	}

	public void SetState(GameState state)
	{
		// Iterates over a copy, so a listener may add or remove pauseables inside onGameState
		// without breaking the loop.
		foreach (PauseableObject obj in _pauseableList.ToArray())
		{
			obj.onGameState(state);
		}
	}
}
