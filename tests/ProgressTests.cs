/*
 * Per-level progress lives in PlayerPrefs under the level number plus a suffix: "u" for unlocked,
 * "p" for the puzzle trophy, "t" for time and "s" for score. The total score sums the level
 * scores, so 900 + 100 = 1000. A relaunch reads the saved unlock back, and resetLevelsData writes
 * reset values over all of it.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ProgressIsKeptInPrefsAndResetByResetLevelsData()
	{
		Game.Start();
		MainManager main = MainManager.Instance;
		Assert.False(main.IsLevelUnlocked(23));
		main.UnlockLevel(23);
		main.SetLevelTrophy(5, (int)TrophyStates.PuzzleTrophy);
		main.SetLevelTime(5, 42.5f);
		main.SetLevelScore(5, 900);
		main.SetLevelScore(6, 100);
		main.MainMenuFocusLevel = 5;
		main.IsRated = true;

		Assert.True(main.IsLevelUnlocked(23));
		Assert.True(main.GetLevelTrophyState(5, (int)TrophyStates.PuzzleTrophy));
		Assert.Equal(1, PlayerPrefs.GetInt("23u"));
		Assert.Equal(1, PlayerPrefs.GetInt("5p"));
		Assert.Equal(42.5f, PlayerPrefs.GetFloat("5t"));
		Assert.Equal(900, PlayerPrefs.GetInt("5s"));
		Assert.Equal(1000, main.GetTotalScore());

		// a later launch of the game finds what an earlier one saved
		Player.Reset();
		PlayerPrefs.SetInt("23u", 1);
		Player.Load("Logo");
		Player.Run(0.1f);
		main = MainManager.Instance;
		Assert.True(main.IsLevelUnlocked(23));

		main.resetLevelsData();
		// The fallback of 1 shows that the keys are overwritten with 0, not deleted. Time resets
		// to -1, the focus level to 0, LastSeenStoryLevel to -1 and IsRated to false.
		Assert.Equal(0, PlayerPrefs.GetInt("23u", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("5p", 1));
		Assert.Equal(-1f, PlayerPrefs.GetFloat("5t"));
		Assert.Equal(0, PlayerPrefs.GetInt("5s", 1));
		Assert.Equal(0, main.MainMenuFocusLevel);
		Assert.Equal(-1, main.LastSeenStoryLevel);
		Assert.False(main.IsRated);
	}
}
