/*
 * Drives the in-level HUD and win menu. SetActive shows or hides the HUD and fills in the level
 * name and best records; the Update methods pass numbers to digit sprites through
 * MainManager.UpdateNumberGUI and switch the diamond and puzzle icons; a Reset game state zeroes
 * the counters and hides both icons.
 */
using UnityEngine;

public class LevelGUI : PauseableObject
{
	public GameObject HudObj;
	public GameObject WinMenuObj;
	public TextMesh LevelNameText;
	public TextMesh BestScoreText;
	public TextMesh BestTimeText;
	public TextMesh WinTimeText;
	public TextMesh WinScoreText;
	public PackedSprite[] TimerDigitsArr;
	public PackedSprite[] ScoreDigitsArr;
	public PackedSprite[] CoinsDigitsArr;
	public GameObject DiamondIcon;
	public GameObject PuzzleIcon;
	public GameObject PauseBtn;
	public GameObject ResetBtn;

	private static LevelGUI _reference = null;
	public static LevelGUI Instance
	{
		get{ return _reference; }
	}

	void Awake()
	{
		_reference = this;
	}

	public override void onGameState(GameState state)
	{
		// The base handling runs first, then only Reset clears the HUD.
		base.onGameState(state);

		if (state == GameState.Reset)
		{
			clear();
		}
	}

	public void SetActive(bool state)
	{
		HudObj.SetActiveRecursively(state);
		// The win menu is hidden whether the HUD is shown or not; only RunWinMenu shows it.
		WinMenuObj.SetActiveRecursively(false);
		if (state)
		{
			int levelId = GameSceneManager.Instance.LevelId;
			float bestTime = MainManager.Instance.GetLevelTime(levelId);
			LevelNameText.text = GameSceneManager.Instance.GetLevelNameWithDash();
			BestScoreText.text = MainManager.Instance.GetLevelScore(levelId).ToString();
			// A negative stored time means no record yet and shows "--"; otherwise two decimals,
			// e.g. 12.5 shows "12.50".
			BestTimeText.text = bestTime < 0 ? "--" : bestTime.ToString("0.00");
			clear();
		}
	}

	private void clear()
	{
		UpdateTimerGUI(0);
		UpdateInGameScoreGUI(0);
		MainManager.Instance.UpdateNumberGUI(0, CoinsDigitsArr);
		DiamondIcon.SetActiveRecursively(false);
		PuzzleIcon.SetActiveRecursively(false);
	}

	public void UpdateTimerGUI(int seconds)
	{
		MainManager.Instance.UpdateNumberGUI(seconds, TimerDigitsArr);
	}

	public void UpdateInGameScoreGUI(int score)
	{
		MainManager.Instance.UpdateNumberGUI(score, ScoreDigitsArr);
	}

	public void UpdateCoinsCountGUI(int count, Vector3 deltaPos)
	{
		MainManager.Instance.UpdateNumberGUI(count, CoinsDigitsArr);
	}

	public void UpdateDiamondGUI(bool got, Vector3 deltaPos)
	{
		DiamondIcon.SetActiveRecursively(got);
	}

	public void UpdatePuzzleGUI(bool got, Vector3 deltaPos)
	{
		PuzzleIcon.SetActiveRecursively(got);
	}

	public void SetPlayButtonsState(bool pause, bool reset)
	{
		PauseBtn.SetActiveRecursively(pause);
		ResetBtn.SetActiveRecursively(reset);
	}

	public void RunWinMenu()
	{
		WinMenuObj.SetActiveRecursively(true);
		// The end time is shown with two decimals, next to the best score stored for this level.
		WinTimeText.text = GameSceneManager.Instance.EndTime.ToString("0.00");
		WinScoreText.text = MainManager.Instance.GetLevelScore(GameSceneManager.Instance.LevelId).ToString();
	}
}
