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
    
    public void ReportAchievementProgress(AchievementsList achievementID, float percentageToAdd)
    {
    }

    public void ReportAchievementProgress(AchievementsList achievementID, float percentage, bool absolute)
    {
    }
	
	#endregion
}
