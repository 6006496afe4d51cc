// Plain stand-in for the video-ad service: an ad is always available and showing one is only logged.
using UnityEngine;

public class AdManager
{
	private static AdManager _reference = new AdManager();
	public static AdManager Instance
	{
		get{ return _reference; }
	}

	public bool IsAdAvailable()
	{
		return true;
	}

	public void DisplayVideoAd()
	{
		Debug.Log("AdManager: a video ad was shown");
	}
}
