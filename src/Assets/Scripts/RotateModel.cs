using UnityEngine;

[System.Serializable]
public class RotateModel : MonoBehaviour {
	public float speedFactor = 1;
	public Vector3 rAxis = new Vector3(0,1,0);
	private Transform trans;
	// Use this for initialization
	public virtual void Start () {
		trans =transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		trans.RotateAround(trans.position,rAxis, Time.deltaTime*speedFactor);
	}
}
