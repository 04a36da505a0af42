/*
 * Keeps one persistent in-app billing object that starts the billing plugin, sends purchase
 * requests and applies the results to game state. GetInstance builds it on first use: it adds this
 * component, the plugin's manager and listener components and a call to init to a new GameObject,
 * and keeps that object across scene loads. The handlers named app... then update the ads flag,
 * the currency and the message windows. purchaseProduct stores the object that asked, so that a
 * later success can notify it through SendMessage. Each app... handler also adds an entry to
 * debugStr.
 */
using UnityEngine;

[System.Serializable]
public class AndroidPurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Shared by every caller of GetInstance. It stays null until the first call builds it.
	/// </summary>
	static AndroidPurchaseManager Instance;
	
	public bool isInAppBillingAvailable = true;
	int isDebugChecked = 0;
	
	GameObject purchaseTargetObject;
	/// <summary>
	/// Grows into a comma-separated trace of events, for example "start, init,
	/// billingSupported:True".
	/// </summary>
	string debugStr = "start";
	
	void init()
	{
		debugStr += ", init";
		
		// IMPORTANT: You will need to set your key in this call!
		string key =  "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		IABAndroid.init(key);
	}
	
	public virtual void appBillingSupported(bool isBillingSupported)
	{
		debugStr += ", billingSupported:" + isBillingSupported;
		
		isDebugChecked = 1;
		
		isInAppBillingAvailable = isBillingSupported;
		
		// The stored flag makes the restore run only while it is 0. The first supported report
		// sets it to 1, so later reports skip restoreTransactions.
		if(isInAppBillingAvailable == true && PlayerPrefs.GetInt("checkAndroidTransactions", 0) == 0)
		{
			PlayerPrefs.SetInt("checkAndroidTransactions", 1);
			
			IABAndroid.restoreTransactions();
		}
	}

	public virtual void purchaseProduct(string id, GameObject targetObject)
	{
		// When billing is unavailable, only a message window appears and no target is stored.
		if(GetInstance().isInAppBillingAvailable == true)
		{
			// Only one pending target is held. A second request made before a success replaces the
			// first.
			purchaseTargetObject = targetObject;
		
			IABAndroid.purchaseProduct(id);
		}
		else
		{
			WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Sorry, In-App Billing is not currently available on this device.", "ok");
		}
	}
	
	public virtual void appPurchaseSuccess(string id)
	{
		debugStr += ", purchaseSuccess:" + id;
		
		// An unknown id grants nothing, but the target below is still notified.
		switch(id)
		{
			case "com.renrorel.amonsteratemyhomework.removeads":
			{
				AndroidAdvertizingCenter.DefaultCenter().HideAd();
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Ads have been removed!", "ok");
				PlayerPrefs.SetInt("removeAds", 1);
			}
			break;
			case "com.renrorel.amonsteratemyhomework.tokenstage1":
			{
				CurrencyManager.GetInstance().AddCurrency(10);
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "You have just purchased " + 10 + " Monster Tokens!", "ok");
			}
			break;
			case "com.renrorel.amonsteratemyhomework.tokenstage2":
			{
				CurrencyManager.GetInstance().AddCurrency(50);
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "You have just purchased " + 50 + " Monster Tokens!", "ok");
			}
			break;
		}
		
		if(purchaseTargetObject != null)
		{
			purchaseTargetObject.SendMessage("purchaseSuccess");
		}
		
		// Cleared so that a later success with no new request does not message the same object
		// again.
		purchaseTargetObject = null;
	}
	
	public virtual void appPurchaseCancelled(string id)
	{
		debugStr += ", purchaseCancelled:" + id;
	}
	
	public virtual void appPurchaseRefunded(string id)
	{
		debugStr += ", purchaseRefunded:" + id;
		
		// Undoes the matching grant: the ads flag goes back to 0, or the same token amount is
		// force-spent.
		switch(id)
		{
			case "com.renrorel.amonsteratemyhomework.removeads":
			{
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Your purchase of 'Remove Ads' has been refunded.", "ok");
				PlayerPrefs.SetInt("removeAds", 0);
			}
			break;
			case "com.renrorel.amonsteratemyhomework.tokenstage1":
			{
				CurrencyManager.GetInstance().ForceSpendCurrency(10);				
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Your purchase of 10 Monster Tokens has been refunded.", "ok");
			}
			break;
			case "com.renrorel.amonsteratemyhomework.tokenstage2":
			{
				CurrencyManager.GetInstance().ForceSpendCurrency(50);					
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Your purchase of 50 Monster Tokens has been refunded.", "ok");
			}
			break;
		}
	}
	
	public virtual void appPurchaseFailed(string id)
	{
		debugStr += ", purchaseFailed:" + id;
	}
	
	public virtual void appTransactionsRestored()
	{
		debugStr += ", transactionsRestored";
	}
	
	public virtual void appTransactionsRestoreFailed(string error)
	{
		debugStr += ", transactionsRestoreFailed:" + error;
	}
	
	public static AndroidPurchaseManager GetInstance()
	{
		if(AndroidPurchaseManager.Instance == null)
		{
			var instanceObject = new GameObject("AndroidPurchaseManager");
			
			Instance = instanceObject.AddComponent(typeof(AndroidPurchaseManager)) as AndroidPurchaseManager;
			
			instanceObject.AddComponent(typeof(IABAndroidManager));
			instanceObject.AddComponent(typeof(IABAndroidEventListener));
			
			// Runs after the manager and listener components are attached to the same object.
			Instance.init();
			
			// Keeps the object, and with it the pending target and the callbacks, alive through
			// scene changes.
			GameObject.DontDestroyOnLoad(instanceObject);
		}
		
		return Instance;
	}
	
	public virtual void OnApplicationPause(bool isPause)
	{
		if(isPause == true)
		{
		}
	}
}
