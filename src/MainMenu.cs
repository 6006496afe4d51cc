/*
 * Runs the main menu scene. Awake caches the control button transforms and a per-chapter table of
 * level icons. Start hides store buttons, picks a background from the focus level, sets the sound
 * icons and credits text, and starts iStart, which waits a frame and fades in one panel chosen by
 * MainManager's message state. Update pans the background camera, loops the credits and answers
 * Escape with a quit alert, whose reply comes back through an Android alert event. The control
 * editor methods move button positions and alpha between the scene and MainManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour 
{
	/// <summary>
	/// Runs before Start, so Instance and the cached arrays exist before updateItemScrollers and
	/// the control editor methods index them; _controlButtonsPosArr is only allocated here and
	/// filled later.
	/// </summary>
	void Awake()
	{
		_reference = this;
		_controlButtonsTrArr = new Transform[ControlButtonsArr.Length];
		_controlButtonsPosArr = new Vector3[ControlButtonsArr.Length];
		
		for (int i = 0; i < _controlButtonsTrArr.Length; i++) 
		{
			_controlButtonsTrArr[i] = ControlButtonsArr[i].transform;
		}
		
		// Alpha is set on sharedMaterial, so full opacity applies to every renderer that shares
		// that material.
		for (int i = 0; i < CreditsRendererArr.Length; i++) 
		{
			Color col = CreditsRendererArr[i].sharedMaterial.color;
			col.a = 1f;
			CreditsRendererArr[i].sharedMaterial.color = col;
		}
		
		// Jagged table indexed [chapter][item], one row per chapter scroller; updateItemScrollers
		// and RemoveAllLocksObj walk it with the same bounds as ChapterItemsArr.
		_lIconsArr = new LevelIcon[ChapterItemsArr.Length][];
		for (int i = 0; i < _lIconsArr.Length; i++) 
		{
			_lIconsArr[i] = new LevelIcon[ChapterItemsArr[i].ItemsArr.Length];
			for (int j = 0; j < _lIconsArr[i].Length; j++) 
			{
				_lIconsArr[i][j] = ChapterItemsArr[i].ItemsArr[j].GetComponent<LevelIcon>();
			}
		}
	}
	
	void Start () 
	{
		// Paired with the removal in OnDestroy, so the event stops calling into a destroyed menu.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		
		#region social
		
		SocialBack.SpriteScaleToFadeDataArr[0].EndSize.y = 205f;
		SocialBack.SpriteScaleToFadeDataArr[0].Duration = 0.5f;
		SocialBack.SpriteScaleToFadeDataArr[1].Delay = 0.4f;
		SocialBtnFade.RotateByFadeDataArr[0].Duration = SocialBtnFade.RotateByFadeDataArr[1].Duration = 0.65f;
		#endregion
		
		MainMenuAdVideoBtn.SetEnable(false);
		RestorePurchasesBtn.SetEnable(false);
		FullVersionSelectorBtn.SetEnable(false);
		AppStoreBtn.SetEnable(false);
		
		// The gun menu button is hidden once the gun is bought or the game is rated.
		if(PurchaseManager.Instance.GunUnlocked || MainManager.Instance.IsRated)
		{
			GunMenuBtn.SetEnable(false);
		}
		
		UnlockAllLevelsBtn.SetEnable(false);

		if(PortalManager.MyPortal == PortalNames.JALNEMEX)
		{
			AppStoreBtn.SetEnable(false);	
		}

		// Sets ChaptersItemScroller.CurrentItem, which iStart's case 0 later reads to choose the
		// chapter to fade in.
		updateItemScrollers();
		
		// The focus level picks the background in blocks of 12: level 15 is not below 12 but is
		// below 24, so Ice loads; level 36 or above loads no back scene here.
		if(MainManager.Instance.MainMenuFocusLevel < 12)
		{
			MainManager.Instance.LoadBackScene(BackScnenNames.Jungle);
		}
		else if(MainManager.Instance.MainMenuFocusLevel < 24)
		{
			MainManager.Instance.LoadBackScene(BackScnenNames.Ice);
		}
		else if(MainManager.Instance.MainMenuFocusLevel < 36)
		{
			MainManager.Instance.LoadBackScene(BackScnenNames.Cave);
		}
		
		SoundManager.Instance.PlayMusic(0);
		// A volume above zero hides the matching cross icon, so the crosses stay visible only when
		// that channel is muted.
		if(SoundManager.Instance.SFX_SENVolume > 0)
		{
			EffectsCross.SetActiveRecursively(false);
		}
		
		if(SoundManager.Instance.MusicVolume > 0)
		{
			MusicCross.SetActiveRecursively(false);
		}
		else
		{
			// Reached only when music volume is zero; PlaySEN gets the id of the back scene loaded
			// above.
			SoundManager.Instance.PlaySEN(MainManager.Instance.LoadedBackSceneId);
		}
		
		// Logo.cs loads this scene additively, so the loaded level name stays "Logo" on first
		// launch and this menu's own camera is switched off.
		if(Application.loadedLevelName == "Logo")
		{
			MainMenuCamera.SetActiveRecursively(false);
		}
		
		InputManager.Instance.InputCamera = Camera.mainCamera;
		
		// Saved so Update and ResetCredits can return the credits to this start point.
		_creditsResetPos = CreditsParent.position;
		
		TextMesh txt = CreditsRendererArr[0].GetComponent<TextMesh>();
		txt.text += PortalManager.Instance.GetCopyrightString();
		
		CreditsRendererArr[1].GetComponent<TextMesh>().text = txt.text;
		
		StartCoroutine(iStart());
	}
	
	/// <summary>
	/// The first yield resumes on the next frame, before LevelGUI and the language sprite are
	/// touched.
	/// </summary>
	IEnumerator iStart()
	{
		yield return null;
		
		
		LevelGUI.Instance.SetActive(false);
		
		//make sure language selector spr sync with localize manager's language id
		LangugeSelectorSpr.PlayAnim(0);
		LangugeSelectorSpr.SetCurFrame(LocalizeManager.Instance.LanguageId);
		LangugeSelectorSpr.PauseAnim();
		
		// On first launch Logo.cs fades mainMenuIn itself, so this coroutine fades nothing then.
		if((Application.loadedLevelName != "Logo"))
		{

			if(MainManager.Instance.IsComeFromGameScene)
			{
				// Cases 1 to 3 fill the unlock text and its shadow copy, fade in the unlock panel
				// and clear the matching unlock flags. Cases 0, 4 and 5 clear IsComeFromGameScene,
				// while 1, 2, 3 and 6 leave it set. A state outside 0 to 6 fades nothing in.
				switch (MainManager.Instance.GetMainMenuMessageState()) 
				{
					case 1:
						UnlockTextL1.text = ShadowUnlockTextL1.text = LocalizeManager.Instance.GetText("bonusgununlockl1");
						UnlockTextL2.text = ShadowUnlockTextL2.text = LocalizeManager.Instance.GetText("bonusgununlockl2");
						
						StartCoroutine(iItemUnlockedIn());
						
						MainManager.Instance.IsBonusUnlocked = MainManager.Instance.IsGunUnlockedByPuzzles = false;
						
						break;
						
					case 2:
						
						UnlockTextL1.text = ShadowUnlockTextL1.text = LocalizeManager.Instance.GetText("bonusunlock");
						UnlockTextL2.text = ShadowUnlockTextL2.text = string.Empty;
						StartCoroutine(iItemUnlockedIn());
						MainManager.Instance.IsBonusUnlocked = false;
						break;
						
					case 3:
						UnlockTextL1.text = ShadowUnlockTextL1.text = LocalizeManager.Instance.GetText("gununlock");
						UnlockTextL2.text = ShadowUnlockTextL2.text = string.Empty;
						StartCoroutine(iItemUnlockedIn());
						MainManager.Instance.IsGunUnlockedByPuzzles = false;
						break;
						
					case 4:
						StartCoroutine(iRateMenuIn());
						MainManager.Instance.IsComeFromGameScene = false;
						break;
						
					case 5:
						StartCoroutine(iPurchaseMenuIn());
						MainManager.Instance.IsComeFromGameScene = false;
						break;
						
					case 6:
						StartCoroutine(iGunMenuIn());
						break;
						
					case 0:
						StartCoroutine(iChapterIn(ChaptersItemScroller.CurrentItem));
						MainManager.Instance.IsComeFromGameScene = false;
						break;
				}
				
			}
			else
			{
				StartCoroutine(iMainMenuIn());
			}
		}
	}
	
	void OnDestroy()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	void Update () 
	{
		// The camera moves back and forth on x between 0 and BackgroundEnd and turns only after
		// passing a bound, so it can overshoot by one frame's step; at speed 2 and 0.1 s per frame
		// that step is 0.2.
		if(_isPerspectiveCameraGoingRight)
		{
			PerspectiveCamera.Translate(PerspectiveCameraSpeed * Time.deltaTime, 0, 0);
			
			if(PerspectiveCamera.position.x > BackgroundEnd)
			{
				_isPerspectiveCameraGoingRight = false;
			}
		}
		else
		{
			PerspectiveCamera.Translate(-PerspectiveCameraSpeed * Time.deltaTime, 0, 0);
			
			if(PerspectiveCamera.position.x < 0)
			{
				_isPerspectiveCameraGoingRight = true;
			}
		}
		
		// Credits rise each frame and jump back to the saved start once above CreditsEndY, looping
		// until ResetCredits stops them.
		if(CreditsScrolling)
		{
			CreditsParent.Translate(0, CreditsScrollSpeed * Time.deltaTime, 0);
			
			if(CreditsParent.position.y > CreditsEndY)
			{
				CreditsParent.position = _creditsResetPos;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			AskToQuit();
		}
	}
	
	/// <summary>
	/// Records quit as the pending message, so the alert callback knows which answer to expect; the
	/// positive label is compared again there.
	/// </summary>
	public void AskToQuit()
	{
		EtceteraAndroid.showAlert(	"Quit Game", 
									"Are you sure?",
									_quitPositiveString, "No");
		
		_curMessage = messageType.quit;
	}
	
	/// <summary>
	/// The clicked button comes in as its label. Only a pending quit whose label matches
	/// _quitPositiveString ends the app. The pending message is cleared after any click.
	/// </summary>
	void alertButtonClickedEvent(string positiveButton)
	{
		switch (_curMessage) 
		{
			case messageType.quit:
				if(positiveButton == _quitPositiveString)
				{
					Application.Quit();
				}
				break;
			default:
				break;
		}
		
		_curMessage = messageType.none;
	}
	
	/// <summary>
	/// The panel-in coroutines share one pattern: wait SplashScreenOutWaitDuration if it is
	/// positive, then start a fade group without waiting for it to finish.
	/// </summary>
	IEnumerator iMainMenuIn()
	{
		if(SplashScreenOutWaitDuration > 0)
		{
			yield return new WaitForSeconds(SplashScreenOutWaitDuration);
		}
		
		FadeManager.Instance.Fade(FadeGroups.mainMenuIn);
	}
	
	IEnumerator iChapterIn(int chapterId)
	{
		if(SplashScreenOutWaitDuration > 0)
		{
			yield return new WaitForSeconds(SplashScreenOutWaitDuration);
		}
		
		// Chapter ids 0, 1 and 2 map to chapter1In, chapter2In and chapter3In; any other id fades
		// nothing.
		switch (chapterId) 
		{
			case 0:
				FadeManager.Instance.Fade(FadeGroups.chapter1In);
				break;
			case 1:
				FadeManager.Instance.Fade(FadeGroups.chapter2In);
				break;
			case 2:
				FadeManager.Instance.Fade(FadeGroups.chapter3In);
				break;
		}
	}
	
	IEnumerator iRateMenuIn()
	{
		if(SplashScreenOutWaitDuration > 0)
		{
			yield return new WaitForSeconds(SplashScreenOutWaitDuration);
		}
		
		FadeManager.Instance.Fade(FadeGroups.rateMenuIn);
	}
	
	IEnumerator iPurchaseMenuIn()
	{
		if(SplashScreenOutWaitDuration > 0)
		{
			yield return new WaitForSeconds(SplashScreenOutWaitDuration);
		}
		
		FadeManager.Instance.Fade(FadeGroups.purchaseMenuIn);
	}
	
	IEnumerator iGunMenuIn()
	{
		if(SplashScreenOutWaitDuration > 0)
		{
			yield return new WaitForSeconds(SplashScreenOutWaitDuration);
		}
		
		FadeManager.Instance.Fade(FadeGroups.gunMenuIn);
	}
	
	IEnumerator iItemUnlockedIn()
	{
		if(SplashScreenOutWaitDuration > 0)
		{
			yield return new WaitForSeconds(SplashScreenOutWaitDuration);
		}
		
		FadeManager.Instance.Fade(FadeGroups.itemUnlockedIn);
		
	}
	
	/// <summary>
	/// Only buttons whose first move step is in the controlEditorIn group get a new end position.
	/// It comes from MainManager.ButtonPositionsArr at the same index, which must have at least as
	/// many entries as ControlButtonsArr.
	/// </summary>
	public void UpdateControlInPos()
	{	
		for (int i = 0; i < ControlButtonsArr.Length; i++) 
		{	
			if(ControlButtonsArr[i].MoveToDataArr[0].MyFadeGroup == FadeGroups.controlEditorIn)
			{
				ControlButtonsArr[i].MoveToDataArr[0].EndPosition = MainManager.Instance.ButtonPositionsArr[i];
			}
		}
	}
	
	/// <summary>
	/// One colour, white with the given alpha, goes to every control sprite; 0.5 gives
	/// half-transparent white.
	/// </summary>
	public void UpdateControlsAlpha(float alpha)
	{
		Color col = CoreManager.ColorWhite;
		col.a = alpha;
		
		for (int i = 0; i < ControlButtonsSprArr.Length; i++) 
		{
			ControlButtonsSprArr[i].SetColor(col);
		}
	}
	
	public void UpdateControlsVisibilitySlider(float alpha)
	{
		ControlsVisibilitySlider.SliderValue = alpha;
	}
	
	/// <summary>
	/// Collects the buttons' current world positions into the cached array and stores that array
	/// and the slider value in MainManager.
	/// </summary>
	public void SendControlValuesToMainManager()
	{
		for (int i = 0; i < ControlButtonsArr.Length; i++) 
		{
			_controlButtonsPosArr[i] = _controlButtonsTrArr[i].position;
		}
		
		MainManager.Instance.ButtonPositionsArr = _controlButtonsPosArr;
		MainManager.Instance.ControlsAlpha = ControlsVisibilitySlider.SliderValue;
	}
	
	/// <summary>
	/// Resets the slider, sprite alpha and button positions to MainManager's defaults but does not
	/// save them there. Each button keeps its current z, so only x and y change.
	/// </summary>
	public void PutControlsDefaultsValuse()
	{
		ControlsVisibilitySlider.SliderValue = MainManager.Instance.ControlDefaultAlpha;
		UpdateControlsAlpha(MainManager.Instance.ControlDefaultAlpha);
		
		for (int i = 0; i < _controlButtonsTrArr.Length; i++) 
		{
			_controlButtonsPosArr[i] = MainManager.Instance.ButtonsPositionDefaultsArr[i];
			_controlButtonsPosArr[i].z = _controlButtonsTrArr[i].position.z;
			_controlButtonsTrArr[i].position = _controlButtonsPosArr[i];
		}
	}
	
	/// <summary>
	/// Finds the first icon whose LevelId equals the focus level and selects its chapter and item.
	/// Setting j to the length before the break ends both loops. If nothing matches, both scrollers
	/// keep their current items.
	/// </summary>
	void updateItemScrollers()
	{
		for (int j = 0; j < ChapterItemsArr.Length; j++) 
		{
			for (int i = 0; i < ChapterItemsArr[j].ItemsArr.Length; i++) 
			{
				if(_lIconsArr[j][i].LevelId == MainManager.Instance.MainMenuFocusLevel)
				{
					ChaptersItemScroller.CurrentItem = j;
					ChapterItemsArr[j].CurrentItem = i;
					j = ChapterItemsArr.Length;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Turns off the lock on every cached level icon and shows the chapter two and three titles.
	/// </summary>
	public void RemoveAllLocksObj()
	{
		for (int j = 0; j < ChapterItemsArr.Length; j++) 
		{
			for (int i = 0; i < ChapterItemsArr[j].ItemsArr.Length; i++) 
			{
				_lIconsArr[j][i].MyRef.LockIcon.SetActiveRecursively(false);
			}
		}
		
		ChapterTwoTitle.SetActiveRecursively(true);
		ChapterThreeTitle.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Stops scrolling, returns the credits to the position saved in Start and restores full alpha
	/// on their shared materials.
	/// </summary>
	public void ResetCredits()
	{
		CreditsScrolling = false;
		CreditsParent.position = _creditsResetPos;
		
		for (int i = 0; i < CreditsRendererArr.Length; i++) 
		{
			Color col = CreditsRendererArr[i].sharedMaterial.color;
			col.a = 1f;
			CreditsRendererArr[i].sharedMaterial.color = col;
		}
	}
	
	public GameObject MainMenuCamera;
	
	public GameObject EffectsCross;
	public GameObject MusicCross;
	
	public GameObject ChapterTwoLock;
	public GameObject ChapterThreeLock;
	
	public GameObject ChapterTwoTitle;
	public GameObject ChapterThreeTitle;
	
	public GameObject ControlsEditorBtn;
	
	public Transform PerspectiveCamera;
	
	public float SplashScreenOutWaitDuration;
	public float PerspectiveCameraSpeed;
	public float BackgroundEnd;
	
	public float CreditsScrollSpeed;
	public float CreditsEndY;
	[HideInInspector]
	public bool CreditsScrolling;
	
	public FadeBase AppStoreBtn;
	public FadeBase RestorePurchasesBtn;
	public FadeBase FullVersionSelectorBtn;
	public FadeBase GunMenuBtn;
	public FadeBase UnlockAllLevelsBtn;
	public FadeBase BuyGunBtn;
	public FadeBase ExitBtn;             
	public FadeBase MainMenuAdVideoBtn;
	
	public SpriteScaleToFade OptionsBack;
	public SpriteScaleToFade SocialBack;
	public RotateByFade SocialBtnFade;
	
	public UI_Slider ControlsVisibilitySlider;
	
	public TextMesh UnlockTextL1;
	public TextMesh ShadowUnlockTextL1;
	public TextMesh UnlockTextL2;
	public TextMesh ShadowUnlockTextL2;
	
	public TextMesh LevelUnlockText;
	public TextMesh ShadowLevelUnlockText;
	
	
	public Transform CreditsParent;
	
	public ItemScroller ChaptersItemScroller;
	public PackedSprite LangugeSelectorSpr;
	public Renderer[] CreditsRendererArr;
	public ItemScroller[] ChapterItemsArr;
	public MoveToFade[] ControlButtonsArr;
	public PackedSprite[] ControlButtonsSprArr;
	
	public Effect[] ChaptersEffectArr;
	
	private int _videoAdLevelId;
	private PackedSprite _gunAdDragonSpr;
	
	/// <summary>
	/// Starts true, so the background camera first moves right.
	/// </summary>
	private bool _isPerspectiveCameraGoingRight = true;
	
	private Vector3 _creditsResetPos;
	
	private messageType _curMessage;
	
	private Transform[] _controlButtonsTrArr;
	private Vector3[] _controlButtonsPosArr;
	
	private LevelIcon[][] _lIconsArr;
	
	private string _quitPositiveString = "Yes";
	private string _gpsPositiveString = "Yes";
	
	/// <summary>
	/// Set in Awake. Instance is null before any MainMenu awakes and afterwards refers to the most
	/// recent one.
	/// </summary>
	private static MainMenu _reference = null;
	public static MainMenu Instance
	{
		get{ return _reference; }
	}
}
