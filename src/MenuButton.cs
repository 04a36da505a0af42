using System;
using UnityEngine;
using System.Runtime.CompilerServices;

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
        GameObject obj = (GameObject) GameObject.Find(@"_Settings");
        if (obj == null)
        {
            obj = new GameObject(@"_Settings");
            obj.AddComponent(typeof(LevelSettings));
        }
        LevelSettings settings = (LevelSettings) obj.GetComponent(typeof(LevelSettings));
        int index = 0;
        {
            SceneType[] types = this.hideTypes;
            for (; index < types.Length; index++)
            {
                if (settings.sceneType == types[index])
                {
                    this.hideButton();
                }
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
        string str = Application.loadedLevelName;
        if (str == @"LevelSetNavigation")
        {
            level = @"FirstScreenMainGame";
        }
        else
        {
            if (str == @"LevelSelector")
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
