/*
 * Returns text for a key in the language whose id is saved in PlayerPrefs. Each language file is
 * parsed from Resources once and cached by id, so setting LanguageId changes the next lookup. A
 * missing key logs a warning and returns the key itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizeManager : MonoBehaviour
{
	private Dictionary<int, Dictionary<string, string>> _textsDic = new Dictionary<int, Dictionary<string, string>>();

	private static LocalizeManager _reference = null;
	public static LocalizeManager Instance
	{
		get{ return _reference; }
	}

	public int LanguageId
	{
		get{ return PlayerPrefs.GetInt("LanguageId", PortalManager.GetDefaultsLanguageId()); }
		set{ PlayerPrefs.SetInt("LanguageId", value); }
	}

	void Awake()
	{
		_reference = this;
	}

	public string GetText(string key)
	{
		Dictionary<string, string> texts;
		if (!_textsDic.TryGetValue(LanguageId, out texts))
		{
			texts = _textsDic[LanguageId] = new Dictionary<string, string>();
			TextAsset file = Resources.Load("Language" + LanguageId) as TextAsset;
			foreach (string line in file.text.Split('\n'))
			{
				// Splits at the first '=', so "a=b=c" maps a to b=c. Lines without '=' or with an
				// empty key are skipped.
				int index = line.IndexOf('=');
				if (index > 0)
				{
					texts[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r');
				}
			}
		}
		string text;
		if (!texts.TryGetValue(key, out text))
		{
			Debug.LogWarning("Missing text: " + key);
			return key;
		}
		return text;
	}
}
