// Unity stand-in: the keys (the phone's back button is Escape).
namespace UnityEngine;

public enum KeyCode
{
	None, Escape
}
