using Xunit;

public class PortalTests
{
	[Fact]
	public void ThePortalGivesItsAddressesCopyrightAndDefaultLanguage()
	{
		Game.Start();
		PortalManager portal = PortalManager.Instance;
		// These are the default portal's values, and its language is 14.
		Assert.Equal("market://details?id=com.fennerix.avap", portal.GetRateAddress());
		Assert.Equal("market://search?q=pub:\"Galvelio Games\"", portal.GetMoreGamesURLString());
		Assert.Equal("(c) 2013 Galvelio Games", portal.GetCopyrightString());
		Assert.Equal("http://www.facebook.com/examplegamepage", portal.GetFacebookURLString());
		Assert.Equal(14, LocalizeManager.Instance.LanguageId);
		// MyPlayCity switches the language to 0. The static portal is restored in finally for
		// later tests.
		PortalManager.MyPortal = PortalNames.MyPlayCity;
		try
		{
			Assert.Equal("http://www.facebook.com/MyPlayCity", portal.GetFacebookURLString());
			Assert.Equal(0, LocalizeManager.Instance.LanguageId);
		}
		finally
		{
			PortalManager.MyPortal = PortalNames.CafeBazzar;
		}
	}
}
