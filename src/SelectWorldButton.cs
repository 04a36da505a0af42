using System;
using UnityEngine;

[Serializable]
public class SelectWorldButton : InteractiveGameObject
{
    public int destination;

    public SelectWorldButton():
        base()
    {
        this.destination = 1;
    }

    public override void onBeginTouch(InteractionObject io)
    {
    }

    public override void Main()
    {
    }
}
