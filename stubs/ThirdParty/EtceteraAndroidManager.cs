// Stand-in for prime31's EtceteraAndroidManager: the phone sends alertButtonClicked when a dialog's button is pressed.
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action<string> alertButtonClickedEvent;

	public void alertButtonClicked(string positiveButton)
	{
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(positiveButton);
		}
	}
}
