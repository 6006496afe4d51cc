using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// starts the game afresh on the Unity stand-in, with the example's scenes
public static class Game
{
	/// <summary>
	/// Scenes are registered once per test process, but every start still resets the player first.
	/// </summary>
	private static bool _registered;

	public static void Start(string scene = "Logo", float seconds = 0.1f)
	{
		Player.Reset();
		if (!_registered)
		{
			Scenes.Register();
			_registered = true;
		}
		Player.Load(scene);
		Player.Run(seconds);
	}

	// from the logo to the main menu, then the level's icon is tapped
	public static void StartLevel(int levelId)
	{
		// By 7 s the main menu takes input. A level loads and fades in within 1.8 s of the tap, so
		// 3 s leaves room.
		Start("Logo", 7f);
		Host.Run("tap Level" + levelId + ".OnTap");
		Player.Run(3f);
	}

	// an object of the scene by its name, active or not
	public static GameObject Obj(string name)
	{
		// Null when no object has that name.
		return Player.ObjectsList.Find(g => g.name == name);
	}

	// what the game logs meanwhile
	public static string Output(Action action)
	{
		// The console is put back in finally, so a failing assertion inside the action does not
		// leave later output captured.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
