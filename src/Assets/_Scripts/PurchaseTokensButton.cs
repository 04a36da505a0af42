/*
 * Store-kit token button: it shows the token count, animates a loading indicator in the price
 * field until updateProductInfo supplies the price, and sends clicks to its ButtonPriceLoaded
 * controller with a one-second lockout. purchaseCompleted adds the tokens only while the currency
 * manager is enabled.
 */
using UnityEngine;

[System.Serializable]
public class PurchaseTokensButton : RollOverButton {

	public	TextDisplay		priceDisplay;
	public	TextDisplay		tokenDisplay;
	
	public	ButtonPriceLoaded	purchaseController;
	public	string			productId="com.renrorel.amonsteratemyhomework.monstertokens10";
	public	int				tokens=10;
	public	string			price="$0.99";
	
	private bool			isUsed;
	private bool			hasOnlineData;
	private int				displayOrder;
	
	// Use this for initialization
	public override void Start () {
		tokenDisplay.DrawText(tokens+"a");
		drawLoading();
		base.Start ();
	}
	
	public virtual void purchaseCompleted() {
		if(CurrencyManager.GetInstance().isEnabled) {
			CurrencyManager.GetInstance().AddCurrency(tokens);
		}
	}
	
	/// <summary>
	/// Cycles displayOrder through 1, 2, 3, 0 and reschedules itself every 0.4 s; once
	/// hasOnlineData is true, the next call draws nothing and ends the loop.
	/// </summary>
	public virtual void drawLoading() {
		displayOrder++;
		if(displayOrder > 3) {
			displayOrder=0;
		}
		
		if(!hasOnlineData) {
			switch(displayOrder) {
				case 0:
					priceDisplay.DrawText("");
					break;
				case 1:
					priceDisplay.DrawText(".");
					break;
				case 2:
					priceDisplay.DrawText("...");
					break;
				case 3:
					priceDisplay.DrawText(".....");
					break;
			}
			Invoke("drawLoading", .4f);
		}
	}
	
	public virtual void purchaseCanceled() {
	}
	
	public virtual void updateProductInfo(StoreKitProduct product) {
		hasOnlineData=true;
		// The currency symbol is joined directly to the price, so $ and 0.99 give $0.99.
		priceDisplay.DrawText(product.currencySymbol+""+product.price);
	}
	
	public override void hideButton() {
		base.hideButton();
	}
	
	public override void doAction() {
		if(!isUsed) {
			purchaseController.makeInAppPurchase(productId, this.gameObject);
			isUsed=true;
			Invoke("reuse", 1.0f);
		}
	}
	
	public virtual void reuse() {
		isUsed=false;
	}
}
