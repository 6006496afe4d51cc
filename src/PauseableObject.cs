/*
 * Base behaviour that registers with CoreManager at Start, unregisters on destroy, and is enabled
 * by onGameState only in the Playing state. Overrides of Start or OnDestroy must call base to keep
 * this registration.
 */
using UnityEngine;

public class PauseableObject : MonoBehaviour
{
	protected virtual void Start()
	{
		CoreManager.Instance.AddPauseable(this);
	}

	protected virtual void OnDestroy()
	{
		if (CoreManager.Instance)
		{
			CoreManager.Instance.RemovePauseable(this);
		}
	}

	// paused while the game is not playing
	public virtual void onGameState(GameState state)
	{
		enabled = state == GameState.Playing;
	}
}
