/*
 * Runs a scripted pointer intro with iTween: the object glides left and then back, Update steers
 * the view from the hand's x position meanwhile, and allowShots then hands rotation back to
 * ThumbSlider and enables the shooter.
 */
using UnityEngine;

public class PointerHelper : MonoBehaviour {

	public Transform handTransform;
	public ThumbSlider viewController;
	public PeaShooter peaShooter;
	
	private bool isInControl = true;
	
	
	public virtual void Start () {
		
		GameObject shooterObject = GameObject.Find("_LevelShooter");
		if( shooterObject == null ){
			shooterObject = new GameObject("_LevelShooter");
			peaShooter = shooterObject.AddComponent("PeaShooter") as PeaShooter;
		}else{
			peaShooter = shooterObject.GetComponent(typeof(PeaShooter)) as PeaShooter;
		}
		
		peaShooter.disableShooter();
		
		// Each oncomplete name is sent to this object as a message, so pingPong runs after this
		// move and allowShots after that one.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -7.9f, "delay", 1.5f, "time", 1.3f, "oncomplete", "pingPong", "easetype", "easeOutQuad"));
		
	}
	
	public virtual void pingPong(){
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 3.0f, "time", 1.3f, "delay", 0.85f, "oncomplete", "allowShots", "easetype", "easeInQuad"));
	}
	
	public virtual void allowShots(){
		isInControl = false;
		viewController.setSpinStyle( SpinStyle.ROTATE_X );
		peaShooter.enableShooter();
		this.gameObject.active = false;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if( isInControl ){
			// A hand x of 3.3 gives 0 degrees, and x -7.9, the left tween target, gives -90.
			float rot = -90*(handTransform.position.x - 3.3f)/-11.2f;
			
			viewController.forceXRotate(rot);
			
		}
		
	}
}
