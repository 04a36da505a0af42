/*
 * Turns the object in steps: it waits pauseTime seconds, then spins rotationAmount degrees around
 * rAxis over spinTime seconds, and repeats. Start registers the object with UpdateCenter and
 * DestroyMe removes it. performUpdate moves the cycle along, and passTime marks when the current
 * phase began.
 */
using UnityEngine;

[System.Serializable]
public class IntervalRotation : MonoBehaviour {
	public Vector3 rAxis = new Vector3(0,1,0);
	public float initialDelay = 0.0f;
	public float pauseTime = 3.0f;
	public float spinTime = 0.2f;
	public float rotationAmount = -180.0f;
	public bool forceUpRot = false;
	private float lastRot = 0.0f;
	private float startRot = 0.0f;
	private float passTime;
	private Transform trans;
	private bool rotating = false;
	// Use this for initialization
	public virtual void Start () {
		if(forceUpRot)
			rAxis = transform.up;
		trans =transform;
		// Setting passTime in the future makes diffTime negative at first, so the first pause
		// lasts initialDelay longer.
		passTime = Time.time+initialDelay;
		UpdateCenter.DefaultCenter().addUpdateObject(gameObject);
	}
	public virtual void DestroyMe(){
		UpdateCenter.DefaultCenter().removeUpdateObject(gameObject);
	}
	
	public virtual void performUpdate () {
		float diffTime = Time.time - passTime;
		float t = 0.0f;	
		if(rotating){
			t = diffTime/spinTime;
			if(t>=1){
				t=1.0f;
			}
			// Only the change since the last frame is applied. For example, with rotationAmount
			// -180, t=0.5 gives a total of -90.
			trans.RotateAround(trans.position,rAxis, -lastRot+ startRot +rotationAmount*t);
			lastRot = startRot+ rotationAmount*t;
			// Clamping t to exactly 1 makes the last frame finish the whole turn and start a new
			// pause.
			if(t==1.0f){
				rotating = false;
				lastRot = 0.0f;
				passTime = Time.time;
			}
		}else{
			t = diffTime/pauseTime;
			if(t>=1)
			{
				rotating = true;
				passTime = Time.time;
			}
		}
	}
}
