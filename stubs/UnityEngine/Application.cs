// Unity stand-in: scene loading by name and quitting.
namespace UnityEngine;

public static class Application
{
	// the last scene loaded alone
	public static string loadedLevelName { get; internal set; }

	public static AsyncOperation LoadLevelAsync(string name)
	{
		return Player.LoadLater(name, false);
	}

	public static void LoadLevelAdditive(string name)
	{
		Player.LoadScene(name, true);
	}

	public static AsyncOperation LoadLevelAdditiveAsync(string name)
	{
		return Player.LoadLater(name, true);
	}

	public static void Quit()
	{
		Debug.Log("Application.Quit");
		Player.HasQuit = true;
	}
}
