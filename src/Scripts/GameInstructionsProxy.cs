/*
 * Instantiates a prefab from Resources as a child of this object, then posts an OnResourceLoaded
 * notification tagged "instructions".
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameInstructionsProxy : MonoBehaviour
{
    public string prefabName = "gamecomponents/_GameInstructions_Asset";
    /// <summary>
    /// Start is empty, so nothing loads until something else calls LoadObjects.
    /// </summary>
    public virtual void Start()
    {
    }

    public virtual void LoadObjects()
    {
        string path = prefabName;
        DisplayQuality quality = QualityController.DefaultController().getQuality();
        GameObject component = (GameObject) Instantiate(Resources.Load(path));
        component.transform.parent = transform;
        NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "instructions");
    }

    public virtual void Main()
    {
    }
}
