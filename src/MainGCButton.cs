using System;
using UnityEngine;

[Serializable]
public class MainGCButton : RollOverButton
{
    private bool isUsed;

    public Renderer gcRenderer;

    public Renderer ofRenderer;

    public MainGCButton():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
        this.showButton();
    }

    public override void showButton()
    {
        base.showButton();
        this.gcRenderer.enabled = false;
        this.ofRenderer.enabled = true;
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"open gamecenter achievements");
            UnityEngine.Debug.Log(@"open gamecenter leaderboard");
            this.goGC();
        }
    }

    public virtual void goGC()
    {
        OpenFeintManager.Instance.LaunchAchievements();
    }

    public override void Main()
    {
    }
}
