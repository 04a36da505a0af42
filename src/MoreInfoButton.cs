using System;
using UnityEngine;

[Serializable]
public class MoreInfoButton : RollOverButton
{
    private bool isUsed;

    public MoreInfoButton():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override void doAction()
    {
        MonoBehaviour.print(@"pow");
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"do play button action");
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
