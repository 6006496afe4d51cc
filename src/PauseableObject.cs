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

	public virtual void onGameState(GameState state)
	{
	}
}
