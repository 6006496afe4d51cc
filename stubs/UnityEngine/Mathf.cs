// Unity stand-in: float maths.
namespace UnityEngine;

public static class Mathf
{
	public static int RoundToInt(float f)
	{
		return (int)System.Math.Round(f);
	}

	public static float Clamp(float value, float min, float max)
	{
		return value < min ? min : value > max ? max : value;
	}

	public static float Clamp01(float value)
	{
		return Clamp(value, 0f, 1f);
	}

	public static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * Clamp01(t);
	}

	public static float Max(float a, float b)
	{
		return a > b ? a : b;
	}

	public static float Min(float a, float b)
	{
		return a < b ? a : b;
	}
}
