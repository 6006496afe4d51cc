// Unity stand-in for the phone's game services: a reported achievement is logged with its percentage, and accepted.
namespace UnityEngine;

public static class Social
{
	public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
	{
		Debug.Log("Social: " + achievementID + " " + progress.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "%");
		if (callback != null)
		{
			// Always reports success, whereas Unity passes the platform's result.
			callback(true);
		}
	}
}
