// Unity stand-in: a text file loaded from Resources.
namespace UnityEngine;

public class TextAsset : Object
{
	/// <summary>
	/// Writable here; Unity's TextAsset.text is read-only.
	/// </summary>
	public string text;
}
