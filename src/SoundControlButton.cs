using System;
using UnityEngine;

[Serializable]
public class SoundControlButton : RollOverButton
{
    private bool isUsed;

    public int activeTog;

    public Renderer onTog;

    public Renderer offTog;

    public static bool soundEnabled = true;

    public SoundControlButton():
        base()
    {
        this.activeTog = 1;
    }

    public override void Start()
    {
        this.activeTog = PlayerPrefs.GetInt(@"UseSoundToggle", 1);
        if (this.activeTog != 1)
        {
            SoundControlButton.soundEnabled = false;
            this.onTog.enabled = false;
            this.offTog.enabled = true;
        }
        else
        {
            SoundControlButton.soundEnabled = true;
            this.onTog.enabled = true;
            this.offTog.enabled = false;
        }
        base.Start();
    }

    public override void doAction()
    {
        switch (this.activeTog)
        {
        case 0:
            SoundControlButton.soundEnabled = true;
            this.activeTog = 1;
            this.onTog.enabled = true;
            this.offTog.enabled = false;
            break;
        case 1:
            SoundControlButton.soundEnabled = false;
            this.activeTog = 0;
            this.onTog.enabled = false;
            this.offTog.enabled = true;
            break;
        }
        PlayerPrefs.SetInt(@"UseSoundToggle", this.activeTog);
    }

    public virtual void resetButton()
    {
        this.isUsed = false;
    }

    public override void Main()
    {
    }
}
