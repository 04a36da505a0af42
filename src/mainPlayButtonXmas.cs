using System;
using UnityEngine;

[Serializable]
public class mainPlayButtonXmas : RollOverButton
{
    private bool isUsed;

    public mainPlayButtonXmas():
        base()
    {
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"do play button action");
            this.isUsed = true;
            this.goIntro();
        }
    }

    public virtual void goIntro()
    {
        string level = @"LevelSetNavigation";
        SceneNavigator.GetInstance().loadScene(level);
    }

    public override void Main()
    {
    }
}
