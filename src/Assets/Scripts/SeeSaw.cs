using UnityEngine;

[System.Serializable]
public class SeeSaw : MonoBehaviour {
	// Update is called once per frame
	public virtual void Update () {}
	
}
