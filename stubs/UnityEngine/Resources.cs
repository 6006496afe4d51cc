// Unity stand-in: loads the text files shipped under src/Resources/ (copied beside the program).
using System.IO;

namespace UnityEngine;

public static class Resources
{
	public static Object Load(string path)
	{
		string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
		// Only .txt files load, always as TextAsset; Unity loads any asset type.
		return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
	}
}
