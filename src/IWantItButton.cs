using System;
using UnityEngine;

[Serializable]
public class IWantItButton : RollOverButton
{
    private bool isUsed;

    public IWantItButton():
        base()
    {
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"do play button action");
            Application.OpenURL(@"itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8");
            this.isUsed = true;
            this.Invoke(@"resetButton", 2f);
        }
    }

    public virtual void resetButton()
    {
        this.isUsed = false;
    }

    public override void Main()
    {
    }
}
