using System;
using UnityEngine;

[Serializable]
public class MusicControlButton : RollOverButton
{
    private bool isUsed;

    public int activeTog;

    public MaintainHWMusic musicSource;

    public Renderer onTog;

    public Renderer offTog;

    public MusicControlButton():
        base()
    {
        this.activeTog = 1;
    }

    public override void Start()
    {
        this.musicSource = MaintainHWMusic.DefaultMusic();
        if (this.musicSource != null)
        {
            this.activeTog = PlayerPrefs.GetInt(@"UseMusicToggle", 1);
            if (this.activeTog != 1)
            {
                this.musicSource.PauseMusic();
                this.onTog.enabled = false;
                this.offTog.enabled = true;
            }
            else
            {
                this.onTog.enabled = true;
                this.offTog.enabled = false;
            }
            base.Start();
        }
    }

    public override void doAction()
    {
        if (this.musicSource != null)
        {
            switch (this.activeTog)
            {
            case 0:
                this.musicSource.ResumeMusic();
                this.activeTog = 1;
                this.onTog.enabled = true;
                this.offTog.enabled = false;
                break;
            case 1:
                this.musicSource.PauseMusic();
                this.activeTog = 0;
                this.onTog.enabled = false;
                this.offTog.enabled = true;
                break;
            }
            PlayerPrefs.SetInt(@"UseMusicToggle", this.activeTog);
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
