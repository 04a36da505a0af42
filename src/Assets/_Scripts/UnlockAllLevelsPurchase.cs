/*
 * A lazily created instance, kept across scene loads, that builds unlock-grade product ids and
 * handles purchase callbacks. BuyUnlockGrade appends the grade number to a fixed stem and records
 * the caller as responseTarget. A successful purchase of grades 2 to 5 unlocks zones 1 to 4 in
 * ScoreData2, while failure or cancel sends purchaseCanceled to that caller. forceTimeOut and
 * completeConnection both hide the activity view and clear wheelOpen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UnlockAllLevelsPurchase : MonoBehaviour {

	private static UnlockAllLevelsPurchase	instance;
	
	private string			purchaseStem="com.renrorel.amonsteratemyhomework.unlockallgrade";
	
	private GameObject		responseTarget;
	private bool			wheelOpen;
	
	public static UnlockAllLevelsPurchase GetInstance () {
		// Unity's overloaded truth test also treats a destroyed instance as missing, so a new
		// GameObject is created then, and DontDestroyOnLoad keeps it across scenes.
		if (!instance) {
			GameObject instanceGo = new GameObject("Default UnlockAllLevelsPurchase");
			instance=instanceGo.AddComponent(typeof(UnlockAllLevelsPurchase)) as UnlockAllLevelsPurchase;
			DontDestroyOnLoad(instanceGo);
	 	}
		return instance;
	}
	
	public virtual void BuyUnlockGrade(int id, GameObject buttongo) {
		// The grade number is appended to the stem, so id 3 gives an id ending in unlockallgrade3.
		string productId=purchaseStem+id;
		makeInAppPurchase(productId, buttongo);
	}
	
	public virtual void makeInAppPurchase(string id, GameObject target) {
		Debug.Log("Make in app purchase");
		responseTarget=target;
		// Cancels any forceTimeOut still pending from an earlier Invoke on this component.
		CancelInvoke("forceTimeOut");
	}
	
	public virtual void forceTimeOut() {
		wheelOpen=false;
		EtceteraBinding.hideActivityView();
	}
	
	public virtual void completeConnection() {
		CancelInvoke("forceTimeOut");
		wheelOpen=false;
		EtceteraBinding.hideActivityView();
	}
	
	public virtual void failedUpdateProduct(string error) {
	}
	
	public virtual void appPurchaseSuccess(Hashtable hashtable) {
		// Expects the product id under the key "id"; a value of another type makes the cast throw.
		string purchaseId=(string)(hashtable["id"]);
		Debug.Log("just bought "+purchaseId);
		
		// Grade n unlocks zone n-1; ids not listed here, grade 1 included, change nothing.
		switch(purchaseId) {
			case "com.renrorel.amonsteratemyhomework.unlockallgrade2":
				ScoreData2.GetInstance().unlockZone(1, true);
				break;
			case "com.renrorel.amonsteratemyhomework.unlockallgrade3":
				ScoreData2.GetInstance().unlockZone(2, true);
				break;
			case "com.renrorel.amonsteratemyhomework.unlockallgrade4":
				ScoreData2.GetInstance().unlockZone(3, true);
				break;
			case "com.renrorel.amonsteratemyhomework.unlockallgrade5":
				ScoreData2.GetInstance().unlockZone(4, true);
				break;
		}
	}
	
	public virtual void appPurchaseFailed(string error) {
		// responseTarget is set only in makeInAppPurchase, so these callbacks rely on a purchase
		// having been started.
		responseTarget.SendMessage("purchaseCanceled");
	}
	
	public virtual void appPurchaseCanceled(string error) {
		responseTarget.SendMessage("purchaseCanceled");
	}
}
