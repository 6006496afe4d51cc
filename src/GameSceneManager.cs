/*
 * Runs one level scene: at load it reads the scene's LevelData, spawns the character, camera,
 * projectile pools and one reusable instance of each particle effect, then starts the level
 * through a short coroutine sequence. While playing it tracks elapsed time, score, coins, diamond
 * and puzzle pickups and a bobbing offset in CoinsPos, and pushes changes to LevelGUI. ResetGame
 * moves CoreManager back to Reset and then Start, and onGameState clears the per-run counters.
 * EndLevel turns the finished run into stored trophies, best time and best score, achievement
 * reports and unlocks, then opens the win menu. Other objects reach it through the static
 * Instance.
 */
using UnityEngine;
using System.Collections;

public class GameSceneManager : PauseableObject {

	public int TimeScore;
	public float G; // gravity

	/// <summary>
	/// Tuning values set in the inspector; the three ParticleLayer values are the z positions that
	/// the Play methods below put their effects at, front or back.
	/// </summary>
	public float Enemy_DieVerticalSpeed;
	public float Enemy_DieMaxHorizontalSpeed;
	public float ParticleLayerBack;
	public float ParticleLayerMid;
	public float ParticleLayerFront;
	public LayerMask PlatformLayer;
	public LayerMask BlockLayer;
	public LayerMask EnemyLayer;
	public float JungleParticleY;
	public Transform JungleParticlePrefab;
	public float IceParticleY;
	public Transform IceParticlePrefab;
	public float CaveParticleY;
	public Transform CaveParticlePrefab;
	public LevelData LevelDataObject;
	public Pool CannonballPoolPrefab;
	public Pool DragonFireBallPoolCavePrefab;
	public Pool DragonFireBallPoolIcePrefab;
	public Pool ScorePopUpPoolPrefab;
	public ParticleSystem HitParticlePrefabA;
	public ParticleSystem HitParticlePrefabB;
	public ParticleSystem HitParticlePrefabC;
	public ParticleSystem BombExplosionParticlePrefab;
	public ParticleSystem StoneDustParticlePrefab;
	public ParticleSystem PickUpParticlePrefab;
	public ParticleSystem FallingRockParticleJunglePrefab;
	public ParticleSystem FallingRockParticleIcePrefab;
	public ParticleSystem FallingRockParticleCavePrefab;
	public ParticleSystem CannonFireParticlePrefab;
	public ParticleSystem PortParticlePrefab;
	public GameObject MainCharacterPrefab;
	public GameObject CameraControllerPrefab;
	public Color JungleDustColor;
	public Color IceDustColor;
	public Color CaveDustColor;

	/// <summary>
	/// Set in Awake from the main camera; the environment particles are parented to it and the
	/// sound listener follows it.
	/// </summary>
	[HideInInspector]
	public Transform GameCameraTransform;

	[HideInInspector]
	public Pool CannonballPool;
	[HideInInspector]
	public Pool DragonFireBallCavePool;
	[HideInInspector]
	public Pool DragonFireBallIcePool;
	[HideInInspector]
	public Pool ScorePopUpPool;

	/// <summary>
	/// World-space limits read from the LevelData restrict transforms in Awake: x of the left and
	/// right markers and y of the down marker.
	/// </summary>
	[HideInInspector]
	public float LeftRestrictValue;
	[HideInInspector]
	public float RightRestrictValue;
	[HideInInspector]
	public float DownRestrictValue;

	[HideInInspector]
	public float GameTime;
	[HideInInspector]
	public Vector3 StartPosition;
	[HideInInspector]
	public bool IsCharacterFaceRight;

	/// <summary>
	/// Per-run flags read by EndLevel for the no-kill, no-heart and no-coin achievements; resetMe
	/// clears the first three, while NonStopAchievement is not changed in this class.
	/// </summary>
	[HideInInspector]
	public bool KilledAnyEnemy;
	[HideInInspector]
	public bool GotAnyHeart;
	[HideInInspector]
	public bool GotAnyCoin;
	[HideInInspector]
	public bool NonStopAchievement;
	[HideInInspector]
	public int LevelAchievementTime;
	[HideInInspector]
	public int LevelTrophyTime;
	[HideInInspector]
	public int LevelMaxTime;
	[HideInInspector]
	public int CoinTotal;

	[HideInInspector]
	public int LevelId;

	[HideInInspector]
	public GameObject EnvironmentParticleGo;

	/// <summary>
	/// String forms of the Tags enum values, filled once in Awake so other code can compare tags
	/// against these cached strings.
	/// </summary>
	[HideInInspector]
	public string PlatformTag;
	[HideInInspector]
	public string ObstacleTag;
	[HideInInspector]
	public string EnemyTag;
	[HideInInspector]
	public string ReseterTag;
	[HideInInspector]
	public string CloseAreaTag;
	[HideInInspector]
	public string ViewAreaTag;
	[HideInInspector]
	public string FarAreaTag;
	[HideInInspector]
	public string reserve2Tag;
	[HideInInspector]
	public string ElevatorTag;
	[HideInInspector]
	public string MainCharacterTag;
	[HideInInspector]
	public string BombTag;
	[HideInInspector]
	public string FishTag;
	[HideInInspector]
	public string BlockTag;

	/// <summary>
	/// One live instance per effect, created in Awake and moved and replayed by the Play methods,
	/// so a new call restarts the same emitter at the new spot.
	/// </summary>
	private ParticleSystem _hitParticleA;
	private ParticleSystem _hitParticleB;
	private ParticleSystem _hitParticleC;
	private ParticleSystem _bombExplosionParticle;
	private ParticleSystem _stoneDustParticle;
	private ParticleSystem _pickUpParticle;
	private ParticleSystem _fallingRockParticleJungle;
	private ParticleSystem _fallingRockParticleIce;
	private ParticleSystem _fallingRockParticleCave;
	private ParticleSystem _cannonFireParticle;
	private ParticleSystem _portParticle;
	private Transform _hitParticleTrA;
	private Transform _hitParticleTrB;
	private Transform _hitParticleTrC;
	private Transform _bombExplosionTr;
	private Transform _stoneDustParticleTr;
	private Transform _pickUpParticleTr;
	private Transform _fallingRockParticleJungleTr;
	private Transform _fallingRockParticleIceTr;
	private Transform _fallingRockParticleCaveTr;
	private Transform _cannonFireParticleTr;
	private Transform _portParticleTr;

	#region score and coins

	/// <summary>
	/// Run counters; resetMe sets _inGameScore, _coinsCount and _lastGameTimeInt back to zero on
	/// every Reset.
	/// </summary>
	private int _inGameScore = 0;
	private int _coinsCount = 0;
	private int _lastGameTimeInt = 0;

	private int _endTimeInt;
	private int _prevHighScore;

	/// <summary>
	/// State for the bobbing CoinsPos offset driven in Update: a speed that starts at 50 and an
	/// acceleration of -200 that reverses each time y crosses zero.
	/// </summary>
	private bool _coinsUp = true;
	private float _coinsStartSpeed = 50;
	private float _coinsAcc = -200;
	private float _coinsSpeed = 0;
	private Vector3 _coinsPos = Vector3.zero;
		
	/// <summary>
	/// End Time in second
	/// </summary>
	public float EndTime
	{
		get{ return _endTime; }
	}
	public int EndTimeInt
	{
		get{ return _endTimeInt; }
	}
	/// <summary>
	/// Prev low time in second
	/// </summary>
	public float PrevLowTime
	{
		get{ return _prevLowTime; }
	}
	public int PrevHighScore
	{
		get{ return _prevHighScore; }
	}
	
	public int InGameScore
	{
		get{ return _inGameScore; }
	}

	public int CoinsCount
	{
		get{ return _coinsCount; }
	}

	public Vector3 CoinsPos
	{
		get{ return _coinsPos; }
	}

	#endregion

	#region diamond and puzzle

	/// <summary>
	/// _unlockOnce is not cleared on reset, so once UnlockNextLevel has returned true it is not
	/// called again while this scene instance lives.
	/// </summary>
	private bool _gotDiamond = false;
	private bool _gotPuzzle = false;
	private bool _unlockOnce = false;

	#endregion

	#region reference

	/// <summary>
	/// Set in Awake; the most recently awoken manager becomes Instance.
	/// </summary>
	private static GameSceneManager _reference = null;

	public static GameSceneManager Instance
	{
		get{ return _reference; }
	}
	#endregion

	void Awake () 
	{
		_reference = this;

		// The loaded scene's name must be an integer string, since Convert.ToInt32 throws
		// FormatException otherwise; the number is used as the level index everywhere below.
		LevelId = System.Convert.ToInt32(Application.loadedLevelName);
		PlatformTag = Tags.Platform.ToString();
		ObstacleTag = Tags.Obstacle.ToString();
		EnemyTag = Tags.Enemy.ToString();
		ReseterTag = Tags.Reseter.ToString();
		CloseAreaTag = Tags.CloseArea.ToString();
		ViewAreaTag = Tags.ViewArea.ToString();
		FarAreaTag = Tags.FarArea.ToString();
		reserve2Tag = Tags.reserve2.ToString();
		ElevatorTag = Tags.Elevator.ToString();
		MainCharacterTag = Tags.MainCharacter.ToString();
		BombTag = Tags.Bomb.ToString();
		FishTag = Tags.Fish.ToString();
		BlockTag = Tags.Block.ToString();
		LevelAchievementTime = LevelDataObject.LevelAchievementTime;
		LevelTrophyTime = LevelDataObject.LevelTrophyTime;
		LevelMaxTime = LevelDataObject.LevelMaxTime;
		IsCharacterFaceRight = LevelDataObject.IsCharacterFaceRight;
		
		// The start point keeps its world position, but its local z must be 0 or an error is
		// logged, because the character is spawned exactly there.
		StartPosition = LevelDataObject.StartPositionTr.position;
		if (LevelDataObject.StartPositionTr.localPosition.z != 0)
		{
			Debug.LogError("make StartPosition.localPosition.z = 0");
		}
		LeftRestrictValue = LevelDataObject.RestrictLeft.position.x;
		DownRestrictValue = LevelDataObject.RestrictDown.position.y;
		RightRestrictValue = LevelDataObject.RestrictRight.position.x;

		// The character must exist before the dust-colour switch below, which reads
		// MainCharacter.Instance right after this Instantiate returns.
		Instantiate(MainCharacterPrefab, Instance.StartPosition, Quaternion.identity);
		Instantiate(CameraControllerPrefab);

		//__GC
		CannonballPool = Instantiate(CannonballPoolPrefab) as Pool;
		DragonFireBallCavePool = Instantiate(DragonFireBallPoolCavePrefab) as Pool;
		DragonFireBallIcePool = Instantiate(DragonFireBallPoolIcePrefab) as Pool;
		ScorePopUpPool = Instantiate(ScorePopUpPoolPrefab) as Pool;
		// Each effect is instantiated once here and its transform cached, so later plays only move
		// and restart it instead of creating objects.
		_hitParticleA = Instantiate(HitParticlePrefabA) as ParticleSystem;
		_hitParticleTrA = _hitParticleA.transform;
		_hitParticleB = Instantiate(HitParticlePrefabB) as ParticleSystem;
		_hitParticleTrB = _hitParticleB.transform;
		_hitParticleC = Instantiate(HitParticlePrefabC) as ParticleSystem;
		_hitParticleTrC = _hitParticleC.transform;
		_bombExplosionParticle = Instantiate(BombExplosionParticlePrefab) as ParticleSystem;
		_bombExplosionTr = _bombExplosionParticle.transform;
		_stoneDustParticle = Instantiate(StoneDustParticlePrefab) as ParticleSystem;
		_stoneDustParticleTr = _stoneDustParticle.transform;
		_pickUpParticle = Instantiate(PickUpParticlePrefab) as ParticleSystem;
		_pickUpParticleTr = _pickUpParticle.transform;
		_fallingRockParticleJungle = Instantiate(FallingRockParticleJunglePrefab) as ParticleSystem;
		_fallingRockParticleJungleTr = _fallingRockParticleJungle.transform;
		_fallingRockParticleIce = Instantiate(FallingRockParticleIcePrefab) as ParticleSystem;
		_fallingRockParticleIceTr = _fallingRockParticleIce.transform;
		_fallingRockParticleCave = Instantiate(FallingRockParticleCavePrefab) as ParticleSystem;
		_fallingRockParticleCaveTr = _fallingRockParticleCave.transform;
		_cannonFireParticle = Instantiate(CannonFireParticlePrefab) as ParticleSystem;
		_cannonFireParticleTr = _cannonFireParticle.transform;
		_portParticle = Instantiate(PortParticlePrefab) as ParticleSystem;
		_portParticleTr = _portParticle.transform;

		// The character's run dust and the stone dust effect share one start colour chosen by the
		// level's background; any other background leaves both unchanged.
		switch (LevelDataObject.BackScene)
		{
		case BackScnenNames.Jungle:
			MainCharacter.Instance.RunDustParticle.startColor = _stoneDustParticle.startColor = JungleDustColor;
			break;
		case BackScnenNames.Ice:
			MainCharacter.Instance.RunDustParticle.startColor = _stoneDustParticle.startColor = IceDustColor;
			break;
		case BackScnenNames.Cave:
			MainCharacter.Instance.RunDustParticle.startColor = _stoneDustParticle.startColor = CaveDustColor;
			break;
		}

		// The coin bob begins in its upward phase at the start speed.
		_coinsSpeed = _coinsStartSpeed;

		GameCameraTransform = Camera.mainCamera.transform;

		//__GC
		Transform tr = null;
		// The background also picks an environment particle prefab, which is parented to the
		// camera at that scene's Y offset so it moves with the view.
		switch (LevelDataObject.BackScene)
		{
		case BackScnenNames.Jungle:
			tr = Instantiate(JungleParticlePrefab) as Transform;
			tr.parent = GameCameraTransform;
			tr.localPosition = new Vector3(0, JungleParticleY, 0);
			break;
		case BackScnenNames.Ice:
			tr = Instantiate(IceParticlePrefab) as Transform;
			tr.parent = GameCameraTransform;
			tr.localPosition = new Vector3(0, IceParticleY, 0);
			break;
		case BackScnenNames.Cave:
			tr = Instantiate(CaveParticlePrefab) as Transform;
			tr.parent = GameCameraTransform;
			tr.localPosition = new Vector3(0, CaveParticleY, 0);
			break;
		}
		
		// After parenting, only the world z is forced to the front layer, keeping the
		// camera-relative x and y.
		tr.position = new Vector3(tr.position.x, tr.position.y, ParticleLayerFront);
		EnvironmentParticleGo = tr.gameObject;
		// The first start passes true so the level GUI is switched on; resets pass false because
		// the GUI is already active.
		StartCoroutine(waitThenStartGame(true));
	}
	
	/// <summary>
	/// Runs after every Awake, so GameCameraTransform and LevelId are already set when they are
	/// handed to the sound and main managers here.
	/// </summary>
	protected override void Start() 
	{
		base.Start();

		MainManager.Instance.LoadBackScene(LevelDataObject.BackScene);
		MainManager.Instance.MainMenuFocusLevel = LevelId;
		SoundManager.Instance.PlayMusic(LevelDataObject.MusicId);

		// With music volume at 0, PlaySEN is called with the background's enum value as an int.
		if (SoundManager.Instance.MusicVolume == 0)
		{
			SoundManager.Instance.PlaySEN((int)LevelDataObject.BackScene);
		}

		SoundManager.Instance.AudioListenerTransform = GameCameraTransform;
		MainManager.Instance.IsComeFromGameScene = true;
	}

	/// <summary>
	/// Only the Reset state is handled here; other states are left to the base class.
	/// </summary>
	public override void onGameState(GameState state) 
	{
		base.onGameState( state );

		if( state == GameState.Reset )
		{
			resetMe();
		}
	}

	/// <summary>
	/// Restarts music and clears time, score, coin count and pickup flags; CoinTotal,
	/// NonStopAchievement and _unlockOnce are left as they are.
	/// </summary>
	private void resetMe()
	{
		SoundManager.Instance.PlayMusic(LevelDataObject.MusicId);
		GameTime = 0;
		_inGameScore = _coinsCount = _lastGameTimeInt = 0;
		KilledAnyEnemy = GotAnyHeart = GotAnyCoin = _gotDiamond = _gotPuzzle = false;
	}
	
	/// <summary>
	/// Does nothing until PlayerStart is true, which waitThenStartGame sets back to false, so a
	/// reset during the start sequence is ignored.
	/// </summary>
	public void ResetGame()
	{
		if (PlayerStart)
		{
			// Character and camera are reset before the state change, then Reset is set now and
			// again after the next physics step in waitThenResetGame.
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_resetxtimes, 0.4f);
			MainCharacter.Instance.ResetMe();
			CameraController.Instance.ResetMe();
			CoreManager.Instance.SetState(GameState.Reset);
			StartCoroutine(waitThenResetGame());
		}
	}

	/// <summary>
	/// Waits for one fixed update, sets Reset a second time, then runs the start sequence without
	/// turning on the GUI.
	/// </summary>
	private IEnumerator waitThenResetGame()
	{
		yield return new WaitForFixedUpdate();
		CoreManager.Instance.SetState(GameState.Reset);
		StartCoroutine(waitThenStartGame(false) );

	}

	#region in game state

	private bool _playerStart = false;
	/// <summary>
	/// Setting true also moves CoreManager to Playing; setting false only clears the flag and
	/// leaves the state as it is.
	/// </summary>
	public bool PlayerStart
	{
		get{ return _playerStart; }
		set
		{
			_playerStart = value;
			if (value)
			{
				CoreManager.Instance.SetState(GameState.Playing);
			}
		}
	}

	#endregion

	/// <summary>
	/// GameTime runs in every frame this component updates and is only zeroed by resetMe.
	/// </summary>
	void Update () 
	{
		GameTime += Time.deltaTime;

		// The whole-second counter advances at most one step per frame and only once GameTime
		// passes the next second: at GameTime 1.02 it goes from 0 to 1 and the timer GUI shows 1.
		if (GameTime > _lastGameTimeInt + 1) 
		{
			_lastGameTimeInt++;
			LevelGUI.Instance.UpdateTimerGUI(_lastGameTimeInt);
		}

		// Rising phase: speed falls by 200 per second from 50, so y climbs to about 6.25 (50² /
		// 400) and comes back down; when y drops below 0 the speed is set to -50 and the falling
		// phase begins.
		if ( _coinsUp )
		{
			_coinsSpeed += _coinsAcc * Time.deltaTime;
			_coinsPos.y += _coinsSpeed * Time.deltaTime;
			if( _coinsPos.y < 0 )
			{
				_coinsSpeed = -_coinsStartSpeed;
				_coinsUp = false;
			}
		}
		else
		{
			// Falling phase mirrors the rise: speed grows from -50 toward positive, y dips to
			// about -6.25 and returns, and crossing above 0 restarts the rise at +50.
			_coinsSpeed -= _coinsAcc * Time.deltaTime;
			_coinsPos.y += _coinsSpeed * Time.deltaTime;
			if( _coinsPos.y > 0 )
			{
				_coinsSpeed = _coinsStartSpeed;
				_coinsUp = true;
			}
		}
	}
	
	/// <summary>
	/// Both stay 0 until EndLevel fills them; EndTime and PrevLowTime return these values.
	/// </summary>
	private float _endTime;
	private float _prevLowTime;

	/// <summary>
	/// player win
	/// </summary>
	public void EndLevel()
	{
		// 1 ---
		_endTime = Mathf.RoundToInt(GameTime * 100) / 100.0f; //__2 decimal places
		// Rounds to two decimals, e.g. GameTime 12.346 gives RoundToInt(1234.6) = 1235 and 12.35
		// s, then caps the result at 599.99.
		if (_endTime > 599.99f) 
		{ 
			_endTime = 599.99f; 
		} //__max in second

		// The stored best time and score are read before anything is written, so the win screen
		// can compare against the values from earlier runs.
		_prevLowTime = MainManager.Instance.GetLevelTime(LevelId);
		_prevHighScore = MainManager.Instance.GetLevelScore(LevelId);

		// 2 ---
		if (_endTime < LevelTrophyTime)
		{
			// Trophies are written before the score step, so numBadges below counts trophies from
			// this run together with those kept from earlier runs.
			MainManager.Instance.SetLevelTrophy( LevelId, (int)TrophyStates.TimeTrophy );
		}
	
		// The coin trophy needs exactly CoinTotal coins and a CoinTotal above zero, so a level
		// with no coins never grants it.
		if (_coinsCount == CoinTotal && CoinTotal > 0)
		{
			MainManager.Instance.SetLevelTrophy( LevelId, (int)TrophyStates.CoinsTrophy );
		}

		if (MainCharacter.Instance.HasGoldHeart)
		{
			MainManager.Instance.SetLevelTrophy( LevelId, (int)TrophyStates.HeartTrophy );
		}

		if (_gotDiamond)
		{
			MainManager.Instance.SetLevelTrophy( LevelId, (int)TrophyStates.DiamondTrophy );
		}

		if (_gotPuzzle)
		{
			MainManager.Instance.SetLevelTrophy( LevelId, (int)TrophyStates.PuzzleTrophy );
		}

		// 3 ---
		if (_endTime < MainManager.Instance.GetLevelTime(LevelId) || MainManager.Instance.GetLevelTime(LevelId) < 0)
		{
			// The stored time is replaced when this run is faster or when the stored value is
			// negative.
			MainManager.Instance.SetLevelTime( LevelId, _endTime );
		}

		// 4 ---
		if (MainManager.Instance.GetLevelTime(LevelId) <= LevelAchievementTime)
		{
			// This checks the stored best time after the update, so a slower run still reports
			// when an earlier best was within LevelAchievementTime; level ids with no case in
			// sendQuickAchievementReport report nothing.
			sendQuickAchievementReport();
		}

		// 5 ---
		if (LevelId == 11) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_finishbonus1, 100); }
		else if (LevelId == 23) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_finishbonus2, 100); }
		else if (LevelId == 35) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_finishbonus3, 100); }
		else if (LevelId == 9) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_killboss1, 100); }
		else if (LevelId == 21) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_killboss2, 100); }
		else if (LevelId == 33) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_killboss3, 100); }

		// NonStopAchievement is not set anywhere in this class.
		if (Instance.NonStopAchievement)
		{
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_nonstopfinish, 100);
		}

		// 6 --- all badge and mute music finish level
		float allGotBedges = 0;
		// Counts trophies over every level scene by type: Normal levels check slots 0 to 4, Boss
		// levels only Time and Heart, Bonus levels only Time and Coins.
		for (int index = 0; index < MainManager.Instance.NumberOfLevelScenes; index++)
		{
			switch (MainManager.Instance.LevelTypesArr[index])
			{
			case LevelType.Normal:
				for (int j = 0; j < 5; j++)
				{
					if (MainManager.Instance.GetLevelTrophyState(index, j)) { allGotBedges++; }
				}
				break;
				
			case LevelType.Boss:
				if (MainManager.Instance.GetLevelTrophyState(index, (int)TrophyStates.TimeTrophy)) { allGotBedges++; }
				if (MainManager.Instance.GetLevelTrophyState(index, (int)TrophyStates.HeartTrophy)) { allGotBedges++; }
				break;
				
			case LevelType.Bonus:
				if (MainManager.Instance.GetLevelTrophyState(index, (int)TrophyStates.TimeTrophy)) { allGotBedges++; }
				if (MainManager.Instance.GetLevelTrophyState(index, (int)TrophyStates.CoinsTrophy)) { allGotBedges++; }
				break;
			}
		}

		// Progress is the counted total divided by 132 and scaled to a percentage.
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_allbadges, 100 * (allGotBedges / 132.0f), true);
		// Reports this run's raw GameTime divided by 36 as progress.
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_playxsec, GameTime / 36.0f);
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_finishfirstlevel, 100);

		if (SoundManager.Instance.MusicVolume == 0)
		{
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_mutemusicfinishlevel, 100);
		}

		// 7 ---
		int score = _inGameScore;
		// The integer end time is the last whole second the timer reached, not the rounded
		// _endTime.
		_endTimeInt = _lastGameTimeInt;
		// Each whole second under LevelMaxTime adds TimeScore points: with score 500, LevelMaxTime
		// 120, 45 s elapsed and TimeScore 10, the score becomes 500 + 75 × 10 = 1250.
		if (_lastGameTimeInt < LevelMaxTime) 
		{ 
			//__calculate remaine time
			score += (LevelMaxTime - _lastGameTimeInt) * TimeScore; 
		}

		// The multiplier starts at 1 and gains one for each of the five trophy slots this level
		// holds, so it runs from 1 to 6 and a run with no trophies keeps its score.
		int numBadges = 1;
		for (int j = 0; j < 5; j++)
		{
			if (MainManager.Instance.GetLevelTrophyState(LevelId, j)) 
			{
				numBadges++; 
			}
		}

		// Continuing the example with two trophies held, 1250 × 3 = 3750.
		score *= numBadges;

		// A multiplier of 6 means all five trophy slots of this level are set.
		if (numBadges >= 6)
		{
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_normalallbadges, 100);
		}

		// 8 ---
		if (score > MainManager.Instance.GetLevelScore(LevelId)) 
		{ 
			// Only a higher score overwrites the stored one.
			MainManager.Instance.SetLevelScore( LevelId, score ); 
		}

		if(!_unlockOnce)
		{
			// The number of trophies held (multiplier minus one) is passed on; the flag keeps
			// whatever UnlockNextLevel returns.
			_unlockOnce = MainManager.Instance.UnlockNextLevel( LevelId, numBadges - 1 );
		}

		// 9 ---
		if (!KilledAnyEnemy)
		{
			// Only levels 13 and 30 have a no-kill achievement.
			if (LevelId == 13) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_level13nokill, 100); }
			else if (LevelId == 30) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_level30nokill, 100); }
		}

		// 10 ---
		if (!GotAnyHeart)
		{
			// Only levels 8 and 14 have a no-heart achievement.
			if (LevelId == 8) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_level8noheart, 100); }
			else if (LevelId == 14) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_level14noheart, 100); }
		}

		// 11 ---
		if (!GotAnyCoin)
		{
			// Only levels 1 and 19 have a no-coin achievement.
			if (LevelId == 1) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_level1nocoin, 100); }
			else if (LevelId == 19) { SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_level19nocoin, 100); }
		}

		// 12 ---
		// 12.1 unlock bonus by puzzels
		int chapterBonusId = ( LevelId / 12 ) * 12 + 11;
		// The bonus id is the current block of 12 plus 11: level 14 gives 14 / 12 × 12 + 11 = 23,
		// and level 5 gives 11.
		if (!MainManager.Instance.IsLevelUnlocked( chapterBonusId ))
		{
			int collectedPuzzles = 0;
			// Counts puzzle trophies on the eight levels from bonus id − 10 up to bonus id − 3,
			// e.g. levels 13 to 20 for bonus 23.
			for (int i = chapterBonusId - 10; i < chapterBonusId - 2; i++) 
			{
				if(MainManager.Instance.GetLevelTrophyState(i, (int)TrophyStates.PuzzleTrophy))
				{
					collectedPuzzles++;
				}
			}

			// The bonus level is unlocked once that count reaches the manager's minimum, and the
			// flag is set so other code can react to the new unlock.
			if( collectedPuzzles >= MainManager.Instance.MinPuzzleToUnlockBonus )
			{
				MainManager.Instance.UnlockLevel( chapterBonusId );
				MainManager.Instance.IsBonusUnlocked = true;
			}
		}
		
		// 12.2 unlock final level by finish story
		MainManager.Instance.UnlockLevel( Instance.LevelDataObject.StoryLevelId );

		// 12.3 unlock gun by puzzels
		if (!PurchaseManager.Instance.GunUnlocked && MainManager.Instance.GetLevelTrophyState( LevelId, (int)TrophyStates.PuzzleTrophy))
		{
			// Checked only when the gun is still locked and this level holds its puzzle trophy;
			// the loop counts puzzle trophies on ids 12c + 1 to 12c + 8 for every chapter c.
			int collectedPuzzles = 0;
			for (int chapter = 0; chapter < MainManager.Instance.NumberOfChapters; chapter++)
			{
				for (int i = chapter * 12 + 1; i < chapter * 12 + 9; i++)
				{
					if(MainManager.Instance.GetLevelTrophyState(i, (int)TrophyStates.PuzzleTrophy))
					{
						collectedPuzzles++;
					}
				}
			}
			
			// Reaching the manager's minimum unlocks the gun and marks it as unlocked through
			// puzzles.
			if( collectedPuzzles >= MainManager.Instance.MinPuzzleToUnlockGun )
			{
				PurchaseManager.Instance.GunUnlocked = true;
				MainManager.Instance.IsGunUnlockedByPuzzles = true;
			}
		}

		// 13 --- clean new level for next start
		MainCharacter.Instance.DisabelCollider();
		UI_Manager.Instance.SetKeyState( KeyStates.none );

		// 14 ---
		LevelGUI.Instance.SetPlayButtonsState(false, false);
		// The play buttons are turned off before the win menu opens.
		LevelGUI.Instance.RunWinMenu();
	}

	/// <summary>
	/// Adds the value to the run score and shows the new total; resetMe brings it back to 0.
	/// </summary>
	public void AddInGameScore(int value)
	{
		_inGameScore += value;
		LevelGUI.Instance.UpdateInGameScoreGUI(_inGameScore);
	}

	/// <summary>
	/// Each call counts exactly one coin; deltaPos is passed on to the GUI update as given.
	/// </summary>
	public void AddCoinsCount( Vector3 deltaPos )
	{
		_coinsCount++;
		LevelGUI.Instance.UpdateCoinsCountGUI(_coinsCount, deltaPos);
	}

	/// <summary>
	/// The flag follows the argument, so passing false clears it again before EndLevel reads it.
	/// </summary>
	public void GotDiamond( bool got, Vector3 deltaPos )
	{
		_gotDiamond = got;
		LevelGUI.Instance.UpdateDiamondGUI(_gotDiamond, deltaPos);
	}

	public void GotPuzzle( bool got, Vector3 deltaPos )
	{
		_gotPuzzle = got;
		LevelGUI.Instance.UpdatePuzzleGUI(_gotPuzzle, deltaPos);
	}

	/// <summary>
	/// Plays the hit particle.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void PlayHitParticle(Vector3 pos)
	{
		// Random.Range with ints excludes the upper bound, so one of ids 1, 2 or 3 is picked.
		PlayHitParticle(pos, Random.Range(1, 4));
	}

	/// <summary>
	/// Ids 1 and 2 pick effects A and B; every other id, including 0 or negatives, plays C.
	/// </summary>
	public void PlayHitParticle(Vector3 pos, int particleId)
	{
		pos.z = ParticleLayerFront;
		if( particleId == 1 ) {
			_hitParticleTrA.position = pos;
			// The emitter is advanced by 0.005 s with Simulate before Play is called, the same
			// step every Play method here uses except pick-up.
			_hitParticleA.Simulate(0.005f);
			_hitParticleA.Play(); }
		else if( particleId == 2 ) {
			_hitParticleTrB.position = pos;
			_hitParticleB.Simulate(0.005f);
			_hitParticleB.Play(); }
		else {
			_hitParticleTrC.position = pos;
			_hitParticleC.Simulate(0.005f);
			_hitParticleC.Play(); }
	}

	/// <summary>
	/// Plays the bomb explosion particle.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void PlayBombExplosionParticle(Vector3 pos)
	{
		// Bomb explosion, stone dust, pick-up and cannon fire go on the back layer; hit, falling
		// rock and port effects go on the front layer.
		pos.z = ParticleLayerBack;
		_bombExplosionTr.position = pos;
		_bombExplosionParticle.Simulate(0.005f);
		_bombExplosionParticle.Play();
	}
	/// <summary>
	/// Plays the stone dust particle.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void PlayStoneDustParticle(Vector3 pos)
	{
		pos.z = ParticleLayerBack;
		_stoneDustParticleTr.position = pos;
		_stoneDustParticle.Simulate(0.005f);
		_stoneDustParticle.Play();
	}

	/// <summary>
	/// The colour is applied before Play so this burst uses the caller's colour; unlike the other
	/// effects, no Simulate step is taken.
	/// </summary>
	public void PlayPickUpParticle(Vector3 pos, Color color)
	{
		_pickUpParticle.startColor = color;
		
		pos.z = ParticleLayerBack;
		_pickUpParticleTr.position = pos;
		
		_pickUpParticle.Play();
	}
	
	/// <summary>
	/// The rock effect is chosen from the background passed in, not the level's own; any other
	/// value plays nothing.
	/// </summary>
	public void PlayFallingRockParticle(Vector3 pos, BackScnenNames back)
	{
		pos.z = ParticleLayerFront;
		switch(back)
		{
		case BackScnenNames.Jungle:
			_fallingRockParticleJungleTr.position = pos;
			_fallingRockParticleJungle.Simulate(0.005f);
			_fallingRockParticleJungle.Play();
			break;
		case BackScnenNames.Ice:
			_fallingRockParticleIceTr.position = pos;
			_fallingRockParticleIce.Simulate(0.005f);
			_fallingRockParticleIce.Play();
			break;
		case BackScnenNames.Cave:
			_fallingRockParticleCaveTr.position = pos;
			_fallingRockParticleCave.Simulate(0.005f);
			_fallingRockParticleCave.Play();
			break;
		}
	}

	public void PlayCannonFireParticle(Vector3 pos)
	{
		pos.z = ParticleLayerBack;
		_cannonFireParticleTr.position = pos;
		_cannonFireParticle.Simulate(0.005f);
		_cannonFireParticle.Play();
	}

	public void PlayPortParticle(Vector3 pos)
	{
		pos.z = ParticleLayerFront;
		_portParticleTr.position = pos;
		_portParticle.Simulate(0.005f);
		_portParticle.Play();
	}

	// show level name and history score and time
	IEnumerator waitThenStartGame(bool activeGUI)
	{
		// Waits for the next fixed update, then clears PlayerStart, enters Start and sets the
		// playing key state; PlayerStart stays false until other code sets it true.
		yield return new WaitForFixedUpdate();
		PlayerStart = false;
		CoreManager.Instance.SetState(GameState.Start);
		UI_Manager.Instance.SetKeyState( KeyStates.playing );

		yield return new WaitForEndOfFrame();
		// After the frame is drawn the GUI is switched on only for the first start, and the play
		// buttons are enabled in both cases.
		if (activeGUI)
		{
			LevelGUI.Instance.SetActive(true);
		}
		LevelGUI.Instance.SetPlayButtonsState(true, true);
	}

	/// <summary>
	/// Builds "chapter - number" from LevelId with chapter 2 offset by 12 and chapter 3 by 24, e.g.
	/// 14 gives "2 - 2" and 27 gives "3 - 3"; 9, 21 and 33 give Boss and 11, 23 and 35 give Bonus.
	/// </summary>
	public string GetLevelNameWithDash()
	{
		if(Instance.LevelId < 9)
		{
			return "1 - " + Instance.LevelId.ToString();
		}
		else if(Instance.LevelId == 9)
		{
			return "1 - Boss";
		}
		else if(Instance.LevelId == 11)
		{
			return "1 - Bonus";
		}
		else if(Instance.LevelId < 21)
		{
			return "2 - " + (Instance.LevelId - 12).ToString();
		}
		else if(Instance.LevelId == 21)
		{
			return "2 - Boss";
		}
		else if(Instance.LevelId == 23)
		{
			return "2 - Bonus";
		}
		else if(Instance.LevelId < 33)
		{
			return "3 - " + (Instance.LevelId - 24).ToString();
		}
		else if(Instance.LevelId == 33)
		{
			return "3 - Boss";
		}
		else if(Instance.LevelId == 35)
		{
			return "3 - Bonus";
		}
		else
		{
			// Ids no branch takes, such as 34 or anything above 35, log a warning and return null.
			Debug.LogWarning("wrong levelid " + Instance.LevelId.ToString());
		}
		return null;
	}

	private void sendQuickAchievementReport()
	{
		// One time achievement per listed level; ids 10, 12, 22, 24 and 34 have no case and report
		// nothing.
		switch (LevelId) 
		{
		case 1:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec1, 100); break;
		case 2:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec2, 100); break;
		case 3:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec3, 100); break;
		case 4:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec4, 100); break;
		case 5:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec5, 100); break;
		case 6:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec6, 100); break;
		case 7:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec7, 100); break;
		case 8:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec8, 100); break;
		case 9:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec9, 100); break;
		case 11:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec11, 100); break;
		case 13:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec13, 100); break;
		case 14:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec14, 100); break;
		case 15:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec15, 100); break;
		case 16:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec16, 100); break;
		case 17:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec17, 100); break;
		case 18:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec18, 100); break;
		case 19:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec19, 100); break;
		case 20:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec20, 100); break;
		case 21:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec21, 100); break;
		case 23:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec23, 100); break;
		case 25:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec25, 100); break;
		case 26:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec26, 100); break;
		case 27:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec27, 100); break;
		case 28:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec28, 100); break;
		case 29:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec29, 100); break;
		case 30:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec30, 100); break;
		case 31:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec31, 100); break;
		case 32:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec32, 100); break;
		case 33:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec33, 100); break;
		case 35:
			SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_endinxsec35, 100); break;
		}
	}
}
