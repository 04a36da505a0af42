/*
 * On start, picks a sky object by display quality and display mode, instantiates it under this
 * object and posts OnResourceLoaded tagged "sky". Menus use fixed Resources prefabs, and every
 * other mode uses the current level set's backgrounds.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameSkyProxy : MonoBehaviour
{
    private string defaultPrefabSky = "gamecomponents/_GameSkyTube_Asset";
    private string defaultPrefabSkyLow = "gamecomponents/_GameSkyTube_Asset_low";
    public DISPLAY display = DISPLAY.ZONE;
    public virtual void Start()
    {
        LoadObjects();
    }

    public virtual void LoadObjects()
    {
        GameObject component = null;
        // Only LOW selects the low-resolution assets; any other quality takes the high-resolution
        // branch.
        if (QualityController.DefaultController().getQuality() == DisplayQuality.LOW) {
            if (display == DISPLAY.MENU) {
                component = (GameObject) Instantiate(Resources.Load(defaultPrefabSkyLow));
            }
            else
            {
                // Any display value other than MENU, including the default ZONE, uses the level
                // set's background prefab.
                component = (GameObject) Instantiate(LevelManager.GetInstance().GetCurrentLevelSet().backgroundLowRes);
            }
        }
        else
        {
            if (display == DISPLAY.MENU) {
                component = (GameObject) Instantiate(Resources.Load(defaultPrefabSky));
            }
            else
            {
                component = (GameObject) Instantiate(LevelManager.GetInstance().GetCurrentLevelSet().backgroundHighRes);
            }
        }
        component.transform.parent = transform;
        NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "sky");
    }

    public virtual void Main()
    {
    }
}
