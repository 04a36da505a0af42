using System;
using UnityEngine;

[Serializable]
public class TweenCamera : MonoBehaviour
{
    public TweenCamera():
        base()
    {
    }

    public virtual void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash(@"delay", 5f, @"position", new Vector3(0.03f, 13f, -0.05f), @"time", 0.7f, @"easetype", @"easeOutSine"));
        iTween.RotateTo(this.gameObject, iTween.Hash(@"delay", 5f, @"rotation", new Vector3(90f, 180f, 0f), @"time", 0.5f, @"easetype", @"easeOutSine"));
    }

    public virtual void Main()
    {
    }
}
