/*
 * Loads the interface prefab as a child of this object and also loads a book display prefab. It
 * then posts OnResourceLoaded tagged "interface".
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GameInterfaceProxy : MonoBehaviour
{
    public string prefabName = "gamecomponents/_GameInstructions_Asset";
    public string bookPrefab = "gamecomponents/_GameBookDisplay_Asset";
    public bool skipLoad = false;
    public virtual void Start()
    {
        // When skipLoad is set, nothing is instantiated, but the notification is still posted so
        // listeners receive the "interface" signal either way.
        if(skipLoad) NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "interface");
		else LoadObjects(); 
    }

    public virtual void LoadObjects()
    {
        string path = prefabName;
        GameObject component = (GameObject) Instantiate(Resources.Load(path));
        component.transform.parent = transform;
        // This instance is never parented, so it stays at the scene root under the fixed name set
        // below.
        GameObject bookComponent = (GameObject) Instantiate(Resources.Load(bookPrefab));
        bookComponent.name = "GameOverBookDisplay";
        NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnResourceLoaded", "interface");
    }

    public virtual void Main()
    {
    }
}
