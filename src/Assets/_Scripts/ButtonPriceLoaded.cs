/*
 * Coordinates the store-kit token buttons. On Start it gives each button a back-reference and
 * counts the product ids it expects. Each updateProduct call routes product data to matching
 * buttons and lowers that count, and the display group moves to showPos once every expected
 * product has arrived. Failure and cancel callbacks send purchaseCanceled to the GameObject
 * recorded by the latest makeInAppPurchase.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonPriceLoaded : MonoBehaviour {

	public	PurchaseTokensButton[]		buttons;
	public	string[]					ids;
	
	private int				neededProducts;

	public	Transform				displayGroup;
	
	private float			hidePos=100.0f;
	private float			showPos;
	private GameObject		responseTarget;
	
	// Use this for initialization
	public virtual void Start () {
		string requestIdentifierString="";
		foreach(PurchaseTokensButton tempButton in buttons) {
			tempButton.purchaseController=this;
		}
		// Builds a comma-separated id list (ids a, b, c give "a,b,c") and sets neededProducts to
		// the number of ids, duplicates included.
		foreach(string tempId in ids) {
			if(requestIdentifierString != "") {
				requestIdentifierString=requestIdentifierString+","+tempId;
			} else {
				requestIdentifierString=tempId;
			}
			neededProducts++;
		}
	}
	
	public virtual void makeInAppPurchase(string id, GameObject target) {
		Debug.Log("Make in app purchase");
		responseTarget=target;
	}
	
	public virtual void failedUpdateProduct(string error) {
	}
	
	public virtual void appPurchaseSuccess(Hashtable hash) {
	}
	
	/// <summary>
	/// responseTarget is set only by makeInAppPurchase, so these callbacks rely on a purchase
	/// having been started first.
	/// </summary>
	public virtual void appPurchaseFailed(string error) {
		responseTarget.SendMessage("purchaseCanceled");
	}
	
	public virtual void appPurchaseCanceled(string error) {
		responseTarget.SendMessage("purchaseCanceled");
	}
	
	/// <summary>
	/// Matching is by exact identifier; several buttons may share an id, and every matching one is
	/// updated.
	/// </summary>
	public virtual void updateProduct(StoreKitProduct product) {
		foreach(PurchaseTokensButton tempButton in buttons) {
			Debug.Log("product decription "+product.productIdentifier);
			if(tempButton.productId == product.productIdentifier) {
				tempButton.updateProductInfo(product);				
			}
		}
		// The count drops on every call, matched or not, so the display shows after ids.Length
		// calls; with no ids the first call shows it at once.
		neededProducts--;
		if(neededProducts <= 0) {
			showDisplayData();
		}
	}
	
	public virtual void updateDisplay() {
	}
	
	/// <summary>
	/// Only x changes; hidePos is 100 and showPos is not assigned here, so showDisplayData moves
	/// the group to x 0.
	/// </summary>
	public virtual void hideDisplayData() {
		float tempChange=hidePos;
		Vector3 tempTransform=displayGroup.transform.position;
		tempTransform.x=tempChange;
		displayGroup.transform.position=tempTransform;
	}
	
	public virtual void showDisplayData() {
		float tempChange=showPos;
		Vector3 tempTransform=displayGroup.transform.position;
		tempTransform.x=tempChange;
		displayGroup.transform.position=tempTransform;
	}
}
