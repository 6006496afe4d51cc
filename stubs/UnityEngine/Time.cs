// Unity stand-in: game time, advanced by Player's frames.
namespace UnityEngine;

public static class Time
{
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
}
