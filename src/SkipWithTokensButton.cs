using System;
using UnityEngine;

[Serializable]
public class SkipWithTokensButton : RollOverButton
{
    private bool isUsed;

    private Level levelToSkip;

    public SkipWithTokensButton():
        base()
    {
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            Level cachedLevel = LevelManager.GetInstance().GetNextLevel();
            this.levelToSkip = cachedLevel;
            if (!object.ReferenceEquals(cachedLevel, null))
            {
                if (CurrencyManager.GetInstance().isEnabled)
                {
                    if (CurrencyManager.GetInstance().GetAmount() >= 2)
                    {
                        WindowSystem.GetInstance().launchWindow(@"IntermediateWindow", @"Spend 2 Monster Tokens to skip this level?", (Boo.Lang.ICallable) new CompleteSkipCallback(this));
                    }
                    else
                    {
                        WindowSystem.GetInstance().launchWindow(@"BuyTokenBookTapjoy");
                    }
                }
            }
            else
            {
                this.goNextLevel();
            }
            this.isUsed = true;
            this.Invoke(@"unuse", (float)1);
        }
    }

    public virtual void confirmAction()
    {
        this.completeSkip();
    }

    public virtual void cancelAction()
    {
    }

    public virtual void completeSkip()
    {
        CurrencyManager.GetInstance().SpendCurrency(2);
        if (LevelManager.GetInstance().IsEndOfSet())
        {
            if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE)
            {
                int id = checked (LevelManager.GetInstance().currentSetId + 2);
                ScoreData2.GetInstance().unlockZone(checked (LevelManager.GetInstance().currentSetId + 1));
                PlayerPrefs.SetInt(@"lastViewZone", id);
            }
        }
        else
        {
            ScoreData2.GetInstance().unlockLevel(this.levelToSkip);
        }
        this.Invoke(@"goNextLevel", 0.2f);
    }

    public virtual void unuse()
    {
        this.isUsed = false;
    }

    public virtual void goNextLevel()
    {
        string currentLevel = null;
        if (LevelManager.GetInstance().IsEndOfSet())
        {
            LevelManager.GetInstance().IncrementSet();
            currentLevel = @"LevelSetNavigation";
        }
        else
        {
            LevelManager.GetInstance().IncrementLevel();
            currentLevel = LevelManager.GetInstance().GetCurrentLevel().name;
        }
        GameObject sceneHopper = (GameObject) GameObject.Find(@"SceneHopper");
        if (sceneHopper != null)
        {
            sceneHopper.SendMessage(@"QueueNextScene", currentLevel);
        }
        else
        {
            Application.LoadLevel(currentLevel);
        }
    }

    public override void Main()
    {
    }

    private class CompleteSkipCallback : Boo.Lang.ICallable
    {
        private readonly SkipWithTokensButton owner;

        public CompleteSkipCallback(SkipWithTokensButton owner)
        {
            this.owner = owner;
        }

        public object Call(object[] args)
        {
            this.owner.completeSkip();
            return null;
        }
    }
}
