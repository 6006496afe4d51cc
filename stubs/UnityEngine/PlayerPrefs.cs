// Unity stand-in: saved preferences, kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine;

public static class PlayerPrefs
{
	internal static SortedDictionary<string, object> PrefsDict = new SortedDictionary<string, object>();

	public static int GetInt(string key, int defaultValue = 0)
	{
		return PrefsDict.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		return PrefsDict.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		PrefsDict[key] = value;
	}

	public static void SetFloat(string key, float value)
	{
		PrefsDict[key] = value;
	}

	public static void DeleteAll()
	{
		PrefsDict.Clear();
	}
}
