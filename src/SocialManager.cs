/*
 * Tracks achievement progress in PlayerPrefs, one float per achievement keyed by its enum name,
 * and forwards each update to Unity's Social API. Awake publishes the instance used by the other
 * managers.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    
	#region private
    
	private static SocialManager _reference = null;
    
	#endregion
    
	#region functions
    
	public static SocialManager Instance
	{
		get
        { 
            return _reference;
        }
	}
    
    private void Awake()
    {
		_reference = this;        	
    }	
    
    /// <summary>
    /// The value is treated as an increment added to the stored progress.
    /// </summary>
    public void ReportAchievementProgress(AchievementsList achievementID, float percentageToAdd)
    {
        ReportAchievementProgress(achievementID, percentageToAdd, false);
    }

    public void ReportAchievementProgress(AchievementsList achievementID, float percentage, bool absolute)
    {
        string key = achievementID.ToString();
        // An absolute value replaces the stored progress; otherwise it adds to it. Either way the
        // result is capped at 100. For example, stored 30 plus 80 gives 100.
        float progress = Mathf.Min(100f, absolute ? percentage : PlayerPrefs.GetFloat(key, 0f) + percentage);
        PlayerPrefs.SetFloat(key, progress);
        Social.ReportProgress(key, progress, null);
    }
	
	#endregion
}
