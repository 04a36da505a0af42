using System;
using UnityEngine;

[Serializable]
public class ToggleIsolation : RollOverButton
{
    public BlockManager blockManager;

    public float hideTime;

    public int sequence;

    public PeaShooter peaShooter;

    private bool inited;

    public ToggleIsolation():
        base()
    {
        this.hideTime = 1f;
        this.sequence = 1;
    }

    public override void Awake()
    {
        if (this.blockManager == null)
        {
            GameObject sib = GameObject.Find(@"_GameEngine");
            this.blockManager = (BlockManager) sib.GetComponent(typeof(BlockManager));
        }
        if (this.peaShooter == null)
        {
            GameObject shooterObject = GameObject.Find(@"_LevelShooter");
            this.peaShooter = (PeaShooter) shooterObject.GetComponent(typeof(PeaShooter));
        }
        base.Start();
        this.inited = true;
    }

    public virtual void startSequence()
    {
        this.Invoke(@"showInstructions", 0.25f);
    }

    public virtual void showInstructions()
    {
        this.sequence = 1;
        this.doAction();
    }

    public override void doAction()
    {
        base.doAction();
        switch (this.sequence)
        {
        case 1:
            this.peaShooter.disableShooter();
            IsolationCamera.ResetIsolation();
            IsolationCamera.ActivateIsolation();
            this.hideButton();
            this.Invoke(@"showButton", this.hideTime);
            this.sequence = 3;
            break;
        case 2:
            IsolationCamera.ResetIsolation();
            this.blockManager.isolateMonsters();
            this.hideButton();
            this.Invoke(@"showButton", this.hideTime);
            this.sequence = this.sequence + 1;
            break;
        case 3:
            IsolationCamera.ResetIsolation();
            this.hideButton();
            this.peaShooter.enableShooter();
            break;
        }
    }

    public override void Main()
    {
    }
}
