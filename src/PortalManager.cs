using UnityEngine;

public class PortalManager : MonoBehaviour
{
    //REQUIRES MANUAL CHANGE IN THE IOS AND ANDROID PROJECTS TO WORK!
    public static string BundleIdentifier = "com.fennerix.avap";
	
    /// <summary>
    /// Read statically by MainManager and by this class, so a change here alters unlock tables,
    /// menu messages, links and the default language.
    /// </summary>
    public static PortalNames MyPortal = PortalNames.CafeBazzar;
    public static VersionTypes MyVersionType = VersionTypes.Full;

    public string IOSId;
    public string MASId; //Max as Stor(e) Id
    public string TrackerIdDefault;
    public string TrackerIdMPC;
    public string CopyRightString;
    
    public string GalvelioURL;

    private static PortalManager _reference; //a reference to this script for other classes
    public static PortalManager Instance
    {
        get { return _reference; }
    }

    private void Awake()
    {
        _reference = this;
    }

    /// <summary>
    /// Runs after Awake, so the purchase manager instance is already set. On any version other than
    /// Full, this clears the saved gun unlock on every start.
    /// </summary>
    private void Start()
    {
        if (MyVersionType != VersionTypes.Full)
			PurchaseManager.Instance.GunUnlocked = false;
    }
	
    public string GetRateAddress()
    {	
        return "market://details?id=com.fennerix.avap";
    }

    /// <summary>
    /// Logs an error and returns null, so callers get no address.
    /// </summary>
    public string GetFullVersionAddress()
    {
        Debug.LogError("This, (PortalManager.Instance.GetRateAddress) shouldn't be called!!!");
		return null;
    }

    public string GetCopyrightString()
    {
        return CopyRightString;
    }

    public string GetFacebookURLString()
    {
        if (MyPortal == PortalNames.MyPlayCity)
        {
            return "http://www.facebook.com/MyPlayCity";
        }
        else
        {
            return "http://www.facebook.com/examplegamepage";
        }
    }

    public string GetMoreGamesURLString()
    {
        return "market://search?q=pub:\"Galvelio Games\"";
    }

    /// <summary>
    /// Only one portal value changes the default language id; every other portal gets 0.
    /// </summary>
    public static int GetDefaultsLanguageId()
    {
        if (MyPortal == PortalNames.CafeBazzar)
        {
            return 14; //farsi
        }
        else
        {
            return 0; //english
        }
    }
}
