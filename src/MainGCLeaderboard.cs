using System;
using UnityEngine;

[Serializable]
public class MainGCLeaderboard : RollOverButton
{
    private bool isUsed;

    public Renderer gcRenderer;

    public Renderer ofRenderer;

    public MainGCLeaderboard():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
        this.showButton();
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"open gamecenter leaderboard");
            MainPersistent.usingGC = true;
            this.goGC();
        }
    }

    public override void showButton()
    {
        base.showButton();
        this.gcRenderer.enabled = false;
        this.ofRenderer.enabled = true;
    }

    public virtual void goGC()
    {
        OpenFeintManager.Instance.LaunchDashboardWithLeaderboardID(@"YOUR_LEADERBOARD_ID");
    }

    public override void Main()
    {
    }
}
