// Unity stand-in: a coroutine waits this many seconds of game time.
namespace UnityEngine;

public class WaitForSeconds
{
	internal float Seconds;

	public WaitForSeconds(float seconds)
	{
		Seconds = seconds;
	}
}
