/*
 * Unlocks a zone for zonePrice tokens. With enough tokens, a press opens a confirmation window
 * whose confirm callback spends the tokens, unlocks the zone, hides the button and posts
 * "OnUnlockZone". With too few tokens it opens the "BuyTokenBook" window.
 */
using UnityEngine;

[System.Serializable]
public class UnlockWorldButton : RollOverButton {
	public bool isUsed = false;
	public int zoneId = 0;
	public int zonePrice = 100;
	
	public override void doAction(){
		// isUsed blocks repeat presses until a callback clears it.
		if(isUsed == false)
		{
			isUsed = true;
			if(CurrencyManager.GetInstance().isEnabled)
			{
				if(CurrencyManager.GetInstance().GetAmount() >= zonePrice){
					// The shown grade is zoneId + 1, so zone 0 reads as Grade 1.
					WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Spend "+zonePrice+" Monster Tokens to unlock Grade "+(zoneId+1)+"?", confirmAction);
					// Runs right after the window opens, so isUsed is already false while the
					// dialog is shown.
					cancelAction();
				}else{
					WindowSystem.GetInstance().launchWindow("BuyTokenBook");
				}
			}
		}
	}
	public virtual void purchaseCompleted(){
		completeUnlock();
		isUsed = false;
	}
	public virtual void purchaseCanceled(){
		isUsed = false;
	}
	public virtual void confirmAction(){
		completeUnlock();
		isUsed = false;
	}
	public virtual void cancelAction(){
		isUsed = false;
	}
	
	public virtual void completeUnlock(){
		if(CurrencyManager.GetInstance().isEnabled)
		{
			CurrencyManager.GetInstance().SpendCurrency(zonePrice);
			ScoreData2.GetInstance().unlockZone(zoneId);
		}
		hideButton();
		NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnUnlockZone");
	}
   
}
