// Unity's part: the scenes of the game, built in code with the objects, components and field values
// that the scene files would hold. Positions are in pixels of a 1136 x 640 screen.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Maps each scene name to its builder; the 36 level and story scenes are registered under
	/// their number as text, "0" to "35".
	/// </summary>
	public static void Register()
	{
		Player.Register("Logo", buildLogo);
		Player.Register("MainMenu", buildMainMenu);
		Player.Register("Jungle-Back", () => buildBack("Jungle"));
		Player.Register("Ice-Back", () => buildBack("Ice"));
		Player.Register("Cave-Back", () => buildBack("Cave"));
		Player.Register("ShareScene", buildShareScene);
		// 0, 10, 12, 22, 24 and 34 are the chapters' story scenes, built with the one story script there is
		for (int id = 0; id < 36; ++id)
		{
			// Each iteration needs its own copy, because the for variable is shared by every
			// iteration and is already 36 by the time the builders run.
			int levelId = id;
			// Remainder 0 or 10 per chapter of 12 picks buildStory, which takes no id, so all six
			// story scenes are built the same way.
			Player.Register(id.ToString(), id % 12 == 0 || id % 12 == 10 ? buildStory : () => buildLevel(levelId));
		}
	}

	/// <summary>
	/// Creates a named object under an optional parent at a local position; with no parent, that
	/// position is the world position.
	/// </summary>
	static GameObject obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Same as obj, then adds a component of type T and returns that component instead of the
	/// object.
	/// </summary>
	static T add<T>(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
	{
		return obj(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// Cameras sit at z -100 with orthographic size 320, half the 640-pixel screen height, so one
	/// world unit is one pixel.
	/// </summary>
	static Camera camera(string name, GameObject parent, string tag)
	{
		Camera cam = add<Camera>(name, parent, 0f, 0f, -100f);
		cam.gameObject.tag = tag;
		cam.orthographicSize = 320f;
		return cam;
	}

	static TextMesh text(string name, GameObject parent, string value = "")
	{
		TextMesh t = add<TextMesh>(name, parent);
		t.text = value;
		return t;
	}

	/// <summary>
	/// Digit i sits 20 pixels left of digit i - 1, so index 0 is the rightmost; the HUD asks for 3
	/// timer, 6 score and 3 coin digits.
	/// </summary>
	static PackedSprite[] digits(string name, GameObject parent, int count)
	{
		PackedSprite[] digitsArr = new PackedSprite[count];
		for (int i = 0; i < count; ++i)
		{
			digitsArr[i] = add<PackedSprite>(name + i, parent, -20f * i);
			digitsArr[i].AnimFramesArr = new int[] { 10 };
		}
		return digitsArr;
	}

	// a panel or button that fades by moving: to each group's place, from where it starts
	static MoveToFade move(string name, GameObject parent, float x, float y, params object[] groupsAndPlaces)
	{
		// groupsAndPlaces alternates a FadeGroups value and a Vector3 target. Each pair becomes
		// one half-second entry with no delay, so 4 items give 2 entries. A trailing odd item is
		// dropped by the integer division, a wrong type throws at the cast, and no items give an
		// empty list.
		MoveToFade fade = add<MoveToFade>(name, parent, x, y);
		fade.MoveToDataArr = new MoveToFade.MoveToData[groupsAndPlaces.Length / 2];
		for (int i = 0; i < fade.MoveToDataArr.Length; ++i)
		{
			fade.MoveToDataArr[i] = new MoveToFade.MoveToData { MyFadeGroup = (FadeGroups)groupsAndPlaces[2 * i], EndPosition = (Vector3)groupsAndPlaces[2 * i + 1], Duration = 0.5f };
		}
		return fade;
	}

	static Vector3 at(float x, float y)
	{
		return new Vector3(x, y, 0f);
	}

	static AudioClip[] clips(params string[] namesArr)
	{
		// One named clip per name, in the order given, so a clip's index is its position in the
		// argument list.
		return System.Array.ConvertAll(namesArr, n => new AudioClip { name = n });
	}

	static void buildLogo()
	{
		// Logo builds the managers object with all manager components, the shared HUD and
		// on-screen keys, then the splash and the game logo.
		camera("LogoCamera", null, "MainCamera");
		GameObject managers = obj("Managers");
		managers.AddComponent<CoreManager>();
		MainManager main = managers.AddComponent<MainManager>();
		main.ButtonsDefaultsPosX = 100f;
		main.ButtonsDefaultsPosY = -240f;
		main.ControlDefaultAlpha = 0.5f;
		// This count, and each 36-entry array below, matches the 36 ids that Register creates.
		main.NumberOfLevelScenes = 36;
		main.NumberOfChapters = 3;
		main.MinPuzzleToUnlockBonus = 5;
		main.MinPuzzleToUnlockGun = 12;
		main.SplashCamera = camera("SplashCamera", managers, "Untagged");
		main.SplashCamera.enabled = false;
		main.LevelTypesArr = new LevelType[36];
		main.NextUnlockLevelsFullArr = new int[36];
		// Each id gets a level type and the id it unlocks: in the full table 5 unlocks 6, 8
		// unlocks 9, 9 unlocks 13 (skipping 10 to 12), 21 unlocks 25, and 0, 10, 11 and 33 get -1.
		for (int i = 0; i < 36; ++i)
		{
			// Remainder 9 marks the bosses (9, 21, 33) and remainder 11 the bonus levels (11, 23,
			// 35); every other id, story scenes included, is Normal.
			main.LevelTypesArr[i] = i % 12 == 9 ? LevelType.Boss : i % 12 == 11 ? LevelType.Bonus : LevelType.Normal;
			// 0, 12 and 24 open the chapters' stories, 10, 22 and 34 end them; 23 and 35 only open by puzzles
			main.NextUnlockLevelsFullArr[i] = i == 23 || i == 35 ? -2 : i % 12 > 0 && i % 12 < 9 ? i + 1 : i == 9 || i == 21 ? i + 4 : -1;
		}
		// The free table differs from the full one only at 21, which gets -1 instead of 25; the
		// demo table also sets 9 to -1. Cloning keeps the three tables as separate arrays.
		main.NextUnlockLevelsFreeArr = (int[])main.NextUnlockLevelsFullArr.Clone();
		main.NextUnlockLevelsFreeArr[21] = -1;
		main.NextUnlockLevelsDemoArr = (int[])main.NextUnlockLevelsFreeArr.Clone();
		main.NextUnlockLevelsDemoArr[9] = -1;
		main.BadgesToUnlockLevelArr = new int[36];
		SoundManager sound = add<SoundManager>("SoundManager", managers);
		sound.MusicSource = add<AudioSource>("Music", sound.gameObject);
		sound.SENSource = add<AudioSource>("Ambient", sound.gameObject);
		// buildStory sets MusicId 1 and buildLevel sets 2 plus the chapter, the positions of
		// StoryMusic and of JungleMusic to CaveMusic here.
		sound.MusicClipsArr = clips("MenuMusic", "StoryMusic", "JungleMusic", "IceMusic", "CaveMusic");
		sound.SENClipsArr = clips("JungleAmbient", "IceAmbient", "CaveAmbient");
		managers.AddComponent<InputManager>();
		managers.AddComponent<FadeManager>();
		managers.AddComponent<LocalizeManager>();
		managers.AddComponent<PortalManager>().CopyRightString = "(c) 2013 Galvelio Games";
		managers.AddComponent<PurchaseManager>();
		managers.AddComponent<SocialManager>();
		managers.AddComponent<EtceteraAndroidManager>();
		add<BillingAndroidManager>("BillingAndroidManager", managers);
		// The scene-change panel waits 800 pixels above the centre, off the 640-pixel screen;
		// changeSceneIn brings it to 0 and changeSceneOut sends it back.
		move("ChangeScene", managers, 0f, 800f, FadeGroups.changeSceneIn, at(0f, 0f), FadeGroups.changeSceneOut, at(0f, 800f));

		LevelGUI gui = add<LevelGUI>("LevelGUI", managers);
		gui.HudObj = obj("Hud", gui.gameObject);
		gui.LevelNameText = text("LevelName", gui.HudObj);
		gui.BestScoreText = text("BestScore", gui.HudObj);
		gui.BestTimeText = text("BestTime", gui.HudObj);
		gui.TimerDigitsArr = digits("Timer", gui.HudObj, 3);
		gui.ScoreDigitsArr = digits("Score", gui.HudObj, 6);
		gui.CoinsDigitsArr = digits("Coins", gui.HudObj, 3);
		gui.DiamondIcon = obj("Diamond", gui.HudObj);
		gui.PuzzleIcon = obj("Puzzle", gui.HudObj);
		gui.PauseBtn = obj("PauseButton", gui.HudObj);
		gui.ResetBtn = obj("ResetButton", gui.HudObj);
		gui.WinMenuObj = obj("WinMenu", gui.gameObject);
		gui.WinTimeText = text("WinTime", gui.WinMenuObj);
		gui.WinScoreText = text("WinScore", gui.WinMenuObj);
		// Both start hidden; LevelGUI.SetActive shows the HUD and RunWinMenu shows the win menu.
		gui.HudObj.active = gui.WinMenuObj.active = false;
		UI_Manager keys = add<UI_Manager>("Controls", managers);
		keys.KeysSprArr = new PackedSprite[] { add<PackedSprite>("LeftKey", keys.gameObject), add<PackedSprite>("RightKey", keys.gameObject),
			add<PackedSprite>("FireKey", keys.gameObject), add<PackedSprite>("JumpKey", keys.gameObject) };
		System.Array.ForEach(keys.KeysSprArr, key => key.gameObject.active = false);

		// The splash leaves downward on logoSplashOut; the game logo rises from below on logoIn
		// and leaves upward on logoOut.
		move("Splash", null, 0f, 0f, FadeGroups.logoSplashOut, at(0f, -800f));
		Logo logo = add<Logo>("Logo");
		logo.MinimumLogoDuration = 2f;
		logo.PublisherLogo = obj("PublisherLogo");
		move("GameLogo", null, 0f, -800f, FadeGroups.logoIn, at(0f, 0f), FadeGroups.logoOut, at(0f, 800f));
	}

	static void buildMainMenu()
	{
		// Each menu panel below is a MoveToFade child of this root that starts 800 pixels below
		// the centre and moves to 0 on its own group.
		GameObject root = obj("MainMenuScene");
		MainMenu menu = add<MainMenu>("MainMenu", root);
		menu.MainMenuCamera = camera("MainMenuCamera", root, "MainCamera").gameObject;
		menu.PerspectiveCamera = obj("PerspectiveCamera", root).transform;
		menu.PerspectiveCameraSpeed = 20f;
		menu.BackgroundEnd = 200f;
		menu.SplashScreenOutWaitDuration = 0.5f;
		menu.EffectsCross = obj("EffectsCross", root);
		menu.MusicCross = obj("MusicCross", root);
		menu.ChapterTwoTitle = obj("ChapterTwoTitle", root);
		menu.ChapterThreeTitle = obj("ChapterThreeTitle", root);
		menu.ChapterTwoTitle.active = menu.ChapterThreeTitle.active = false;

		// The buttons get no group pairs, so they move only along with the panel they are parented
		// to.
		GameObject mainPanel = move("MainMenuPanel", root, 0f, -800f, FadeGroups.mainMenuIn, at(0f, 0f)).gameObject;
		menu.AppStoreBtn = move("AppStoreButton", mainPanel, -300f, -200f);
		menu.RestorePurchasesBtn = move("RestorePurchasesButton", mainPanel, -150f, -200f);
		menu.FullVersionSelectorBtn = move("FullVersionButton", mainPanel, 0f, -200f);
		menu.GunMenuBtn = move("GunMenuButton", mainPanel, 150f, -200f);
		menu.UnlockAllLevelsBtn = move("UnlockAllLevelsButton", mainPanel, 300f, -200f);
		menu.MainMenuAdVideoBtn = move("AdVideoButton", mainPanel, 450f, -200f);
		menu.LangugeSelectorSpr = add<PackedSprite>("LanguageSelector", mainPanel, 450f, 250f);
		menu.LangugeSelectorSpr.AnimFramesArr = new int[] { 15 };
		menu.SocialBack = add<SpriteScaleToFade>("SocialBack", mainPanel, -450f, -250f);
		// The back scales to full size on mainMenuIn and to zero height over 0.3 s on
		// changeSceneIn, while the button turns by 180 and then by -180 on the same two groups.
		menu.SocialBack.SpriteScaleToFadeDataArr = new SpriteScaleToFade.SpriteScaleToData[] {
			new SpriteScaleToFade.SpriteScaleToData { MyFadeGroup = FadeGroups.mainMenuIn, EndSize = new Vector2(1f, 1f) },
			new SpriteScaleToFade.SpriteScaleToData { MyFadeGroup = FadeGroups.changeSceneIn, EndSize = new Vector2(1f, 0f), Duration = 0.3f } };
		menu.SocialBtnFade = add<RotateByFade>("SocialButton", mainPanel, -450f, -250f);
		menu.SocialBtnFade.RotateByFadeDataArr = new RotateByFade.RotateByData[] {
			new RotateByFade.RotateByData { MyFadeGroup = FadeGroups.mainMenuIn, Angle = 180f },
			new RotateByFade.RotateByData { MyFadeGroup = FadeGroups.changeSceneIn, Angle = -180f } };

		menu.CreditsParent = obj("Credits", root, 0f, -400f).transform;
		menu.CreditsScrollSpeed = 40f;
		menu.CreditsEndY = 400f;
		menu.CreditsRendererArr = new Renderer[2];
		for (int i = 0; i < 2; ++i)
		{
			menu.CreditsRendererArr[i] = add<Renderer>("CreditsText" + i, menu.CreditsParent.gameObject, 0f, -800f * i);
			menu.CreditsRendererArr[i].gameObject.AddComponent<TextMesh>().text = "Avap\nGame by Fennerix\n";
		}

		// All three chapter groups bring the same panel to the same place.
		GameObject chapterPanel = move("ChapterMenu", root, 0f, -800f, FadeGroups.chapter1In, at(0f, 0f), FadeGroups.chapter2In, at(0f, 0f), FadeGroups.chapter3In, at(0f, 0f)).gameObject;
		menu.ChaptersItemScroller = add<ItemScroller>("Chapters", chapterPanel);
		menu.ChaptersItemScroller.ItemsArr = new GameObject[3];
		menu.ChapterItemsArr = new ItemScroller[3];
		for (int j = 0; j < 3; ++j)
		{
			// Chapters are one screen width (1136) apart and icons 150 apart; ids run 12 * j + i,
			// so chapter j = 1, slot 3 is Level15.
			ItemScroller chapter = add<ItemScroller>("Chapter" + (j + 1), menu.ChaptersItemScroller.gameObject, 1136f * j);
			menu.ChaptersItemScroller.ItemsArr[j] = chapter.gameObject;
			menu.ChapterItemsArr[j] = chapter;
			chapter.ItemsArr = new GameObject[12];
			for (int i = 0; i < 12; ++i)
			{
				LevelIcon icon = add<LevelIcon>("Level" + (12 * j + i), chapter.gameObject, 150f * i);
				icon.LevelId = 12 * j + i;
				icon.MyRef = icon.gameObject.AddComponent<LevelIconRef>();
				icon.MyRef.LockIcon = obj("Lock", icon.gameObject);
				chapter.ItemsArr[i] = icon.gameObject;
			}
		}

		GameObject unlocked = move("ItemUnlocked", root, 0f, -800f, FadeGroups.itemUnlockedIn, at(0f, 0f)).gameObject;
		menu.UnlockTextL1 = text("UnlockTextL1", unlocked);
		menu.ShadowUnlockTextL1 = text("ShadowUnlockTextL1", unlocked);
		menu.UnlockTextL2 = text("UnlockTextL2", unlocked);
		menu.ShadowUnlockTextL2 = text("ShadowUnlockTextL2", unlocked);
		move("RateMenu", root, 0f, -800f, FadeGroups.rateMenuIn, at(0f, 0f));
		move("PurchaseMenu", root, 0f, -800f, FadeGroups.purchaseMenuIn, at(0f, 0f));
		move("GunMenu", root, 0f, -800f, FadeGroups.gunMenuIn, at(0f, 0f));

		GameObject editor = move("ControlEditor", root, 0f, -800f, FadeGroups.controlEditorIn, at(0f, 0f)).gameObject;
		string[] keyNamesArr = { "LeftKey", "RightKey", "FireKey", "JumpKey" };
		menu.ControlButtonsArr = new MoveToFade[4];
		menu.ControlButtonsSprArr = new PackedSprite[4];
		for (int i = 0; i < 4; ++i)
		{
			// Key edit buttons sit at x -400, -150, 100 and 350; they are parented to root, not
			// the editor, and rise on controlEditorIn as well.
			menu.ControlButtonsArr[i] = move(keyNamesArr[i] + "Edit", root, -400f + 250f * i, -800f, FadeGroups.controlEditorIn, at(-400f + 250f * i, 0f));
			menu.ControlButtonsSprArr[i] = menu.ControlButtonsArr[i].gameObject.AddComponent<PackedSprite>();
		}
		menu.ControlsVisibilitySlider = add<UI_Slider>("ControlsSlider", editor, 0f, 200f);
		menu.ControlsVisibilitySlider.ThumbTr = obj("Thumb", menu.ControlsVisibilitySlider.gameObject).transform;
		menu.ControlsVisibilitySlider.Width = 300f;
		// Receiver and MethodName name the menu object and its UpdateControlsAlpha as the slider's
		// target.
		menu.ControlsVisibilitySlider.Receiver = menu.gameObject;
		menu.ControlsVisibilitySlider.MethodName = "UpdateControlsAlpha";
	}

	static void buildBack(string back)
	{
		// Backgrounds stand at z 500, on the far side of the z-0 scene from cameras at -100.
		BackgroundScene scene = add<BackgroundScene>(back + "Background", null, 0f, 0f, 500f);
		scene.MyElementsPool = scene.gameObject.AddComponent<ElementsPool>();
		// Each background pools two elements named after it, e.g. IceElement1 and IceElement2.
		scene.MyElementsPool.ElementsArr = new GameObject[] { obj(back + "Element1", scene.gameObject), obj(back + "Element2", scene.gameObject) };
	}

	static void buildShareScene()
	{
		ShareScene share = add<ShareScene>("ShareScene");
		share.MyElementsPool = share.gameObject.AddComponent<ElementsPool>();
		share.MyElementsPool.ElementsArr = new GameObject[] { obj("Fish1", share.gameObject), obj("Fish2", share.gameObject) };
		share.FishMeshesArr = new MeshFilter[] { add<MeshFilter>("FishMesh1", share.gameObject), add<MeshFilter>("FishMesh2", share.gameObject) };
	}

	static void buildStory()
	{
		// One layout serves all six story scenes, always with music 1.
		camera("StoryCamera", null, "MainCamera");
		StorySceneBegining story = add<StorySceneBegining>("Story");
		story.MusicId = 1;
		story.PannelsArr = new Effect[12];
		for (int i = 0; i < 12; ++i)
		{
			// Panels form a grid 4 wide: x is -400, -130, 140 or 410, and y is 150 for i 0 to 3,
			// -150 for 4 to 7 and 150 again for 8 to 11, so the last four share the first four's
			// places.
			story.PannelsArr[i] = add<Effect>("Panel" + i, story.gameObject, -400f + 270f * (i % 4), 150f - 300f * (i / 4 % 2));
			story.PannelsArr[i].gameObject.AddComponent<Renderer>();
		}
	}

	static T prefab<T>(string name) where T : Component, new()
	{
		// Builds a root object carrying T and passes it to Player.Prefab before returning the
		// component.
		T c = add<T>(name);
		Player.Prefab(c.gameObject);
		return c;
	}

	static void buildLevel(int levelId)
	{
		GameObject level = obj("Level");
		LevelData data = level.AddComponent<LevelData>();
		data.LevelAchievementTime = 30;
		data.LevelTrophyTime = 60;
		data.LevelMaxTime = 120;
		data.IsCharacterFaceRight = true;
		data.StartPositionTr = obj("StartPosition", level, 100f, 50f).transform;
		data.RestrictLeft = obj("RestrictLeft", level, 0f).transform;
		data.RestrictRight = obj("RestrictRight", level, 3000f).transform;
		data.RestrictDown = obj("RestrictDown", level, 0f, -100f).transform;
		// The chapter, levelId / 12, picks the backdrop (0 Jungle, 1 Ice, 2 Cave) and music 2 to
		// 4; e.g. level 15 gets Ice and music 3.
		data.BackScene = (BackScnenNames)(levelId / 12);
		data.MusicId = 2 + levelId / 12;
		// Boss levels point at the story scene right after them (9 → 10, 21 → 22, 33 → 34); every
		// other level gets -1.
		data.StoryLevelId = levelId % 12 == 9 ? levelId + 1 : -1;

		GameSceneManager game = add<GameSceneManager>("GameSceneManager");
		game.LevelDataObject = data;
		game.TimeScore = 10;
		game.G = -1500f;
		game.ParticleLayerBack = 10f;
		game.ParticleLayerMid = 0f;
		game.ParticleLayerFront = -10f;
		game.JungleParticleY = 300f;
		game.IceParticleY = 320f;
		game.CaveParticleY = 280f;
		game.JungleParticlePrefab = prefab<ParticleSystem>("Leaves").transform;
		game.IceParticlePrefab = prefab<ParticleSystem>("Snow").transform;
		game.CaveParticlePrefab = prefab<ParticleSystem>("Drops").transform;
		game.CannonballPoolPrefab = prefab<Pool>("CannonballPool");
		game.DragonFireBallPoolCavePrefab = prefab<Pool>("DragonFireBallCavePool");
		game.DragonFireBallPoolIcePrefab = prefab<Pool>("DragonFireBallIcePool");
		game.ScorePopUpPoolPrefab = prefab<Pool>("ScorePopUpPool");
		game.HitParticlePrefabA = prefab<ParticleSystem>("HitA");
		game.HitParticlePrefabB = prefab<ParticleSystem>("HitB");
		game.HitParticlePrefabC = prefab<ParticleSystem>("HitC");
		game.BombExplosionParticlePrefab = prefab<ParticleSystem>("BombExplosion");
		game.StoneDustParticlePrefab = prefab<ParticleSystem>("StoneDust");
		game.PickUpParticlePrefab = prefab<ParticleSystem>("PickUp");
		game.FallingRockParticleJunglePrefab = prefab<ParticleSystem>("FallingRockJungle");
		game.FallingRockParticleIcePrefab = prefab<ParticleSystem>("FallingRockIce");
		game.FallingRockParticleCavePrefab = prefab<ParticleSystem>("FallingRockCave");
		game.CannonFireParticlePrefab = prefab<ParticleSystem>("CannonFire");
		game.PortParticlePrefab = prefab<ParticleSystem>("Port");
		game.JungleDustColor = new Color(0.5f, 0.4f, 0.2f, 1f);
		game.IceDustColor = new Color(0.9f, 0.95f, 1f, 1f);
		game.CaveDustColor = new Color(0.3f, 0.3f, 0.3f, 1f);

		MainCharacter hero = prefab<MainCharacter>("MainCharacter");
		// The tag string is the enum member's name, "MainCharacter".
		hero.gameObject.tag = Tags.MainCharacter.ToString();
		hero.MyCollider = hero.gameObject.AddComponent<Collider>();
		hero.RunDustParticle = add<ParticleSystem>("RunDust", hero.gameObject);
		Player.Prefab(hero.gameObject);
		game.MainCharacterPrefab = hero.gameObject;
		CameraController cameraController = prefab<CameraController>("GameCamera");
		// The level camera carries the MainCamera tag and the same size 320 as the menu cameras.
		cameraController.gameObject.tag = "MainCamera";
		cameraController.gameObject.AddComponent<Camera>().orthographicSize = 320f;
		game.CameraControllerPrefab = cameraController.gameObject;
	}
}
