using UnityEngine;
using System.Collections;

/// <summary>
/// Base for story scenes. Subclasses give the panel sequence in iShowStory and the exit in OnEnd.
/// </summary>
public abstract class StorySceneBase : MonoBehaviour 
{
	public virtual void Start () 
	{
		// Makes the main menu's iStart take the message-state branch on return.
		MainManager.Instance.IsComeFromGameScene = true;
		SoundManager.Instance.PlayMusic(MusicId);
		
		InputManager.Instance.InputCamera = Camera.mainCamera;
		
		// Rescales the ortho size so the visible width becomes 1136 world units. At size 5 and
		// 16:9, the width is 17.78, so the size becomes about 319.5.
		Camera.main.orthographicSize *= 1136f / (Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 0)) - Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0))).x;
		
		// A negative id means no back scene is loaded yet, so Ice is used.
		if(MainManager.Instance.LoadedBackSceneId < 0)
		{
			MainManager.Instance.LoadBackScene(BackScnenNames.Ice);
		}
		
		_pannelsTrArr = new Transform[PannelsArr.Length];
		for (int i = 0; i < PannelsArr.Length; i++) 
		{
			// Every panel is put through StopFade(false) before the sequence, and its laid-out
			// position is cached. StartMove uses that position as its end point.
			PannelsArr[i].StopFade(false);
			_pannelsTrArr[i] = PannelsArr[i].transform;
		}
		
		
		
		StartCoroutine(iShowStory());
	}
	
	public abstract IEnumerator iShowStory();

	public void SkipStory()
	{
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_skipstory, 100);
		OnEnd();
		_skipped = true;
	}
	
	protected abstract void OnEnd();
	
	public int MusicId;
	
	public Effect[] PannelsArr;
	
	
	
	protected float _fadeDuration = 0.5f;
	protected float _shortDelay = 0.5f;
	protected float _longDelay = 2f;
	
	/// <summary>
	/// -1 means no panel has been shown yet.
	/// </summary>
	protected int _curPannel = -1;
	
	/// <summary>
	/// Panels slide in from 32 units away in the given direction.
	/// </summary>
	protected Vector3 _leftOffset = new Vector3(-32f, 0f, 0f);
	protected Vector3 _rightOffset = new Vector3(32f, 0f, 0f);
	protected Vector3 _upOffset = new Vector3(0f, 32f, 0f);
	protected Vector3 _downOffset = new Vector3(0f, -32f, 0f);
	
	protected Transform[] _pannelsTrArr;
	
	protected bool _skipped;
}

public class StorySceneBegining : StorySceneBase 
{

	public override IEnumerator iShowStory()
	{
        // Unlocked before any wait, so skipping the story still unlocks level 1.
        MainManager.Instance.UnlockLevel(1);

		// Full run: 2 + 5×2 + (4×0.5 + 2) + 7×2 + (6×0.5 + 2) = 35 s before the achievement and
		// OnEnd.
		yield return new WaitForSeconds(_longDelay);
		
		//first part
		_curPannel = 0;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _leftOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);

		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 1;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _upOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 2;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _rightOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 3;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 4;
		// Panel 4 is not faded in. StopFade(true) and a shake of 16 over _fadeDuration are applied
		// instead.
		PannelsArr[_curPannel].StopFade(true);
		PannelsArr[_curPannel].StartShake(16f, _fadeDuration);

		
		yield return new WaitForSeconds(_longDelay);
		
		//clear scene
		_curPannel = 0;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		// Fading out also shrinks the panel from scale 1 to 0.9.
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 1;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 2;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 3;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 4;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		//second part
		_curPannel = 5;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _leftOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 6;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _upOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 7;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _rightOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 8;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _leftOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 9;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _downOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);

		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 10;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		_curPannel = 11;
		PannelsArr[_curPannel].StartFade(true, _fadeDuration);
		PannelsArr[_curPannel].StartMove(_pannelsTrArr[_curPannel].position + _rightOffset, _pannelsTrArr[_curPannel].position, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		//clear scene
		_curPannel = 5;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 6;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 7;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 8;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);	
		
		_curPannel = 9;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 10;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_shortDelay);
		
		_curPannel = 11;
		PannelsArr[_curPannel].StartFade(false, _fadeDuration);
		PannelsArr[_curPannel].StartSizeChange(1f, 0.9f, _fadeDuration);
		
		yield return new WaitForSeconds(_longDelay);
		
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_movie1, 100);

		OnEnd();
	}
	
    protected override void OnEnd()
	{
		// After a skip, this returns so the menu is not loaded a second time when the coroutine
		// reaches its end.
		if(_skipped)
		{
			return;
		}

		// Only raised to 0 from below. A higher value is kept.
		if(MainManager.Instance.LastSeenStoryLevel < 0)
		{
			MainManager.Instance.LastSeenStoryLevel = 0;
		}
		
		MainManager.Instance.LoadScene("MainMenu");
	}
}
