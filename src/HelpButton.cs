using System;
using UnityEngine;

[Serializable]
public class HelpButton : RollOverButton
{
    private bool isUsed;

    public ToggleIsolation isolation;

    public HelpButton():
        base()
    {
    }

    public override void Start()
    {
        base.Start();
        GameObject settingsObject = GameObject.Find(@"_Settings");
        LevelSettings settings = (LevelSettings) settingsObject.GetComponent(typeof(LevelSettings));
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
        if (settings.forceShowInstructions)
        {
            this.doAction();
        }
    }

    public override void doAction()
    {
        if (!this.isUsed)
        {
            base.doAction();
            UnityEngine.Debug.Log(@"do play button action");
            if (this.isolation == null)
            {
                GameObject go = GameObject.Find(@"TutorialCameraSwitch");
                if (go == null)
                {
                    GameObject instructionsObject = (GameObject) Instantiate(UnityEngine.Resources.Load(@"gamecomponents/_GameInstructions_Asset"));
                    go = GameObject.Find(@"TutorialCameraSwitch");
                }
                this.isolation = go.GetComponent(@"ToggleIsolation") as ToggleIsolation;
            }
            this.isolation.startSequence();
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
