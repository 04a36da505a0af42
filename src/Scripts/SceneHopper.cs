/*
 * Forwards a requested scene name to the scene navigator, which loads that scene.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SceneHopper : MonoBehaviour
{
    public SceneHopper()
    {
    }

    public virtual void QueueNextScene(string sceneName)
    {
        SceneNavigator.GetInstance().loadScene(sceneName);
    }

    public virtual void Main()
    {
    }
}
