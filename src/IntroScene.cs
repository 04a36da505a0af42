using System;
using UnityEngine;

[Serializable]
public class IntroScene : MonoBehaviour
{
    public IntroScene():
        base()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void gonav()
    {
    }

    public virtual void Main()
    {
    }
}
