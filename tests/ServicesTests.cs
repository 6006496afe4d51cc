/*
 * Achievement progress is kept in PlayerPrefs under the achievement's name and echoed to the log
 * as "Social: name value%". By default the billing stub has nothing bought, so purchases and
 * restores fail, and each failure gives input back. Once an item is added to
 * BillingAndroid.BoughtSet, buying it unlocks the gun, sets the unlock-gun achievement to 100, and
 * the unlock survives loading a level.
 */
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void ResettingALevelAddsUpAchievementProgressAndReportsIt()
	{
		Game.StartLevel(1);
		string log = Game.Output(() =>
		{
			// Each reset adds 0.4 to ava_resetxtimes, so three resets report 0.4, 0.8 and 1.2.
			for (int i = 0; i < 3; ++i)
			{
				GameSceneManager.Instance.PlayerStart = true;
				GameSceneManager.Instance.ResetGame();
				Player.Run(0.5f);
			}
		});
		Assert.Equal(1.2f, PlayerPrefs.GetFloat("ava_resetxtimes"), 4);
		Assert.Contains("Social: ava_resetxtimes 0.8%", log);
		Assert.Contains("Social: ava_resetxtimes 1.2%", log);
	}

	[Fact]
	public void ProgressStopsAtAHundredAndAbsoluteProgressIsSet()
	{
		Game.Start();
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_playxsec, 70f);
		// Incremental reports add up and are capped at 100, so 70 + 70 gives 100 rather than 140.
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_playxsec, 70f);
		Assert.Equal(100f, PlayerPrefs.GetFloat("ava_playxsec"));
		// With the third argument true, the value is set rather than added, so 30 followed by 20
		// leaves 20.
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_allbadges, 30f, true);
		SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_allbadges, 20f, true);
		Assert.Equal(20f, PlayerPrefs.GetFloat("ava_allbadges"));
	}

	[Fact]
	public void TheUnpaidStoreFailsPurchasesAndRestoresAndGivesInputBack()
	{
		Game.Start("Logo", 7f);
		string log = Game.Output(() =>
		{
			Host.Run("tap PurchaseManager.PurchaseItem Gun");
			// Input is disabled as soon as the purchase starts and stays off until the store
			// answers.
			Assert.False(InputManager.Instance.EnableInput);
			Player.Run(0.1f);
		});
		Assert.Contains("Alert: Failed! - Purchase failed.", log);
		Assert.True(InputManager.Instance.EnableInput);
		Assert.False(PurchaseManager.Instance.GunUnlocked);

		Host.Run("tap PurchaseManager.RestorePurchases");
		Assert.False(InputManager.Instance.EnableInput);
		Assert.Contains("restoreTransactionsFailed", Game.Output(() => Player.Run(0.1f)));
		Assert.True(InputManager.Instance.EnableInput);
	}

	[Fact]
	public void ABoughtGunIsUnlockedAndStaysUnlocked()
	{
		Game.Start("Logo", 7f);
		BillingAndroid.BoughtSet.Add("Gun");
		try
		{
			Host.Run("tap PurchaseManager.PurchaseItem Gun");
			Player.Run(0.1f);
		}
		finally
		{
			// The bought set is static, so it is emptied even when a step fails.
			BillingAndroid.BoughtSet.Clear();
		}
		Assert.True(PurchaseManager.Instance.GunUnlocked);
		Assert.True(InputManager.Instance.EnableInput);
		Assert.Equal(100f, PlayerPrefs.GetFloat("ava_unlockgun"));
		Host.Run("tap Level2.OnTap");
		Player.Run(3f);
		Assert.True(PurchaseManager.Instance.GunUnlocked);
	}
}
