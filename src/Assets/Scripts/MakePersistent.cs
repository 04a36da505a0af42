using UnityEngine;

[System.Serializable]
public class MakePersistent : MonoBehaviour {
	// Use this for initialization
	public virtual void Start () {
	}
}
