/*
 * On start, reports to the scene navigator that the loading scene is complete, in the same way as
 * SceneHopperBegin.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SceneHopperHelper : MonoBehaviour
{
    public SceneHopperHelper()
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
