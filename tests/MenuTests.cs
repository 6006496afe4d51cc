/*
 * Drives the game through Game.Start or Game.StartLevel, advances simulated time with Player.Run,
 * and checks the main menu through object positions, active flags, sound clips, PlayerPrefs and
 * manager singletons. A y of 0 is read as a panel being on screen, and -800 or 800 as a panel that
 * has moved out. PortalManager.MyVersionType and MyPortal are static and outlive a test. Any test
 * that changes them puts back Full and the default portal in a finally block, so later tests start
 * from the same state.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheLogoFadesInStaysItsTimeAndFadesOutIntoTheMainMenu()
	{
		Game.Start("Logo", 0.7f);
		Assert.Equal(0f, Game.Obj("GameLogo").transform.position.y);
		// The MainMenu object already exists while the logo is still in place, so the menu scene
		// is loaded underneath the logo.
		Assert.NotNull(Game.Obj("MainMenu"));
		Player.Run(1.6f);
		Assert.Equal(0f, Game.Obj("GameLogo").transform.position.y);
		Assert.Equal(-800f, Game.Obj("MainMenuPanel").transform.position.y);
		// By now the logo has faded upward, the splash downward and the menu panel into view, and
		// input is re-enabled only after that.
		Player.Run(2.2f);
		Assert.Equal(800f, Game.Obj("GameLogo").transform.position.y);
		Assert.Equal(-800f, Game.Obj("Splash").transform.position.y);
		Assert.Equal(0f, Game.Obj("MainMenuPanel").transform.position.y);
		Assert.True(InputManager.Instance.EnableInput);
	}

	[Fact]
	public void TheMainMenuOpensOnTheFocusLevelWithItsBackSceneMusicAndCredits()
	{
		Game.Start();
		// The focus level has to be set before the menu runs, so that the opening scroll lands on
		// it.
		MainManager.Instance.MainMenuFocusLevel = 14;
		Player.Run(5f);
		// In this configuration every store and ad button is hidden, and the gun button shows
		// until the player has rated the game (see the next test).
		foreach (string button in new[] { "AppStoreButton", "RestorePurchasesButton", "FullVersionButton", "UnlockAllLevelsButton", "AdVideoButton" })
		{
			Assert.False(Game.Obj(button).active);
		}
		Assert.True(Game.Obj("GunMenuButton").active);
		// Level 14 resolves to chapter index 1, item 2, with the chapter strip shifted by -1136 so
		// that the icon sits at x = 0.
		Assert.Equal(1, MainMenu.Instance.ChaptersItemScroller.CurrentItem);
		Assert.Equal(2, MainMenu.Instance.ChapterItemsArr[1].CurrentItem);
		Assert.Equal(-1136f, Game.Obj("Chapters").transform.localPosition.x);
		Assert.Equal(0f, Game.Obj("Level14").transform.position.x);
		Assert.NotNull(Game.Obj("IceBackground"));
		Assert.True(ShareScene.Instance);
		Assert.Equal("MenuMusic", SoundManager.Instance.MusicSource.clip.name);
		Assert.True(SoundManager.Instance.MusicSource.isPlaying);
		Assert.False(Game.Obj("MusicCross").active);
		Assert.Equal("Avap\nGame by Fennerix\n(c) 2013 Galvelio Games", Game.Obj("CreditsText1").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void WithMusicOffTheMenuPlaysTheAmbientSoundAndARatedPlayerGetsNoGunButton()
	{
		Game.Start();
		// With music volume at 0, the menu plays the ambient clip on SENSource and shows the cross
		// over the music icon.
		SoundManager.Instance.MusicVolume = 0f;
		MainManager.Instance.IsRated = true;
		Player.Run(5f);
		Assert.Equal("JungleAmbient", SoundManager.Instance.SENSource.clip.name);
		Assert.True(SoundManager.Instance.SENSource.isPlaying);
		Assert.True(Game.Obj("MusicCross").active);
		Assert.False(Game.Obj("GunMenuButton").active);
	}

	[Fact]
	public void TheMainMenuMessageStateFollowsTheUnlocksAndTheVersion()
	{
		Game.Start();
		MainManager main = MainManager.Instance;
		// In the Full version with nothing unlocked the state is 0. Both unlocks give 1, the bonus
		// alone gives 2 and the gun alone gives 3.
		Assert.Equal(0, main.GetMainMenuMessageState());
		main.IsBonusUnlocked = main.IsGunUnlockedByPuzzles = true;
		Assert.Equal(1, main.GetMainMenuMessageState());
		main.IsGunUnlockedByPuzzles = false;
		Assert.Equal(2, main.GetMainMenuMessageState());
		main.IsBonusUnlocked = false;
		main.IsGunUnlockedByPuzzles = true;
		Assert.Equal(3, main.GetMainMenuMessageState());
		main.IsGunUnlockedByPuzzles = false;
		// A Lite version with nothing unlocked gives 5, but switching the portal brings the state
		// back to 0, so the purchase prompt also depends on the portal.
		PortalManager.MyVersionType = VersionTypes.Lite;
		try
		{
			Assert.Equal(5, main.GetMainMenuMessageState());
			PortalManager.MyPortal = PortalNames.FGL;
			Assert.Equal(0, main.GetMainMenuMessageState());
		}
		finally
		{
			PortalManager.MyVersionType = VersionTypes.Full;
			PortalManager.MyPortal = PortalNames.CafeBazzar;
		}
	}

	[Fact]
	public void BackFromALevelTheMenuShowsTheUnlockMessageInTheChosenLanguageOrTheChapter()
	{
		Game.StartLevel(1);
		// Language 0 selects the English message text, and the language selector's frame follows
		// LanguageId.
		LocalizeManager.Instance.LanguageId = 0;
		MainManager.Instance.IsBonusUnlocked = true;
		MainManager.Instance.LoadScene("MainMenu");
		Player.Run(3f);
		Assert.Equal("Bonus level unlocked!", MainMenu.Instance.UnlockTextL1.text);
		Assert.Equal("Bonus level unlocked!", MainMenu.Instance.ShadowUnlockTextL1.text);
		Assert.Equal(0f, Game.Obj("ItemUnlocked").transform.position.y);
		// Showing the message clears IsBonusUnlocked, so the second return below opens the chapter
		// menu and leaves ItemUnlocked off screen.
		Assert.False(MainManager.Instance.IsBonusUnlocked);
		Assert.Equal(0, Game.Obj("LanguageSelector").GetComponent<PackedSprite>().GetCurAnim().GetCurPosition());

		MainManager.Instance.LoadScene("MainMenu");
		Player.Run(3f);
		Assert.Equal(0f, Game.Obj("ChapterMenu").transform.position.y);
		Assert.Equal(-800f, Game.Obj("ItemUnlocked").transform.position.y);
	}

	[Fact]
	public void BackFromALevelOfAVersionNotFullTheMenuOffersThePurchase()
	{
		Game.StartLevel(1);
		PortalManager.MyVersionType = VersionTypes.Lite;
		try
		{
			MainManager.Instance.LoadScene("MainMenu");
			Player.Run(3f);
		}
		finally
		{
			// The version is restored before the asserts because the menu already chose the
			// purchase panel while the scene ran.
			PortalManager.MyVersionType = VersionTypes.Full;
		}
		Assert.Equal(0f, Game.Obj("PurchaseMenu").transform.position.y);
		// Handling the return from the game scene clears this flag.
		Assert.False(MainManager.Instance.IsComeFromGameScene);
	}

	[Fact]
	public void ThePerspectiveCameraPansBothWaysAndTheCreditsScrollWrapAndReset()
	{
		Game.Start("Logo", 5f);
		MainMenu menu = MainMenu.Instance;
		float x = menu.PerspectiveCamera.position.x;
		Player.Run(1f);
		Assert.True(menu.PerspectiveCamera.position.x > x);
		// Past BackgroundEnd the pan turns back, and below x = 0 it turns forward again.
		menu.PerspectiveCamera.position = new Vector3(menu.BackgroundEnd + 1f, 0f, 0f);
		Player.Run(0.5f);
		Assert.True(menu.PerspectiveCamera.position.x < menu.BackgroundEnd);
		menu.PerspectiveCamera.position = new Vector3(-1f, 0f, 0f);
		Player.Run(0.5f);
		Assert.True(menu.PerspectiveCamera.position.x > 0f);

		menu.CreditsScrolling = true;
		Player.Run(1f);
		// After one second of scrolling the credits are at -360, compared to two decimal places.
		Assert.Equal(-360f, menu.CreditsParent.position.y, 2);
		// Placing the parent 1 unit beyond CreditsEndY wraps it back to -400 within a single
		// frame.
		menu.CreditsParent.position = new Vector3(0f, menu.CreditsEndY - 1f, 0f);
		Player.Run(Player.FrameTime);
		Assert.Equal(-400f, menu.CreditsParent.position.y);
		menu.CreditsRendererArr[0].sharedMaterial.color = new Color(1f, 1f, 1f, 0.2f);
		Player.Run(1f);
		// ResetCredits puts the parent back at -400, where it stays over the next second, and
		// restores the renderer's alpha from 0.2 to 1.
		menu.ResetCredits();
		Player.Run(1f);
		Assert.Equal(-400f, menu.CreditsParent.position.y);
		Assert.Equal(1f, menu.CreditsRendererArr[0].sharedMaterial.color.a);
	}

	[Fact]
	public void EscapeAsksToQuitAndOnlyYesQuits()
	{
		Game.Start("Logo", 5f);
		// Game.Output captures the log text, which is where the quit alert shows up.
		Assert.Contains("Alert: Quit Game - Are you sure? [Yes] [No]", Game.Output(() => Player.Press(KeyCode.Escape)));
		// Answering No closes the alert, so the following Yes has no open alert to answer and does
		// not quit.
		Host.Run("alert No");
		Host.Run("alert Yes");
		Assert.False(Player.HasQuit);
		Player.Press(KeyCode.Escape);
		Host.Run("alert Yes");
		Assert.True(Player.HasQuit);
	}

	[Fact]
	public void TheControlsEditorPlacesSavesAndRestoresTheKeysThatTheLevelUses()
	{
		Game.Start("Logo", 5f);
		MainMenu menu = MainMenu.Instance;
		Transform left = menu.ControlButtonsArr[0].transform;
		// Each controlEditorIn fade lays the buttons out. Before any update, button 1 lands at
		// (-150, 0, 0).
		FadeManager.Instance.Fade(FadeGroups.controlEditorIn);
		Player.Run(1f);
		Assert.Equal(new Vector3(-150f, 0f, 0f), menu.ControlButtonsArr[1].transform.position);
		// After UpdateControlInPos, the next fade-in places the buttons at
		// MainManager.ButtonPositionsArr.
		menu.UpdateControlInPos();
		FadeManager.Instance.Fade(FadeGroups.controlEditorIn);
		Player.Run(1f);
		Assert.Equal(MainManager.Instance.ButtonPositionsArr[0], left.position);
		// Defaults bring back slider value 0.5 and ButtonsPositionDefaultsArr.
		menu.PutControlsDefaultsValuse();
		Assert.Equal(0.5f, menu.ControlsVisibilitySlider.SliderValue);
		Assert.Equal(MainManager.Instance.ButtonsPositionDefaultsArr[0], left.position);

		// The slider value becomes the alpha of the control sprites.
		menu.ControlsVisibilitySlider.Slide(0.8f);
		Assert.Equal(0.8f, menu.ControlButtonsSprArr[3].MyColor.a);
		left.position = new Vector3(-300f, -100f, 0f);
		// Sending the values writes them to PlayerPrefs, for example the left arrow x under
		// "LeftArrowX" and the slider under "Controlsalpha".
		menu.SendControlValuesToMainManager();
		Assert.Equal(-300f, PlayerPrefs.GetFloat("LeftArrowX"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("Controlsalpha"));

		// Inside a level, UI_Manager shows the key sprite at the saved position and with the saved
		// alpha.
		Host.Run("tap Level1.OnTap");
		Player.Run(3f);
		PackedSprite key = UI_Manager.Instance.KeysSprArr[0];
		Assert.True(key.gameObject.active);
		Assert.Equal(new Vector3(-300f, -100f, 0f), key.transform.position);
		Assert.Equal(0.8f, key.MyColor.a);
	}

	[Fact]
	public void LockedLevelsShowLocksUntilAllLocksAreRemoved()
	{
		Game.Start("Logo", 5f);
		Assert.True(Game.Obj("Level23").GetComponent<LevelIcon>().MyRef.LockIcon.active);
		Assert.False(Game.Obj("Level22").GetComponent<LevelIcon>().MyRef.LockIcon.active);
		Assert.False(Game.Obj("ChapterTwoTitle").active);
		// Tapping a locked level does not leave the menu.
		Host.Run("tap Level23.OnTap");
		Player.Run(2f);
		Assert.NotNull(Game.Obj("MainMenu"));

		// RemoveAllLocksObj hides every lock icon, here through level 35, and shows the titles of
		// chapters two and three.
		MainMenu.Instance.RemoveAllLocksObj();
		Assert.False(Game.Obj("Level23").GetComponent<LevelIcon>().MyRef.LockIcon.active);
		Assert.False(Game.Obj("Level35").GetComponent<LevelIcon>().MyRef.LockIcon.active);
		Assert.True(Game.Obj("ChapterTwoTitle").active);
		Assert.True(Game.Obj("ChapterThreeTitle").active);
	}

	[Fact]
	public void AFadeMovesOnlyTheActiveButtonsOfItsGroupAndHoldsInputMeanwhile()
	{
		Game.Start("Logo", 5f);
		FadeBase rate = Game.Obj("RateMenu").GetComponent<FadeBase>();
		// A disabled FadeBase is skipped by its group's fade: it stays at -800 and does not count
		// toward IsShowingAnyFade.
		rate.SetEnable(false);
		FadeManager.Instance.Fade(FadeGroups.rateMenuIn);
		Player.Run(0.1f);
		Assert.Equal(-800f, rate.transform.position.y);
		Assert.False(FadeManager.Instance.IsShowingAnyFade);

		rate.SetEnable(true);
		FadeManager.Instance.Fade(FadeGroups.rateMenuIn);
		Player.Run(0.2f);
		Assert.True(FadeManager.Instance.IsShowingAnyFade);
		// Input stays off while the fade runs and is turned back on once it ends, about 0.7
		// seconds later. PurchaseMenu is outside the rateMenuIn group and does not move.
		Assert.False(InputManager.Instance.EnableInput);
		Player.Run(0.5f);
		Assert.Equal(0f, rate.transform.position.y);
		Assert.Equal(-800f, Game.Obj("PurchaseMenu").transform.position.y);
		Assert.True(InputManager.Instance.EnableInput);
	}
}
