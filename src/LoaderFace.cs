using System;
using UnityEngine;

[Serializable]
public class LoaderFace : MonoBehaviour
{
    public Renderer[] faces;

    public HashArray availFaces;

    public Renderer currentFace;

    public GameObject parentGo;

    public LoaderFace():
        base()
    {
    }

    public virtual void Start()
    {
        this.availFaces = new HashArray();
        foreach (Renderer face in this.faces)
        {
            face.enabled = false;
            this.availFaces.Add(face);
        }
        this.currentFace = this.availFaces.Get(0) as Renderer;
        this.currentFace.enabled = true;
        this.availFaces.RemoveAt(0);
        this.makeNextMove();
    }

    public virtual void makeNextMove()
    {
        int rand = UnityEngine.Random.Range(1, 6);
        switch (rand)
        {
        case 1:
            iTween.MoveFrom(this.parentGo, iTween.Hash(@"time", 0.7f, @"y", this.gameObject.transform.position.y + 0.8f, @"easetype", @"bounce"));
            iTween.PunchRotation(this.gameObject, iTween.Hash(@"x", 60, @"time", 0.6f));
            this.Invoke(@"makeNextMove", 1f);
            this.Invoke(@"makeNextFace", 0.3f);
            break;
        case 2:
            iTween.ShakeRotation(this.parentGo, iTween.Hash(@"y", 20, @"time", 0.5f));
            this.Invoke(@"makeNextMove", 1f);
            this.Invoke(@"makeNextFace", 0.3f);
            break;
        case 3:
            iTween.PunchRotation(this.gameObject, iTween.Hash(@"y", 60, @"time", 2));
            iTween.MoveFrom(this.parentGo, iTween.Hash(@"time", 0.7f, @"y", this.gameObject.transform.position.y + 0.8f, @"easetype", @"bounce"));
            this.Invoke(@"makeNextMove", 2.2f);
            this.Invoke(@"makeNextFace", 0.7f);
            break;
        case 4:
            iTween.RotateFrom(this.gameObject, iTween.Hash(@"y", 70, @"time", 0.9f, @"easeType", @"spring"));
            this.makeNextFace();
            this.Invoke(@"makeNextMove", 1.2f);
            break;
        case 5:
            iTween.RotateFrom(this.gameObject, iTween.Hash(@"y", -70, @"time", 0.9f, @"easeType", @"spring"));
            this.makeNextFace();
            this.Invoke(@"makeNextMove", 1.2f);
            break;
        default:
            iTween.MoveFrom(this.parentGo, iTween.Hash(@"time", 0.7f, @"y", this.gameObject.transform.position.y + 0.8f, @"easetype", @"bounce"));
            iTween.RotateBy(this.gameObject, iTween.Hash(@"y", 360, @"time", 0.6f));
            this.Invoke(@"makeNextMove", 1.2f);
            break;
        }
    }

    public virtual void makeNextFace()
    {
        int index = UnityEngine.Random.Range(0, this.availFaces.length);
        Renderer nextRend = this.availFaces.Get(index) as Renderer;
        this.availFaces.RemoveAt(index);
        this.availFaces.Add(this.currentFace);
        foreach (Renderer face in this.faces)
        {
            face.enabled = false;
        }
        this.currentFace = nextRend;
        this.currentFace.enabled = true;
        iTween.PunchRotation(this.currentFace.gameObject, iTween.Hash(@"z", 20, @"time", 0.6f));
    }

    public virtual void faceTimer()
    {
        float dem = UnityEngine.Random.Range(1f, 3f);
        this.Invoke(@"makeNextFace", dem);
    }

    public virtual void moveTimer()
    {
        float dem = UnityEngine.Random.Range(1f, 1.3f);
        this.Invoke(@"makeNextMove", dem);
    }

    public virtual void Main()
    {
    }
}
