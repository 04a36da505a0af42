using System;
using UnityEngine;

[Serializable]
public class NextButton : RollOverButton
{
    private bool isUsed;

    private static int counter;

    public NextButton():
        base()
    {
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            this.Invoke(@"goNextLevel", 0.2f);
            this.isUsed = true;
        }
    }

    public virtual void goNextLevel()
    {
        string currentLevel = null;
        if (LevelManager.GetInstance().IsEndOfSet())
        {
            int id = LevelManager.GetInstance().currentSetId + 2;
            if (LevelManager.GetInstance().GetNextSet() != null && LevelManager.GetInstance().GetNextSet().isPlayable)
            {
                LevelManager.GetInstance().IncrementSet();
            }
            PlayerPrefs.SetInt(@"lastViewZone", id);
            currentLevel = @"LevelSetNavigation";
        }
        else
        {
            EnvironmentCenter.DefaultCenter().RateTheGame();
            LevelManager.GetInstance().IncrementLevel();
            currentLevel = LevelManager.GetInstance().GetCurrentLevel().name;
        }
        SceneNavigator.GetInstance().loadScene(currentLevel);
    }

    public override void Main()
    {
    }
}
