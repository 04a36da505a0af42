/*
 * Shows its token count and, on click, asks its ButtonPriceAndroidLoaded controller to buy
 * productId, ignoring further clicks for one second. That controller's Start sets the controller
 * field. purcaseFailed opens an error window holding the message.
 */
using UnityEngine;

[System.Serializable]
public class PurchaseTokensAndroidButton : RollOverButton {

	public	TextDisplay						tokenDisplay;
	
	public	ButtonPriceAndroidLoaded			purchaseController;
	public	string							productId="com.renrorel.amonsteratemyhomework.tokens10";
	public	int								tokens=10;
	public	string							price="$0.99";
	
	private bool							isUsed;
	private bool							hasOnlineData;
	
	// Use this for initialization
	public override void Start () {
		// Draws the token count followed by the letter a, so 10 tokens draw "10a".
		tokenDisplay.DrawText(tokens+"a");
		base.Start ();
	}
	
	public virtual void purcaseFailed(string error) {
		WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Error:"+error, "ok");
	}
	
	public override void doAction() {
		if(!isUsed) {
			purchaseController.makeInAppPurchase(productId);
			isUsed=true;
			Invoke("reuse", 1.0f);
		}
	}
	
	public virtual void reuse() {
		isUsed=false;
	}
}
