using UnityEngine;

/// <summary>
/// Update is virtual and empty here, so a subclass can override it without calling this version.
/// </summary>
[System.Serializable]
public class BookGCButton : MonoBehaviour {
	
	// Update is called once per frame
	public virtual void Update() {
	}
}
