/*
 * Refreshes unlocked zones in the score data, then instantiates the title prefab under this object
 * and posts OnResourceLoaded tagged "title".
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameTitleButtonsProxy : MonoBehaviour
{
    public string prefabName = "gamecomponents/_GameInstructions_Asset";
    public virtual void Start()
    {
        LoadObjects();
    }

    public virtual void LoadObjects()
    {
        // This runs before instantiation, so the unlock state is already current when the title
        // objects are created.
        ScoreData2.GetInstance().updateUnlockZones();
        string path = prefabName;
        DisplayQuality quality = QualityController.DefaultController().getQuality();
        GameObject component = (GameObject) Instantiate(Resources.Load(path));
        component.transform.parent = transform;
        NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "title");
    }

    public virtual void Main()
    {
    }
}
