using System;
using UnityEngine;

[Serializable]
public class LevelNames : MonoBehaviour
{
    public string[] levelNames;

    public string firstOfNext;

    public LevelNames():
        base()
    {
        this.firstOfNext = @"secondSet1";
    }

    public virtual void Main()
    {
    }
}
