/*
 * On start, tells the scene navigator that the loading scene has finished loading.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SceneHopperBegin : MonoBehaviour
{
    public SceneHopperBegin()
    {
    }

    public virtual void Start()
    {
        SceneNavigator.GetInstance().loadingSceneComplete();
    }

    public virtual void Main()
    {
    }
}
