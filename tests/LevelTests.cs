using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// The frame a digit sprite shows is the digit itself.
	/// </summary>
	private static int digit(PackedSprite[] digitsArr, int i)
	{
		return digitsArr[i].GetCurAnim().GetCurPosition();
	}

	[Fact]
	public void ALevelIconFadesOutLoadsTheLevelWithPoolsFreedAndFadesIn()
	{
		// By 5 s the logo has faded into the main menu and input is on.
		Game.Start("Logo", 5f);
		string log = Game.Output(() =>
		{
			// 0.3 s after the tap the fade is under way: the splash camera is on, input is off and
			// ChangeScene is moving down from 800.
			Host.Run("tap Level2.OnTap");
			Player.Run(0.3f);
		});
		Assert.DoesNotContain("video ad", log);
		Assert.True(MainManager.Instance.SplashCamera.enabled);
		Assert.False(InputManager.Instance.EnableInput);
		Assert.True(Game.Obj("ChangeScene").transform.position.y < 800f);
		// By 0.8 s scene 2 is loaded and the main menu's objects are gone.
		Player.Run(0.5f);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.False(Game.Obj("JungleElement1").active);
		Assert.Null(Game.Obj("MainMenu"));
		// After the fade-in, ChangeScene is back at 800 and input returns.
		Player.Run(1f);
		Assert.Equal(800f, Game.Obj("ChangeScene").transform.position.y);
		Assert.False(MainManager.Instance.SplashCamera.enabled);
		Assert.True(InputManager.Instance.enabled && InputManager.Instance.EnableInput);
	}

	[Fact]
	public void AVideoAdIsShownAtMostOnceAMinute()
	{
		Game.StartLevel(2);
		// A minute in the level makes the next scene change show an ad. A change 3 s later is
		// still inside that minute and shows none.
		Player.Run(60f);
		Assert.Contains("video ad", Game.Output(() => MainManager.Instance.LoadScene("MainMenu")));
		Player.Run(3f);
		Assert.DoesNotContain("video ad", Game.Output(() => Host.Run("tap Level3.OnTap")));
	}

	[Fact]
	public void ALevelSetsUpItsBackSceneAndShowsTimeScoreAndPickUps()
	{
		Game.StartLevel(14);
		GameSceneManager game = GameSceneManager.Instance;
		LevelGUI gui = LevelGUI.Instance;
		Assert.Equal("IceMusic", SoundManager.Instance.MusicSource.clip.name);
		Assert.NotNull(Game.Obj("IceBackground"));
		Assert.Null(Game.Obj("JungleBackground"));
		Assert.Equal(game.IceDustColor, MainCharacter.Instance.RunDustParticle.startColor);
		Assert.Equal(game.StartPosition, MainCharacter.Instance.transform.position);
		Transform snow = Game.Obj("Snow(Clone)").transform;
		Assert.Equal(game.GameCameraTransform, snow.parent);
		Assert.Equal(game.IceParticleY, snow.localPosition.y);
		Assert.Equal(game.ParticleLayerFront, snow.position.z);
		// Level 14 reads as chapter 2, level 2.
		Assert.Equal("2 - 2", gui.LevelNameText.text);

		// Far past the level's edges, the camera stops at its limits: 3000 in x and -100 in y.
		MainCharacter.Instance.transform.position = new Vector3(5000f, -500f, 0f);
		Player.Run(0.1f);
		Assert.Equal(3000f, game.GameCameraTransform.position.x);
		Assert.Equal(-100f, game.GameCameraTransform.position.y);

		game.AddInGameScore(250);
		game.AddCoinsCount(Vector3.zero);
		game.GotDiamond(true, Vector3.zero);
		game.GotPuzzle(true, Vector3.zero);
		// Digits run from the ones upward: 250 puts 0 at index 0, 5 at index 1 and 2 at index 2.
		Assert.Equal(5, digit(gui.ScoreDigitsArr, 1));
		Assert.Equal(2, digit(gui.ScoreDigitsArr, 2));
		Assert.Equal(1, digit(gui.CoinsDigitsArr, 0));
		Assert.True(gui.DiamondIcon.active && gui.PuzzleIcon.active);
		// The clock stays at 0 until PlayerStart is set.
		Assert.Equal(0f, game.GameTime);
		game.PlayerStart = true;
		Player.Run(2.5f);
		Assert.Equal(2.5f, game.GameTime, 3);
		// 2.5 s shows as whole seconds, so the ones digit is 2.
		Assert.Equal(2, digit(gui.TimerDigitsArr, 0));

		game.PlayPortParticle(new Vector3(10f, 20f, 0f));
		ParticleSystem port = Game.Obj("Port(Clone)").GetComponent<ParticleSystem>();
		Assert.True(port.isPlaying);
		// x and y are kept, and z is forced to ParticleLayerFront.
		Assert.Equal(new Vector3(10f, 20f, game.ParticleLayerFront), port.transform.position);
		game.PlayPickUpParticle(Vector3.zero, game.CaveDustColor);
		Assert.Equal(game.CaveDustColor, Game.Obj("PickUp(Clone)").GetComponent<ParticleSystem>().startColor);
	}

	[Fact]
	public void ResetPutsTheLevelBackToItsStartOnceThePlayerHasStarted()
	{
		Game.StartLevel(1);
		GameSceneManager game = GameSceneManager.Instance;
		// Before the player has started, ResetGame leaves the score as it was.
		game.AddInGameScore(5);
		game.ResetGame();
		Assert.Equal(5, game.InGameScore);

		game.PlayerStart = true;
		MainCharacter.Instance.transform.position = new Vector3(900f, 300f, 0f);
		MainCharacter.Instance.HasGoldHeart = true;
		MainCharacter.Instance.DisabelCollider();
		game.AddCoinsCount(Vector3.zero);
		game.GotDiamond(true, Vector3.zero);
		Player.Run(2f);
		game.ResetGame();
		Player.Run(0.2f);
		Assert.Equal(game.StartPosition, MainCharacter.Instance.transform.position);
		// After the reset the camera is back at x 100.
		Assert.Equal(100f, game.GameCameraTransform.position.x);
		Assert.False(MainCharacter.Instance.HasGoldHeart);
		Assert.True(MainCharacter.Instance.MyCollider.enabled);
		Assert.Equal(0, game.InGameScore);
		Assert.Equal(0, game.CoinsCount);
		// The reset clears PlayerStart, so 1.5 s later the clock still reads 0.
		Player.Run(1.5f);
		Assert.Equal(0f, game.GameTime);
		Assert.Equal(0, digit(LevelGUI.Instance.TimerDigitsArr, 0));
		Assert.False(game.PlayerStart);
		Assert.False(LevelGUI.Instance.DiamondIcon.active);
		Assert.Equal(0, digit(LevelGUI.Instance.ScoreDigitsArr, 0));
	}

	[Fact]
	public void FinishingALevelWithEveryBadgeSavesTimeAndScoreAndShowsTheWinMenu()
	{
		Game.StartLevel(3);
		GameSceneManager game = GameSceneManager.Instance;
		game.PlayerStart = true;
		// Taking both of the 2 coins earns the coins trophy, so all 5 trophies are set.
		game.CoinTotal = 2;
		game.AddCoinsCount(Vector3.zero);
		game.AddCoinsCount(Vector3.zero);
		game.GotDiamond(true, Vector3.zero);
		game.GotPuzzle(true, Vector3.zero);
		MainCharacter.Instance.HasGoldHeart = true;
		game.AddInGameScore(100);
		Player.Run(10f);
		string log = Game.Output(game.EndLevel);

		for (int trophy = 0; trophy < 5; ++trophy)
		{
			Assert.True(MainManager.Instance.GetLevelTrophyState(3, trophy));
		}
		Assert.Equal(10f, game.EndTime);
		Assert.Equal(10f, MainManager.Instance.GetLevelTime(3));
		// With EndTimeInt 10 this is (100 + 110 * 10) * 6 = 7200.
		Assert.Equal((100 + (120 - game.EndTimeInt) * 10) * 6, MainManager.Instance.GetLevelScore(3));
		Assert.Contains("Social: ava_normalallbadges 100%", log);
		Assert.Contains("Social: ava_finishfirstlevel 100%", log);
		Assert.Equal(3, MainManager.Instance.MainMenuFocusLevel);
		Assert.True(LevelGUI.Instance.WinMenuObj.active);
		Assert.Equal(MainManager.Instance.GetLevelScore(3).ToString(), LevelGUI.Instance.WinScoreText.text);
		// After the win, the reset button, the key controls and the collider are all off.
		Assert.False(LevelGUI.Instance.ResetBtn.active);
		Assert.False(UI_Manager.Instance.KeysSprArr[0].gameObject.active);
		Assert.False(MainCharacter.Instance.MyCollider.enabled);
	}

	[Fact]
	public void ASlowFinishEarnsNoTimeBonusAndKeepsTheBestTimeAndScore()
	{
		Game.StartLevel(5);
		MainManager.Instance.SetLevelTime(5, 50f);
		MainManager.Instance.SetLevelScore(5, 1000);
		GameSceneManager game = GameSceneManager.Instance;
		// Only 1 coin of 3 is taken, so there is no coins trophy.
		game.CoinTotal = 3;
		game.AddCoinsCount(Vector3.zero);
		game.AddInGameScore(700);
		game.PlayerStart = true;
		// The clock starts at 125 and runs to 130, past 120, so there is no time trophy. The
		// second finish saves exactly the in-game 1300.
		game.GameTime = 125f;
		Player.Run(5f);
		game.EndLevel();
		Assert.False(MainManager.Instance.GetLevelTrophyState(5, (int)TrophyStates.TimeTrophy));
		Assert.False(MainManager.Instance.GetLevelTrophyState(5, (int)TrophyStates.CoinsTrophy));
		// The best time of 50 is kept over the slower finish.
		Assert.Equal(50f, MainManager.Instance.GetLevelTime(5));
		Assert.Equal(1000, MainManager.Instance.GetLevelScore(5));
		// PrevHighScore holds the saved score from before this finish.
		Assert.Equal(1000, game.PrevHighScore);

		// The in-game score grows to 1300, which beats the saved 1000, so it replaces it.
		game.AddInGameScore(600);
		game.EndLevel();
		Assert.Equal(1300, MainManager.Instance.GetLevelScore(5));
	}

	[Fact]
	public void TheNextLevelIsUnlockedFromTheVersionsList()
	{
		Game.Start();
		MainManager main = MainManager.Instance;
		main.NextUnlockLevelsFullArr[5] = 23;
		main.NextUnlockLevelsFreeArr[5] = 35;
		PortalManager.MyVersionType = VersionTypes.Free;
		try
		{
			// The Free version unlocks from the Free list: 35, not 23.
			main.UnlockNextLevel(5, 0);
			Assert.True(main.IsLevelUnlocked(35));
			Assert.False(main.IsLevelUnlocked(23));
			Assert.Equal(35, main.MainMenuFocusLevel);
			PortalManager.MyVersionType = VersionTypes.Lite;
			main.UnlockNextLevel(5, 0);
			Assert.Equal(5, main.MainMenuFocusLevel);
		}
		finally
		{
			// The version is static; finally puts Full back even when an assertion fails, for the
			// tests that follow.
			PortalManager.MyVersionType = VersionTypes.Full;
		}
		main.UnlockNextLevel(5, 0);
		Assert.True(main.IsLevelUnlocked(23));
		Assert.Equal(23, main.MainMenuFocusLevel);
		// 23 is already unlocked, so focus stays on the finished level 5.
		main.UnlockNextLevel(5, 0);
		Assert.Equal(5, main.MainMenuFocusLevel);
	}

	[Fact]
	public void PuzzlesUnlockTheChaptersBonusLevelAndTheGun()
	{
		Game.StartLevel(14);
		MainManager main = MainManager.Instance;
		GameSceneManager game = GameSceneManager.Instance;
		// Puzzle trophies on these levels, while 14's own puzzle is still missing, unlock nothing.
		foreach (int level in new[] { 13, 15, 16, 17, 1, 2, 3, 4, 5, 6 })
		{
			main.SetLevelTrophy(level, (int)TrophyStates.PuzzleTrophy);
		}
		game.EndLevel();
		Assert.False(main.IsLevelUnlocked(23));
		Assert.False(main.IsBonusUnlocked);

		// Taking level 14's puzzle completes the set, which unlocks level 23 and the bonus, but
		// not the gun.
		game.GotPuzzle(true, Vector3.zero);
		game.EndLevel();
		Assert.True(main.IsLevelUnlocked(23));
		Assert.True(main.IsBonusUnlocked);
		Assert.False(PurchaseManager.Instance.GunUnlocked);

		// Finishing again as level 18 unlocks the gun through puzzles rather than a purchase.
		game.LevelId = 18;
		game.EndLevel();
		Assert.True(PurchaseManager.Instance.GunUnlocked);
		Assert.True(main.IsGunUnlockedByPuzzles);
	}

	[Fact]
	public void LevelNamesTellChapterAndLevelBossOrBonus()
	{
		Game.StartLevel(3);
		GameSceneManager game = GameSceneManager.Instance;
		Assert.Equal("1 - 3", LevelGUI.Instance.LevelNameText.text);
		game.LevelId = 21;
		Assert.Equal("2 - Boss", game.GetLevelNameWithDash());
		game.LevelId = 35;
		Assert.Equal("3 - Bonus", game.GetLevelNameWithDash());
		game.LevelId = 26;
		Assert.Equal("3 - 2", game.GetLevelNameWithDash());
		game.LevelId = 34;
		// 34 has no name: null is returned and the id is logged.
		Assert.Contains("wrong levelid 34", Game.Output(() => Assert.Null(game.GetLevelNameWithDash())));
	}
}
