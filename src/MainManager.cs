/*
 * Keeps player progress and settings in PlayerPrefs and in memory, and runs scene changes. Awake
 * publishes the instance, works out default positions for the on-screen controls from the main
 * camera's view, reads saved positions, and fills the per-level arrays (unlock flag, five trophy
 * flags, time, score) from keys made of the level index plus a one-letter suffix. Start then
 * unlocks levels and counts play days. Each setter writes both the array and its key, so memory
 * and saved data stay in step. LoadScene wraps an async level load in fades, and LoadBackScene
 * adds the background and share scenes additively.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainManager : MonoBehaviour
{
	public float ButtonsDefaultsPosX;
	public float ButtonsDefaultsPosY;
    public float ControlDefaultAlpha;
    
	/// <summary>
	/// Sizes every per-level array allocated in Awake, and bounds the loops that read, reset and
	/// count levels.
	/// </summary>
	public int NumberOfLevelScenes;
    public int NumberOfChapters;

    public int MinPuzzleToUnlockBonus;
    public int MinPuzzleToUnlockGun;

    [HideInInspector]
    public bool IsComeFromGameScene = false;
    [HideInInspector]
    public bool IsBonusUnlocked = false;
    [HideInInspector]
    public bool IsGunUnlockedByPuzzles = false;
	
    public Camera SplashCamera;

	public LevelType[] LevelTypesArr;

	/// <summary>
	/// Indexed by the current level: a value above 0 names the level to unlock next. The Full table
	/// also filters levels: any entry of -2 or lower is skipped by UnlockAllLevels and
	/// UnlockedLevelsPercent.
	/// </summary>
	public int[] NextUnlockLevelsDemoArr;
	public int[] NextUnlockLevelsFreeArr;
	public int[] NextUnlockLevelsFullArr;

	public int[] BadgesToUnlockLevelArr;	
		
	/// <summary>
	/// Time.time of the last video ad. Because it starts at 0, no ad is shown on loads during the
	/// first 60 seconds.
	/// </summary>
	private float _lastAdShowedTime = 0f;

	/// <summary>
	/// Holds the BackScnenNames value as an int, or -1 before any background has been loaded.
	/// </summary>
	private int _lastLoadedBackId = -1;
	
	private GameObject _backgroundObject = null;

	#region isRated variables
	
	private string _playedDaysCountString = "PlayedDaysCount";
	private string _isRatedString = "isRated";
	
	#endregion
	
	#region private control binding variables
	
	private string _mainMenuFocusLevelString = "focusLevel";
	
	private string _controlsAlphaString = "Controlsalpha";
	
	private string _leftArrowX = "LeftArrowX";
	private string _leftArrowY = "LeftArrowY";
	private string _rightArrowX = "RightArrowX";
	private string _rightArrowY = "RightArrowY";
	private string _fireButtonX = "FireButtonX";
	private string _fireButtonY = "FireButtonY";
	private string _jumpButtonX = "JumpButtonX";
	private string _jumpButtonY = "JumpButtonY";
	
	#endregion

	#region private story binding variables
		
	private string _lastSeenStoryLevelString = "LastSeenStoryLevel";
	
	#endregion
	
	#region score and status variables

	private string _firstPlayedDayString = "FirstPlayedDay";
	private string _lastPlayedDayString = "LastPlayedDay";
	private bool[][] _levelTrophiesArr;
	/// <summary>
	/// A value of -1 means the level has no recorded time.
	/// </summary>
	private float[] _levelTimesArr;
	private int[] _levelScoresArr;

	private bool[] _isLevelUnlockArr;
	
	#endregion
	
	#region private variables:
	private Vector3[] _buttonPositionsArr;
	/// <summary>
	/// Filled once in Awake from the camera view. ButtonPositionsArr holds the saved positions,
	/// which fall back to these.
	/// </summary>
	private Vector3[] _buttonPositionsDefaultsArr;
	#endregion
		
	public int LoadedBackSceneId
	{
		get { return _lastLoadedBackId; }
	}
	
	public GameObject BackgroundObject
	{
		set { _backgroundObject = value; }
	}
		
	public Vector3[] ButtonsPositionDefaultsArr
	{
		get { return _buttonPositionsDefaultsArr; }
	}
	
	// a reference to this script for other classes 
	private static MainManager _reference = null;
	
	/// <summary>
	/// Set in Awake, so it is null before this object has awoken.
	/// </summary>
	public static MainManager Instance
	{
		get { return _reference; }
	}
	public void LoadScene(string sceneName)
    {
        StartCoroutine(iLoadScene(sceneName));
    }

    /// <summary>
    /// The ad check uses short-circuit &amp;&amp;, so the ad service is queried only once 60
    /// seconds have passed. Input stays disabled after the load; this coroutine never turns it back
    /// on.
    /// </summary>
    private IEnumerator iLoadScene(string sceneName)
    {	
    	SoundManager.Instance.StopMusic();
    	
    	if(Time.time - _lastAdShowedTime  > 60f && AdManager.Instance.IsAdAvailable())
    	{    	
    		_lastAdShowedTime = Time.time;
			AdManager.Instance.DisplayVideoAd();
    	}
    	
    	SplashCamera.enabled = true;
    	
		// Waits for the fade-in to finish, so the GUI teardown and pool clearing below happen
		// behind the fade.
		yield return StartCoroutine( FadeManager.Instance.IFade( new FadeGroups[1] {FadeGroups.changeSceneIn}));
        
		LevelGUI.Instance.SetActive(false);

        BackgroundScene.Instance.MyElementsPool.FreeAll();

        if (ShareScene.Instance)
        {
            ShareScene.Instance.MyElementsPool.FreeAll();
        }

    	 CoreManager.Instance.SetState(GameState.loading);

        InputManager.Instance.enabled = false;

		// The next fade starts only after the async load completes.
		yield return Application.LoadLevelAsync( sceneName );
		
		yield return StartCoroutine( FadeManager.Instance.IFade( new FadeGroups[1] {FadeGroups.changeSceneOut}));
		
		SplashCamera.enabled = false;
    }

	/// <summary>
	/// A background is reloaded only when the requested one differs from the last. The old
	/// background object is destroyed first. The new id is stored even for a value with no case
	/// below, and then no scene is loaded.
	/// </summary>
	public void LoadBackScene(BackScnenNames backScene)
    {
        // if we are loading a new back scene.
        if (_lastLoadedBackId != (int)backScene)
        {
            //destroy the immortal background
            if (_backgroundObject)
            {
                Destroy(_backgroundObject);
            }

            _lastLoadedBackId = (int)backScene;           
            
            switch (backScene)
            {
                case BackScnenNames.Jungle:
                    Application.LoadLevelAdditive("Jungle-Back");
                    break;
                case BackScnenNames.Ice:
                    Application.LoadLevelAdditive("Ice-Back");
                    break;
                case BackScnenNames.Cave:
                    Application.LoadLevelAdditive("Cave-Back");
                    break;
            }
        }

        // The share scene is added whenever no ShareScene instance exists, regardless of the
        // background choice.
        if (!ShareScene.Instance)
        {
            Application.LoadLevelAdditive("ShareScene");
        }
    }

	#region functions

	private void Awake()
	{
		_reference = this;

		// World-space width and height of the main camera's view, taken from opposite viewport
		// corners.
		Vector2 d = Camera.main.ViewportToWorldPoint( new Vector3( 1f, 1f, 0f ) ) - Camera.main.ViewportToWorldPoint( new Vector3( 0f, 0f, 0f ) );

		_buttonPositionsDefaultsArr = new Vector3[4];
		// X offsets are measured from the view centre. For example, with a view width of 10 and
		// ButtonsDefaultsPosX of 1, the four buttons get x = -4, -2.5, 2.5 and 4.
		_buttonPositionsDefaultsArr[0].x = ButtonsDefaultsPosX - d.x/2f;
		_buttonPositionsDefaultsArr[1].x = 2.5f*ButtonsDefaultsPosX - d.x/2f;
		_buttonPositionsDefaultsArr[2].x = d.x/2f - 2.5f*ButtonsDefaultsPosX;
		_buttonPositionsDefaultsArr[3].x = d.x/2f - ButtonsDefaultsPosX;

		for(int i = 0; i < _buttonPositionsDefaultsArr.Length; ++i)
		{
			_buttonPositionsDefaultsArr[i].y = ButtonsDefaultsPosY;
		}

		_buttonPositionsArr = new Vector3[4];
		// A saved coordinate is used when present; otherwise the computed default is used.
		_buttonPositionsArr[0].x = PlayerPrefs.GetFloat( _leftArrowX, _buttonPositionsDefaultsArr[0].x );
		_buttonPositionsArr[0].y = PlayerPrefs.GetFloat( _leftArrowY, _buttonPositionsDefaultsArr[0].y );
		_buttonPositionsArr[1].x = PlayerPrefs.GetFloat( _rightArrowX, _buttonPositionsDefaultsArr[1].x );
		_buttonPositionsArr[1].y = PlayerPrefs.GetFloat( _rightArrowY, _buttonPositionsDefaultsArr[1].y );
		_buttonPositionsArr[2].x = PlayerPrefs.GetFloat( _fireButtonX, _buttonPositionsDefaultsArr[2].x );
		_buttonPositionsArr[2].y = PlayerPrefs.GetFloat( _fireButtonY, _buttonPositionsDefaultsArr[2].y );
		_buttonPositionsArr[3].x = PlayerPrefs.GetFloat( _jumpButtonX, _buttonPositionsDefaultsArr[3].x );
		_buttonPositionsArr[3].y = PlayerPrefs.GetFloat( _jumpButtonY, _buttonPositionsDefaultsArr[3].y );

		// The arrays must exist before loadLevelsData fills them.
		_levelTrophiesArr = new bool[NumberOfLevelScenes][];
		for(int i=0; i < _levelTrophiesArr.Length; ++i)
		{
			_levelTrophiesArr[i] = new bool[5];
		}

		_levelTimesArr = new float[NumberOfLevelScenes];
		_levelScoresArr = new int[NumberOfLevelScenes];

		_isLevelUnlockArr = new bool[NumberOfLevelScenes];

        // Level 0 is written as unlocked before loading, so its unlock flag always reads true.
        PlayerPrefs.SetInt("0u", 1);
		
		loadLevelsData();
	}
	
	private void Start()
	{	
        // Goes through UnlockLevel for every level that passes the -2 filter, so achievement
        // progress is reported each start.
        UnlockAllLevels();
		
		// Whole days since DateTime's zero point, used as a day number.
		int today = (int) ( DateTime.Now.Ticks / TimeSpan.TicksPerDay );
		int firstPlay = PlayerPrefs.GetInt( _firstPlayedDayString, today );
		
		// Pulls the stored first day back to today if the saved value lies in the future.
		if( firstPlay > today )
		{
			firstPlay = today;
		}
		PlayerPrefs.SetInt( _firstPlayedDayString, firstPlay );
		
		// Counts at most one played day per calendar day. On a first run the stored last day
		// defaults to -1, so the count starts at 1.
		if( today != PlayerPrefs.GetInt( _lastPlayedDayString, -1 ) )
		{
			PlayerPrefs.SetInt( _playedDaysCountString, PlayerPrefs.GetInt( _playedDaysCountString, 0 ) + 1 );
			PlayerPrefs.SetInt( _lastPlayedDayString, today );
		}
	}


    #region levels

    private IEnumerator iResetLevelsData()
    {
        yield return null;
    }

    /// <summary>
    /// Clears every per-level key: unlock flags, trophies, times (to -1) and scores. It does not
    /// touch the in-memory arrays, which keep their values until they are next loaded.
    /// </summary>
    public void resetLevelsData()
    {        
        string levelIdString;

        for (int i = 0; i < NumberOfLevelScenes; ++i)
        {
            levelIdString = i.ToString();

            PlayerPrefs.SetInt(levelIdString + "u", 0);
            PlayerPrefs.SetInt(levelIdString + "q", 0);
            PlayerPrefs.SetInt(levelIdString + "c", 0);
            PlayerPrefs.SetInt(levelIdString + "h", 0);
            PlayerPrefs.SetInt(levelIdString + "d", 0);
            PlayerPrefs.SetInt(levelIdString + "p", 0);
            PlayerPrefs.SetFloat(levelIdString + "t", -1f);
            PlayerPrefs.SetInt(levelIdString + "s", 0);
        }

        LastSeenStoryLevel = -1;
        MainMenuFocusLevel = 0;
        IsRated = false;
        
        //this is not a fully functioning way, it works only if we are to leave the current game level after this function is called.
        StartCoroutine(iResetLevelsData());
    }

    /// <summary>
    /// A stored 1 counts as true; any other value, including a missing key, counts as false.
    /// </summary>
    private void loadLevelsData()
    {
        string levelIdString;

        for (int i = 0; i < NumberOfLevelScenes; ++i)
        {
            levelIdString = i.ToString();

            _isLevelUnlockArr[i] = PlayerPrefs.GetInt(levelIdString + "u", 0) == 1 ? true : false;

            _levelTrophiesArr[i][0] = PlayerPrefs.GetInt(levelIdString + "q", 0) == 1 ? true : false;
            _levelTrophiesArr[i][1] = PlayerPrefs.GetInt(levelIdString + "c", 0) == 1 ? true : false;
            _levelTrophiesArr[i][2] = PlayerPrefs.GetInt(levelIdString + "h", 0) == 1 ? true : false;
            _levelTrophiesArr[i][3] = PlayerPrefs.GetInt(levelIdString + "d", 0) == 1 ? true : false;
            _levelTrophiesArr[i][4] = PlayerPrefs.GetInt(levelIdString + "p", 0) == 1 ? true : false;

            _levelTimesArr[i] = PlayerPrefs.GetFloat(levelIdString + "t", -1f);

            _levelScoresArr[i] = PlayerPrefs.GetInt(levelIdString + "s", 0);
        }       
    }
    
	/// <summary>
	/// The unlock table is chosen by the version type. If the next level already exists or is 0 or
	/// lower, nothing is unlocked and the menu focus stays on curLevel. The method returns true in
	/// every case.
	/// </summary>
	public bool UnlockNextLevel(int curLevel, int badgesCount)
	{
		switch(PortalManager.MyVersionType)
		{		
		case VersionTypes.Full:
			
			// if the general next unlock level is done.
			if( NextUnlockLevelsFullArr[curLevel] > 0  &&   !_isLevelUnlockArr[NextUnlockLevelsFullArr[curLevel]] )
			{		
				// unlock next levle.
				UnlockLevel(NextUnlockLevelsFullArr[curLevel]);
                
                // set the level selection on the main menu, to be the next unlocked  level.
                MainMenuFocusLevel = NextUnlockLevelsFullArr[curLevel];
			}
            else
            {
                MainMenuFocusLevel = curLevel;
            }
			break;
			
		case VersionTypes.Lite:
			if( NextUnlockLevelsDemoArr[curLevel] > 0  &&   !_isLevelUnlockArr[NextUnlockLevelsDemoArr[curLevel]] )
			{		
				// unlock next levle.
				UnlockLevel(NextUnlockLevelsDemoArr[curLevel]);
                
                // set the level selection on the main menu, to be the next unlocked  level.
                 MainMenuFocusLevel = NextUnlockLevelsDemoArr[curLevel];
			}
            else
            {
                MainMenuFocusLevel = curLevel;
            }
			break;
			
		case VersionTypes.Free:
			
			// if the general next unlock level is done.
			if( NextUnlockLevelsFreeArr[curLevel] > 0  &&   !_isLevelUnlockArr[NextUnlockLevelsFreeArr[curLevel]] )
			{		
				// unlock next levle.
				UnlockLevel(NextUnlockLevelsFreeArr[curLevel]);
                
                // set the level selection on the main menu, to be the next unlocked  level.
                MainMenuFocusLevel = NextUnlockLevelsFreeArr[curLevel];
			}
            else
            {
                MainMenuFocusLevel = curLevel;
            }
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Negative ids are ignored. The unlock percentage is reported as an absolute value. The second
	/// achievement is reported as an increment of 100, which the SocialManager caps at 100.
	/// </summary>
	public void UnlockLevel(int levelId)
	{
        if(levelId >= 0)
        {
    		_isLevelUnlockArr[levelId] = true;
    		PlayerPrefs.SetInt(levelId.ToString() + "u", 1);

            SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_unlockalllevels, MainManager.Instance.UnlockedLevelsPercent() , true);

            if (UnlockedLevelsPercent() == 100)
            {
                SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_taplockedlevelxtimes, 100);
            }                
        }
	}
	
	public void UnlockAllLevels()
	{
		for( int i = 0; i < NumberOfLevelScenes; ++i )
		{
			if( NextUnlockLevelsFullArr[i] > -2 )
			{
				UnlockLevel(i);
			}
		}
	}
		
	/// <summary>
	/// The getter returns the live array, so edits to it change positions without saving them. The
	/// setter copies element by element into the existing array, saves all eight coordinates, and
	/// needs at least four elements.
	/// </summary>
	public Vector3[] ButtonPositionsArr
	{
		get { return _buttonPositionsArr; }
		set
		{
			for(int i = 0; i < _buttonPositionsArr.Length; ++i)
			{
				_buttonPositionsArr[i] = value[i];
			}
			PlayerPrefs.SetFloat(_leftArrowX, value[0].x);
			PlayerPrefs.SetFloat(_leftArrowY, value[0].y);
			PlayerPrefs.SetFloat(_rightArrowX, value[1].x);
			PlayerPrefs.SetFloat(_rightArrowY, value[1].y);
			PlayerPrefs.SetFloat(_fireButtonX, value[2].x);
			PlayerPrefs.SetFloat(_fireButtonY, value[2].y);
			PlayerPrefs.SetFloat(_jumpButtonX, value[3].x);
			PlayerPrefs.SetFloat(_jumpButtonY, value[3].y);
		}
	}
	
	/// <summary>
	/// Trophy ids 0 to 4 map to the suffixes q, c, h, d and p, the same ones loadLevelsData reads.
	/// The array write comes first, so an id outside that range throws before anything is saved.
	/// </summary>
	public void SetLevelTrophy(int levelId, int trophyId)
	{
		_levelTrophiesArr[levelId][trophyId] = true;
		switch(trophyId)
		{
		case 0:
			PlayerPrefs.SetInt(levelId.ToString() + "q", 1);
			break;
		case 1:
			PlayerPrefs.SetInt(levelId.ToString() + "c", 1);
			break;
		case 2:
			PlayerPrefs.SetInt(levelId.ToString() + "h", 1);
			break;
		case 3:
			PlayerPrefs.SetInt(levelId.ToString() + "d", 1);
			break;
		case 4:
			PlayerPrefs.SetInt(levelId.ToString() + "p", 1);
			break;
		}
	}
	
	public void SetLevelTime(int levelId, float levelTime)
	{
		_levelTimesArr[levelId] = levelTime;
		PlayerPrefs.SetFloat(levelId.ToString() + "t", levelTime);
	}
	
	public void SetLevelScore(int levelId, int score)
	{
		_levelScoresArr[levelId] = score;
		PlayerPrefs.SetInt(levelId.ToString() + "s", score);
	}

	public bool IsLevelUnlocked( int levelId )
	{
		return _isLevelUnlockArr[levelId];
	}
	
	public float UnlockedLevelsPercent()
	{
		int unlockedCount = 0;
		for(int i = 0; i < NumberOfLevelScenes; ++i)
		{
			if( NextUnlockLevelsFullArr[i] > -2 &&  _isLevelUnlockArr[i]  )
			{
				++unlockedCount;
			}
		}
		
		// Divides by two less than the level count, in float. For example, 12 levels with 10
		// counted gives 10 / 10.0, which returns 100.
		return 100f * (unlockedCount / (NumberOfLevelScenes - 2f));
	}
	
	public int LastSeenStoryLevel
	{
		get { return PlayerPrefs.GetInt( _lastSeenStoryLevelString, -1 );}
		set {  PlayerPrefs.SetInt( _lastSeenStoryLevelString, value );}
	}
	
	public bool GetLevelTrophyState(int levelId, int trophyId)
	{
		return _levelTrophiesArr[levelId][trophyId];
	}
	
	public float GetLevelTime(int levelId)
	{
		return _levelTimesArr[levelId];
	}

	public int GetLevelScore(int levelId)
	{
		return _levelScoresArr[levelId];
	}
	
	/// <summary>
	/// Sums the in-memory scores, so the result matches saved data only as far as the arrays do.
	/// </summary>
	public int GetTotalScore()
	{
		int total = 0;
		foreach(int score in _levelScoresArr)
		{
			total+=score;
		}
		return total;
	}
	
	public int MainMenuFocusLevel
	{
		get { return PlayerPrefs.GetInt( _mainMenuFocusLevelString, 0 );}
		set { PlayerPrefs.SetInt( _mainMenuFocusLevelString, value );}
	}
	
	public bool RateOpend
	{
		get { return PlayerPrefs.GetInt( "RateOpend", 0)  == 1 ? true : false;}
		set { PlayerPrefs.SetInt( "RateOpend", value ? 1 : 0);}
	}
	
	public bool IsRated
	{
		get { return PlayerPrefs.GetInt( _isRatedString, 0) == 1 ? true : false;}
		set {PlayerPrefs.SetInt( _isRatedString, value ? 1 : 0);}
	}
	
	public float ControlsAlpha
	{
		get { return PlayerPrefs.GetFloat( _controlsAlphaString, ControlDefaultAlpha );}
		set { PlayerPrefs.SetFloat( _controlsAlphaString, value );}
	}
	
	#endregion

    #endregion

    //////////// gui score update

    public void UpdateNumberGUI(int number, PackedSprite[] digitsArr)
    {
        //note that we must have animations of all the numbers as frame 0 , it is the old digit sprite name( or animation in gameGUI)
        int curDigit;

        for (int i = 0; i < digitsArr.Length; ++i)
        {
            // digitsArr[0] shows the ones digit and each later sprite the next higher digit. For
            // example, 407 over three sprites gives 7, 0 and 4. Extra sprites show 0.
            curDigit = number % 10;
            // A sprite is redrawn only when the shown frame differs from the wanted digit: it
            // plays animation 0, jumps to that frame and pauses.
            if (digitsArr[i].GetCurAnim().GetCurPosition() != curDigit)
            {
                digitsArr[i].PlayAnim(0);
                digitsArr[i].SetCurFrame(curDigit);
                digitsArr[i].PauseAnim();
            }

            number /= 10;
        }
    }

    public int GetMainMenuMessageState()
    //0 = none
    //1 = puzzle ok, bonus ok
    //2 = puzzle low, bonus ok
    //3 = puzzle ok, bonus low 
    //4 = puzzle low, bonus low  ---> //removed, now its like 0
    //5 = not full version
    {
        if (
            Instance.IsBonusUnlocked
            &&
            Instance.IsGunUnlockedByPuzzles)
        {
            return 1;
        }
        else if (
            Instance.IsBonusUnlocked)
        {
            return 2;
        }
        else if (Instance.IsGunUnlockedByPuzzles)
        {
            return 3;
        }
        else
        {
            // Message 5 appears only when no unlock flag is set, the version is not Full, and the
            // portal is not the one excluded here.
            if (PortalManager.MyVersionType != VersionTypes.Full && PortalManager.MyPortal != PortalNames.FGL) // not full.
                return 5;
            else//not indicated. or just portal non fgl. so no message.
                return 0;
        }
    }
    	
}
