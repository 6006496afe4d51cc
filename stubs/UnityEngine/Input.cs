// Unity stand-in: the key that Player presses for one frame.
namespace UnityEngine;

public static class Input
{
	public static bool GetKeyDown(KeyCode key)
	{
		return Player.Key == key;
	}
}
