using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// starts the game afresh on the Unity stand-in, with the example's scenes
public static class Game
{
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
}
