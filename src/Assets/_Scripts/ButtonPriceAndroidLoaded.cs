/*
 * Gives each Android token-purchase button a back-reference on Start and forwards a button's
 * product id to AndroidPurchaseManager, passing this component's GameObject along with it.
 */
using UnityEngine;

[System.Serializable]
public class ButtonPriceAndroidLoaded : MonoBehaviour {

	public	PurchaseTokensAndroidButton[]		buttons;
	
	private int				neededProducts;
	
	private float			hidePos=100.0f;
	private float			showPos;
	private GameObject		responseTarget;
	
	// Use this for initialization
	public virtual void Start () {
		foreach(PurchaseTokensAndroidButton tempButton in buttons) {
			// Buttons call makeInAppPurchase through this reference, so Start must run before any
			// button is clicked.
			tempButton.purchaseController=this;
		}
	}
	
	public virtual void makeInAppPurchase(string id) {
		AndroidPurchaseManager.GetInstance().purchaseProduct(id, this.gameObject);
	}
}
