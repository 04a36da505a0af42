using System;
using UnityEngine;

[Serializable]
public class MoreGamesButton : RollOverButton
{
    private bool isUsed;

    public string linkString;

    public string target;

    public MoreGamesButton():
        base()
    {
        this.linkString = @"http://itunes.com/renrorel";
        this.target = @"view";
    }

    public override void doAction()
    {
        MonoBehaviour.print(@"pow");
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"do play button action");
            switch (this.target)
            {
            case @"view":
                Application.OpenURL(this.linkString);
                break;
            case @"web":
                Application.OpenURL(this.linkString);
                break;
            }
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
