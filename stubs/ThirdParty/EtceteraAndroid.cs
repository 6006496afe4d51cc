// Stand-in for prime31's EtceteraAndroid: the phone's native dialog is logged with its buttons.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}
}
