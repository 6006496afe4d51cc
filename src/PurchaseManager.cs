/*
 * Drives in-app purchases through the Android billing plugin and saves what was bought as
 * PlayerPrefs flags. PurchaseItem and RestorePurchases block input and hand off to the plugin. Its
 * events come back to the handlers subscribed in Start, which release input and, on success, set
 * the matching flag. OnDestroy removes the same handlers.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    [HideInInspector]
    public FullVersionClickedPlace MyFullVersionClickedPlace;


    private static string _isGunUnlockedString = "isGunUnlocked";
    private static string _isremoveAdString = "isRemoveAd";
    private static string _isAllLevelsUnlockedString = "isAllLevelsUnlockedString";
    private static string _isFullVersionUnlockedString = "isFullVersionUnlockedString";

    private static PurchaseManager _reference;
    public static PurchaseManager Instance
    {
        get { return _reference; }
    }

    /// <summary>
    /// Its enum name is the product id sent to the store.
    /// </summary>
    private PurchaseItems _curItem;

    private bool _restoring = false;

    private void Awake()
    {
        _reference = this;
    }

    private void Start()
    {
        BillingAndroidManager.purchaseSucceededEvent += purchaseSucceeded;
        BillingAndroidManager.purchaseFailedEvent += purchaseFailed;
        BillingAndroidManager.purchaseCancelledEvent += purchaseCancelled;
        BillingAndroidManager.restoreTransactionsFailedEvent += restoreTransactionsFailed;
    }

    private void OnDestroy()
    {
        BillingAndroidManager.purchaseSucceededEvent -= purchaseSucceeded;
        BillingAndroidManager.purchaseFailedEvent -= purchaseFailed;
        BillingAndroidManager.purchaseCancelledEvent -= purchaseCancelled;
        BillingAndroidManager.restoreTransactionsFailedEvent -= restoreTransactionsFailed;
    }

    /// <summary>
    /// The product id is parsed back into PurchaseItems, so store ids must match the enum names
    /// exactly; an unknown id makes Enum.Parse throw. A gun purchase goes through GunUnlocked so
    /// that the achievement is reported too.
    /// </summary>
    private void purchaseSucceeded(string productId)
    {
        setActivityView(false);
        switch ((PurchaseItems)System.Enum.Parse(typeof(PurchaseItems), productId))
        {
            case PurchaseItems.Gun:
                GunUnlocked = true;
                break;
            case PurchaseItems.RemoveAd:
                PlayerPrefs.SetInt(_isremoveAdString, 1);
                break;
            case PurchaseItems.AllLevels:
                PlayerPrefs.SetInt(_isAllLevelsUnlockedString, 1);
                break;
            case PurchaseItems.FullVersion:
                PlayerPrefs.SetInt(_isFullVersionUnlockedString, 1);
                break;
        }
    }

    private void purchaseFailed(string errorOrSkuId)
    {
        Debug.Log("purchase failed with error or productId: " + errorOrSkuId);
        setActivityView(false);
        EtceteraAndroid.showAlert("Failed!", "Purchase failed.", "OK");
    }

    private void purchaseCancelled(string error)
    {
        setActivityView(false);
    }
				
    /// <summary>
    /// Any stored value other than 0 reads as unlocked. Setting true also reports gun achievement
    /// progress of 100.
    /// </summary>
    public bool GunUnlocked
    {
        get { return PlayerPrefs.GetInt(_isGunUnlockedString, 0) == 0 ? false : true; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(_isGunUnlockedString, 1);
                SocialManager.Instance.ReportAchievementProgress(AchievementsList.ava_unlockgun, 100);
            }
            else
            {
                PlayerPrefs.SetInt(_isGunUnlockedString, 0);
            }
        }
    }

    public void PurchaseItem(PurchaseItems item)
    {
				_curItem = item;
        setActivityView(true);
        BillingAndroid.purchaseProduct(_curItem.ToString());
    }
	
    public void RestorePurchases()
    {
        setActivityView(true);
        BillingAndroid.restoreTransactions();
    }

    private void restoreTransactionsFailed(string error)
    {
        setActivityView(false);
        Debug.Log("restoreTransactionsFailed: " + error);
    }

    /// <summary>
    /// Input is disabled while a store call is pending. It is re-enabled only if no fade is
    /// showing, so a running fade keeps input off.
    /// </summary>
    private void setActivityView(bool state)
    {
        if(state)
        {
            InputManager.Instance.EnableInput = false;
        }
        else
        {
            if(!FadeManager.Instance.IsShowingAnyFade)
            {
                InputManager.Instance.EnableInput = true;
            }
        }
    }
}
