using System;
using UnityEngine;

[Serializable]
public class RestartButton : RollOverButton
{
    private bool isUsed;

    public RestartButton():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
        GameObject obj = GameObject.Find(@"_Settings");
        LevelSettings settings = (LevelSettings) obj.GetComponent(typeof(LevelSettings));
        switch (settings.sceneType)
        {
        case SceneType.NAVIGATION:
            this.hideButton();
            break;
        case SceneType.LEVEL:
            break;
        case SceneType.INTRO:
            this.hideButton();
            break;
        case SceneType.SELECT:
            this.hideButton();
            break;
        }
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"do play button action");
            this.isUsed = true;
            this.restartLevel();
        }
    }

    public virtual void restartLevel()
    {
        string currentLevel = Application.loadedLevelName;
        SceneNavigator.GetInstance().loadScene(currentLevel);
    }

    public override void Main()
    {
    }
}
