/*
 * Flies a star from a given start point to targetLoc over two seconds while growing it to 1.23
 * scale, then destroys it soon after the move ends.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BadStarDisplay : MonoBehaviour {
    public Vector3 targetLoc;
    public Vector3 startLoc;
    public virtual void initialize(Vector3 start) {
        startLoc = start;
        transform.position = start;
        var args = new Hashtable();
        args["time"] = 2f;
        args["position"] = targetLoc;
        // iTween calls finishme by name when the move completes, so renaming that method breaks
        // the cleanup.
        args["onComplete"] = "finishme";
        args["easeType"] = "easeInExpo";
        iTween.MoveTo(gameObject, args);
        var args2 = new Hashtable();
        args2["time"] = 2f;
        args2["x"] = 1.23f;
        args2["y"] = 1.23f;
        args2["z"] = 1.23f;
        args2["easeType"] = "easeOutExpo";
        iTween.ScaleTo(gameObject, args2);
    }
    public virtual void finishme() {
        Destroy(gameObject, 0.1f);
    }
}
