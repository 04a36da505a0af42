using System;
using UnityEngine;

[Serializable]
public class RemoveAdsButton : RollOverButton
{
    private bool isUsed;

    public RemoveAdsButton():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
        if (PlayerPrefs.GetInt(@"removeAds", 0) == 1)
        {
            this.hideButton();
        }
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            AndroidPurchaseManager.GetInstance().purchaseProduct(@"com.renrorel.amonsteratemyhomework.removeads", this.gameObject);
            this.resetButton();
        }
    }

    public virtual void resetButton()
    {
        this.isUsed = false;
    }

    public virtual void purchaseSuccess()
    {
        this.hideButton();
    }

    public override void Main()
    {
    }
}
