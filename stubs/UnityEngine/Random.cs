// Unity stand-in: random numbers.
namespace UnityEngine;

public static class Random
{
	static System.Random _random = new System.Random();

	// max exclusive
	public static int Range(int min, int max)
	{
		return _random.Next(min, max);
	}

	public static float Range(float min, float max)
	{
		// This stub can never return max, while Unity's float Range includes max.
		return min + (float)_random.NextDouble() * (max - min);
	}
}
