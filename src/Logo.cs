/*
 * Plays the startup splash as a coroutine started from Start. For the ixviRen portal it first
 * fades the publisher splash out and back in. It then hides the publisher logo, fades the logo in,
 * loads the MainMenu scene additively and fades to the main menu once the logo has shown long
 * enough.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Logo : MonoBehaviour 
{	
	void Start () 
	{
		StartCoroutine(loadMainMenu());
	}
	
	IEnumerator loadMainMenu()
	{
		if(PortalManager.MyPortal == PortalNames.ixviRen)
		{
			yield return StartCoroutine(FadeManager.Instance.IFade(FadeGroups.logoSplashOut));
			yield return new WaitForSeconds(MinimumLogoDuration);
			yield return StartCoroutine(FadeManager.Instance.IFade(FadeGroups.logoSplashIn));
		
			yield return new WaitForSeconds(1);
		}
		
		PublisherLogo.SetActiveRecursively(false);
		
		yield return StartCoroutine(FadeManager.Instance.IFade(FadeGroups.logoIn));

		_logoEndTime = Time.time + MinimumLogoDuration;
		
		//we must load the necessary level before main menu update
		yield return Application.LoadLevelAdditiveAsync("MainMenu");

		// The load time counts toward the minimum: with MinimumLogoDuration 3 and a 1 second load
		// only 2 more seconds pass, while a load over 3 seconds adds no wait.
		if(_logoEndTime - Time.time > 0)
		{
			yield return new WaitForSeconds(_logoEndTime - Time.time);
		}


		yield return StartCoroutine(FadeManager.Instance.IFade(FadeGroups.logoOut));
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(FadeManager.Instance.IFade(FadeGroups.logoSplashOut, FadeGroups.mainMenuIn));
	}
	
	public float MinimumLogoDuration;
	public GameObject PublisherLogo;
	
	private float _logoEndTime;
}
