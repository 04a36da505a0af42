/*
 * On click, sets the isCheckPurchases preference to 1 and asks the Tapjoy connect instance to show
 * its offers through a call named showOffers.
 */
using UnityEngine;

[System.Serializable]
public class EarnMoreTokensButton : RollOverButton {
	
	private bool isUsed=false;
	
	public override void doAction() {
		if(!isUsed) {
			base.doAction();
			
			PlayerPrefs.SetInt("isCheckPurchases", 1);
			TapjoyManager.GetInstance().tapjoyConnectInstance.Call("showOffers");
		}
	}
	
	public virtual void resetButton() {
		isUsed=false;
	}
}
