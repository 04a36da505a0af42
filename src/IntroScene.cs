using System;
using UnityEngine;
using System.Runtime.CompilerServices;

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
