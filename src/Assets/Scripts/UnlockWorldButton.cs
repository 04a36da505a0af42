using UnityEngine;

[System.Serializable]
public class UnlockWorldButton : RollOverButton {
	public bool isUsed = false;
	public int zoneId = 0;
	public int zonePrice = 100;
	
	public override void doAction(){
		if(isUsed == false)
		{
			isUsed = true;
			if(CurrencyManager.GetInstance().isEnabled)
			{
				if(CurrencyManager.GetInstance().GetAmount() >= zonePrice){
					WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Spend "+zonePrice+" Monster Tokens to unlock Grade "+(zoneId+1)+"?", confirmAction);
					cancelAction();
				}else{
					WindowSystem.GetInstance().launchWindow("BuyTokenBook");
				}
			}
		}
	}
	public override void purchaseCompleted(){
		completeUnlock();
		isUsed = false;
	}
	public override void purchaseCanceled(){
		isUsed = false;
	}
	public override void confirmAction(){
		completeUnlock();
		isUsed = false;
	}
	public override void cancelAction(){
		isUsed = false;
	}
	
	public override void completeUnlock(){
		if(CurrencyManager.GetInstance().isEnabled)
		{
			CurrencyManager.GetInstance().SpendCurrency(zonePrice);
			ScoreData2.GetInstance().unlockZone(zoneId);
		}
		hideButton();
		NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnUnlockZone");
	}
   
}
