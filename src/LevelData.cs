/*
 * Per-level settings filled in by the scene builder: time limits, start facing and position,
 * restriction points, backdrop, music and the story scene that follows a boss.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
	public int LevelAchievementTime;
	public int LevelTrophyTime;
	public int LevelMaxTime;
	public bool IsCharacterFaceRight;
	public Transform StartPositionTr;
	public Transform RestrictLeft;
	public Transform RestrictRight;
	public Transform RestrictDown;
	public BackScnenNames BackScene;
	public int MusicId;
	public int StoryLevelId;
}
