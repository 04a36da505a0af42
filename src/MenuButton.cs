using System;
using UnityEngine;

[Serializable]
public class MenuButton : RollOverButton
{
    private bool isUsed;

    public SceneType[] hideTypes;

    public MenuButton():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
        GameObject settingsObject = GameObject.Find(@"_Settings");
        if (settingsObject == null)
        {
            settingsObject = new GameObject(@"_Settings");
            settingsObject.AddComponent(typeof(LevelSettings));
        }
        LevelSettings settings = (LevelSettings) settingsObject.GetComponent(typeof(LevelSettings));
        foreach (SceneType hideType in this.hideTypes)
        {
            if (settings.sceneType == hideType)
            {
                this.hideButton();
            }
        }
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            this.isUsed = true;
            this.goMenuChoice();
        }
    }

    public virtual void goMenuChoice()
    {
        string level = string.Empty;
        string currentLevel = Application.loadedLevelName;
        if (currentLevel == @"LevelSetNavigation")
        {
            level = @"FirstScreenMainGame";
        }
        else
        {
            if (currentLevel == @"LevelSelector")
            {
                level = @"LevelSetNavigation";
            }
            else
            {
                level = @"LevelSelector";
            }
        }
        SceneNavigator.GetInstance().loadScene(level);
    }

    public override void Main()
    {
    }
}
