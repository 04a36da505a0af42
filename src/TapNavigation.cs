/*
 * Drives a pop-in navigation hint. Hidden at start, it scales up with a wobble once waitDelay
 * seconds pass, shrinks when the PeaShooter reports a new shot total, and repeats the pop-in every
 * waitDelay while it stays shown. Tweens never overlap, because forceShow and forceHidden do
 * nothing while animating is set, and completeShow and completeHide clear that flag.
 */
using UnityEngine;

public class TapNavigation : MonoBehaviour {
	public float waitDelay = 3;

	private bool isHidden = false;
	private bool animating = false;
	private float lastHide;

	public PeaShooter peaShooter;
	
	public int lastTotal;
	// Use this for initialization
	public virtual void Start () {
		GameObject shooterObject = GameObject.Find("_LevelShooter");
		peaShooter = shooterObject.GetComponent(typeof(PeaShooter)) as PeaShooter;
		lastHide = Time.time;
		isHidden = true;
		renderer.enabled = false;
		// Starts shrunk, so the first forceShow grows it from 0.1 to full size.
		iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.1f, "scale", new Vector3(0.1f,0.1f,0.1f)));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(  !isHidden ){
			if( lastTotal != peaShooter.getTotalShots() ){
				forceHidden();
				lastTotal =  peaShooter.getTotalShots();
				
			}
			
			
			if( Time.time - lastHide > waitDelay ) forceShow();
		}
		else{
			// lastHide is set by completeShow and completeHide, so the delay counts from the end
			// of the last tween.
			if( Time.time - lastHide > waitDelay ) forceShow();
		}
	}
	
	public virtual void forceShow(){
		if( !animating ){
			renderer.enabled = true;
			iTween.ScaleTo(gameObject, iTween.Hash("time", 0.4f, "scale", new Vector3(1,1,1), "oncomplete", "completeShow"));
			iTween.PunchRotation(gameObject, iTween.Hash("time", 1.4f, "z", -50));
			animating = true;
		}
	}
	
	public virtual void forceHidden(){
		if( !animating ){
			iTween.ScaleTo(gameObject, iTween.Hash("time", 0.4f, "scale", new Vector3(0.1f,0.1f,0.1f), "oncomplete", "completeHide"));
			iTween.PunchRotation(gameObject, iTween.Hash("time", 0.4f, "z", 180));
			animating = true;
		}
	}
	
	public virtual void completeShow(){
		animating = false;
		isHidden = false;
		lastHide = Time.time;
	}
	
	public virtual void completeHide(){
		animating = false;
		renderer.enabled = false;
		isHidden = true;
		lastHide = Time.time;
	}
}
