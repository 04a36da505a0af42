using System;
using UnityEngine;

[Serializable]
public class MainPlayButton : RollOverButton
{
    private bool isUsed;

    public MainPlayButton():
        base()
    {
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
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
