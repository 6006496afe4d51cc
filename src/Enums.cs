/// <summary>
/// Shared enumerations for tags, game states, fade groups, trophies, level types, backdrops,
/// purchases and achievements.
/// </summary>
public enum Tags
{
	/// <summary>
	/// Scenes turns MainCharacter into the tag text with ToString, so renaming a member changes
	/// that tag.
	/// </summary>
	Platform, Obstacle, Enemy, Reseter, CloseArea, ViewArea, FarArea, reserve2, Elevator, MainCharacter, Bomb, Fish, Block
}

public enum GameState
{
	Start, Playing, Reset, loading
}

public enum KeyStates
{
	none, playing
}

public enum FadeGroups
{
	/// <summary>
	/// Scenes pairs these groups with target places, and FadeBase starts only the entries whose
	/// group is requested.
	/// </summary>
	logoSplashOut, logoSplashIn, logoIn, logoOut, mainMenuIn, changeSceneIn, changeSceneOut,
	chapter1In, chapter2In, chapter3In, rateMenuIn, purchaseMenuIn, gunMenuIn, itemUnlockedIn, controlEditorIn
}

public enum TrophyStates
{
	TimeTrophy, CoinsTrophy, HeartTrophy, DiamondTrophy, PuzzleTrophy
}

public enum LevelType
{
	/// <summary>
	/// Scenes marks ids with remainder 9 per 12 as Boss and remainder 11 as Bonus.
	/// </summary>
	Normal, Boss, Bonus
}

public enum BackScnenNames
{
	/// <summary>
	/// Order matters: buildLevel casts levelId / 12 to this enum, so chapter 0 is Jungle, 1 Ice and
	/// 2 Cave.
	/// </summary>
	Jungle, Ice, Cave
}

public enum PortalNames
{
	CafeBazzar, ixviRen, JALNEMEX, MyPlayCity, FGL
}

public enum VersionTypes
{
	Full, Lite, Free
}

public enum messageType
{
	none, quit
}

public enum AchievementsList
{
	ava_endinxsec1, ava_endinxsec2, ava_endinxsec3, ava_endinxsec4, ava_endinxsec5, ava_endinxsec6, ava_endinxsec7,
	ava_endinxsec8, ava_endinxsec9, ava_endinxsec11, ava_endinxsec13, ava_endinxsec14, ava_endinxsec15, ava_endinxsec16,
	ava_endinxsec17, ava_endinxsec18, ava_endinxsec19, ava_endinxsec20, ava_endinxsec21, ava_endinxsec23, ava_endinxsec25,
	ava_endinxsec26, ava_endinxsec27, ava_endinxsec28, ava_endinxsec29, ava_endinxsec30, ava_endinxsec31, ava_endinxsec32,
	ava_endinxsec33, ava_endinxsec35, ava_finishbonus1, ava_finishbonus2, ava_finishbonus3, ava_killboss1, ava_killboss2,
	ava_killboss3, ava_nonstopfinish, ava_allbadges, ava_playxsec, ava_finishfirstlevel, ava_mutemusicfinishlevel,
	ava_normalallbadges, ava_level13nokill, ava_level30nokill, ava_level8noheart, ava_level14noheart, ava_level1nocoin,
	ava_level19nocoin, ava_resetxtimes, ava_unlockalllevels, ava_taplockedlevelxtimes, ava_unlockgun, ava_skipstory, ava_movie1
}

public enum PurchaseItems
{
	Gun, RemoveAd, AllLevels, FullVersion
}

public enum FullVersionClickedPlace
{
}
