/*
 * Plays the story scenes and checks the panels' fade timing, the unlock of level 1, the return to
 * the menu and the story achievements. The alpha helper reads a panel's opacity from its shared
 * material colour.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
	private static float alpha(int panel)
	{
		return Game.Obj("Panel" + panel).GetComponent<Renderer>().sharedMaterial.color.a;
	}

	[Fact]
	public void TheStoryShowsItsPanelsInOrderUnlocksLevelOneAndEndsInTheMainMenu()
	{
		Game.Start("Logo", 5f);
		// Resetting makes the story unseen and locks level 1 again, so entering the story has
		// something to unlock.
		MainManager.Instance.resetLevelsData();
		Host.Run("tap Level0.OnTap");
		Player.Run(1.1f);
		Assert.Equal("0", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("1u"));
		Assert.Equal(0f, alpha(0));
		// About 6 seconds in, panels 0 and 1 are fully shown while panel 2 is still hidden.
		Player.Run(4.9f);
		Assert.Equal(1f, alpha(0));
		Assert.Equal(1f, alpha(1));
		Assert.Equal(0f, alpha(2));
		Player.Run(5f);
		Assert.Equal(1f, alpha(4));
		// About 16 seconds in, the panels have all faded out again.
		Player.Run(5f);
		Assert.Equal(0f, alpha(0));
		Assert.Equal(0f, alpha(4));
		Assert.Equal(0f, alpha(5));
		// The story scene is still loaded at about 35 seconds and is replaced by the menu within
		// the next 2.
		Player.Run(19f);
		Assert.Equal("0", Application.loadedLevelName);
		Player.Run(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(0, MainManager.Instance.LastSeenStoryLevel);
		Assert.Equal(100f, PlayerPrefs.GetFloat("ava_movie1"));
	}

	[Fact]
	public void AChaptersStoryIconOpensTheStoryAndSkippingItEndsItAtOnce()
	{
		Game.Start("Logo", 5f);
		Host.Run("tap Level10.OnTap");
		Player.Run(3f);
		Assert.Equal("10", Application.loadedLevelName);
		((StorySceneBegining)Object.FindObjectOfType(typeof(StorySceneBegining))).SkipStory();
		Player.Run(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(InputManager.Instance.enabled && InputManager.Instance.EnableInput);
		Assert.Equal(100f, PlayerPrefs.GetFloat("ava_skipstory"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("ava_movie1"));
		Assert.Equal(0, MainManager.Instance.LastSeenStoryLevel);
	}
}
