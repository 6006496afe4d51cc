/*
 * Shows the key sprites only in the playing state, placing each at its MainManager button position
 * and tinting it white at the controls alpha.
 */
using UnityEngine;

public class UI_Manager : MonoBehaviour
{
	public PackedSprite[] KeysSprArr;

	private static UI_Manager _reference = null;
	public static UI_Manager Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	public void SetKeyState(KeyStates state)
	{
		bool show = state == KeyStates.playing;
		Color col = CoreManager.ColorWhite;
		col.a = MainManager.Instance.ControlsAlpha;

		for (int i = 0; i < KeysSprArr.Length; i++)
		{
			KeysSprArr[i].gameObject.SetActiveRecursively(show);
			if (show)
			{
				Transform tr = KeysSprArr[i].transform;
				// ButtonPositionsArr needs an entry for each sprite index. The z keeps the
				// sprite's own depth.
				Vector3 pos = MainManager.Instance.ButtonPositionsArr[i];
				pos.z = tr.position.z;
				tr.position = pos;
				KeysSprArr[i].SetColor(col);
			}
		}
	}
}
