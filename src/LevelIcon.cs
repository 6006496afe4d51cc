/*
 * Level button: its lock shows at Start if the level is locked, and a tap on an unlocked level
 * loads the scene named by LevelId.
 */
using UnityEngine;

public class LevelIcon : MonoBehaviour
{
	public int LevelId;
	public LevelIconRef MyRef;

	void Start()
	{
		MyRef.LockIcon.SetActiveRecursively(!MainManager.Instance.IsLevelUnlocked(LevelId));
	}

	public void OnTap()
	{
		if (MainManager.Instance.IsLevelUnlocked(LevelId))
		{
			MainManager.Instance.LoadScene(LevelId.ToString());
		}
	}
}
