/*
 * Turns touch drags and arrow or A/D keys into camera motion. init reads LevelSettings from
 * `_Settings`, picks a SpinStyle, and captures the camera's offset from the view location and its
 * starting rotation. Rotate styles orbit the camera about world Y through the view location.
 * SLIDE_X pans the camera along x and, on release, snaps it to one of slideItemMax+1 items
 * slideItemDist apart, reporting the 1-based item to a NavigationController when one is set.
 */
using UnityEngine;

/// <summary>
/// ROTATE_XY acts like ROTATE_X here, while ROTATE_ASPECT and NONE leave touches without effect.
/// </summary>
public enum SpinStyle {ROTATE_X, ROTATE_ASPECT, ROTATE_XY, SLIDE_X, NONE}

public class ThumbSlider : InteractiveGameObject{
	private Transform rotationTarget;
	private float dragX;
	private Quaternion captureRotation;
	private LevelSettings levelSettings;
	private Vector3 displacement;
	public float viewRotation;
	private float lastRotation;
	
	private bool useLimit;
	private float limitAngle = 10;
	private float screenDragWidth = 640;
	
	private SpinStyle spinStyle = SpinStyle.ROTATE_X;
	
	private int slideItem;
	public int slideItemMax = 2;
	private float slideItemDist = 16;
	private bool isSliding;
	private float currentSlideLoc;
	
	/// <summary>
	/// Drag pixels times this factor are measured against a 640-wide reference, for example 0.5 on
	/// a 1280-pixel screen.
	/// </summary>
	private float screenFactor = 1;
	
	private bool hasNavResponsibility = false;
	
	
	private NavigationController navController;
	
	private bool isStarted = false;
	
	
	
	
	public override void Awake(){
	}
	
	// Use this for initialization
	public override void Start(){
		init();
	}
	
	
	public virtual void init() {
		// Runs once, whether Start or setNavigationControl calls it first.
		if( !isStarted ){
			screenFactor = screenDragWidth/Screen.width;
			GameObject settingsObject = GameObject.Find("_Settings");
			levelSettings = (LevelSettings)settingsObject.GetComponent(typeof(LevelSettings));
			
			if( !levelSettings.forceSpinStyle ){
				switch( levelSettings.sceneType ){
				case SceneType.NAVIGATION: spinStyle = SpinStyle.SLIDE_X; break;
				case SceneType.LEVEL: spinStyle = SpinStyle.ROTATE_X; break;
				case SceneType.INTRO: spinStyle = SpinStyle.NONE; break;
				case SceneType.SELECT: spinStyle = SpinStyle.ROTATE_X; break;
				}
			}else{
				spinStyle = levelSettings.spinStyle;
			}
			
			Vector3 ownPosition = transform.position;
			ownPosition.y -= 100;
			transform.position = ownPosition;
			
			useLimit = levelSettings.limitRotation;
			limitAngle = levelSettings.limitAngle;
			
			rotationTarget = levelSettings.getCameraTransform();
			// The camera position minus the view location is the arm that the rotate styles spin
			// around the view location.
			displacement = -levelSettings.getViewLocation() + rotationTarget.position;
			captureRotation = rotationTarget.rotation;
			
			base.Start();
			isStarted = true;
		}
	}
	
	public virtual void setNavigationControl(GameObject nav){
		
		init();
		
		hasNavResponsibility = true;
		
		navController = nav.GetComponent(typeof(NavigationController)) as NavigationController;
		
		// Without a NavigationController, finishTouch skips setCurrentView.
		if( navController == null ) hasNavResponsibility = false;
		
	}
	
	public virtual void setSpinStyle(SpinStyle spin){
		spinStyle = spin;
	}
	
	public override void onBeginTouch(InteractionObject io){
		Vector2 touchLocation = io.evt.position;
		dragX = touchLocation.x;
		// In rotate styles dragX stays at the touch start, so each update is an absolute offset
		// from lastRotation.
		lastRotation = viewRotation;
	}
	
	public virtual void updateRotation(InteractionObject io){
		switch( spinStyle ){
		case SpinStyle.ROTATE_X: rotateX(io); break;
		case SpinStyle.ROTATE_XY: rotateX(io); break;
		case SpinStyle.SLIDE_X: slideX(io); break;
		case SpinStyle.NONE: break;
		}
	}
	
	public virtual void slideX(InteractionObject io){
		
		// A drag cancels any running snap tween, and isSliding stays set until endSlide.
		if( isSliding) iTween.Stop(rotationTarget.gameObject);
		
		Vector2 touchLocation = io.evt.position;
		// For example, a 100-pixel drag on a 640-wide screen gives 110, applied as 110/25 = 4.4
		// world units.
		float dif = (-dragX + touchLocation.x)*1.1f*screenFactor;
		
		float loc = rotationTarget.position.x + dif/25;
		// With the defaults (16 spacing, slideItemMax 2), this clamps x between 4.8 and -36.8,
		// which allows 0.3 of an item of overshoot at each end.
		loc = loc <= slideItemDist*0.3f ? loc : slideItemDist*0.3f;
		loc = loc >= -slideItemMax*slideItemDist-slideItemDist*0.3f ? loc : -slideItemMax*slideItemDist-slideItemDist*0.3f;
		
		
		rotationTarget.position = new Vector3(loc, rotationTarget.position.y, rotationTarget.position.z);
		
		dragX = touchLocation.x;
		
	}
	
	public virtual void forceSlideX(int i){
		// i is 1-based: item i rests at x = -(i-1)*16, and the tween takes one second per 16 units
		// travelled.
		int targLoc = i - 1;
		
		float dist = -rotationTarget.position.x - targLoc*slideItemDist;
		
		dist = dist >= 0 ? dist : -dist;
		
		if( rotationTarget != null ){
			isSliding = true;
			iTween.MoveTo(rotationTarget.gameObject, iTween.Hash("x", -targLoc*slideItemDist, "time", dist/16));
		}
	}
	
	public virtual void finishTouch(InteractionObject io){
		switch( spinStyle ){
		case SpinStyle.ROTATE_X: break;
		case SpinStyle.ROTATE_XY: break;
		case SpinStyle.SLIDE_X:{
			// For example, x -20 gives -1.25, which rounds to -1 and becomes item 1 after the sign
			// flip and the clamp to 0..slideItemMax; it reports view 2 and snaps to x -16 in 4/16
			// = 0.25 s.
			int slideLoc = (int)Mathf.Round(rotationTarget.position.x/slideItemDist);
			slideLoc = -slideLoc;
			slideLoc = slideLoc >= 0 ? slideLoc <= slideItemMax ? slideLoc : slideItemMax : 0;
			
			
			if( hasNavResponsibility ) navController.setCurrentView(slideLoc + 1);
			
			float dist = -rotationTarget.position.x - slideLoc*slideItemDist;
			
			dist = dist >= 0 ? dist : -dist;
			
			
			// No tween starts when the camera already sits on the item.
			if( dist != 0 ){
				isSliding = true;
				iTween.MoveTo(rotationTarget.gameObject, iTween.Hash("x", -slideLoc*slideItemDist, "time", dist/16));
				
				
			}
			
			break;
		}
		case SpinStyle.NONE: break;
		}
			
	}
		
	public virtual void endSlide(){
		isSliding = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		switch( spinStyle ){
		case SpinStyle.ROTATE_X:{
				
				// Keys turn the view at 80 degrees per second, and only in ROTATE_X; left adds to
				// the angle and right subtracts.
				if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)){
					addXRotate(80*Time.deltaTime);
					
				}
				if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)){
					addXRotate(-80*Time.deltaTime);
				}
				
				break;
				
			}
		case SpinStyle.SLIDE_X:{
				
				break;
				
			}
		}
	}
	
	public virtual void forceXRotate(float deg){
		
		float degreeChange = deg;
		
		viewRotation = degreeChange;
		
		Vector3 v = levelSettings.getViewLocation();
		Vector3 dsp = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0)) * displacement;
		rotationTarget.position = v + dsp;
		
		rotationTarget.rotation = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0)) * captureRotation;
		
	}
	
	public virtual void addXRotate(float deg){
		
		lastRotation = viewRotation;
		
		float degreeChange = 0;
		
		if(useLimit){
			degreeChange = deg;
			viewRotation = lastRotation + degreeChange;
			viewRotation = viewRotation >= -limitAngle ? viewRotation : -limitAngle;
			viewRotation = viewRotation <= limitAngle ? viewRotation : limitAngle;
		}
		else{
			degreeChange = deg;
			viewRotation = lastRotation + degreeChange;
		}
		
		// Wraps by a single 360 step, so the angle stays within -360..360 as long as one change is
		// under 360 degrees.
		viewRotation = viewRotation <= 360 ? viewRotation : viewRotation - 360;
		viewRotation = viewRotation >= -360 ? viewRotation : viewRotation + 360;
		
		Vector3 v = levelSettings.getViewLocation();
		Vector3 dsp = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0)) * displacement;
		rotationTarget.position = v + dsp;
		
		rotationTarget.rotation = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0)) * captureRotation;
		
	}
	
	public virtual void rotateX(InteractionObject io){
		Vector2 touchLocation = io.evt.position;
		float dif = -dragX + touchLocation.x;
		float degreeChange = 0;
		
		if(useLimit){
			// With the limit on, a drag across the full screen width sweeps 2*limitAngle; for
			// example, half of a 1000-pixel screen gives 10 degrees when limitAngle is 10. Without
			// the limit, a full width is 180 degrees.
			degreeChange = 1*(limitAngle*2/Screen.width)*dif;
			viewRotation = lastRotation + degreeChange;
			viewRotation = viewRotation >= -limitAngle ? viewRotation : -limitAngle;
			viewRotation = viewRotation <= limitAngle ? viewRotation : limitAngle;
		}
		else{
			degreeChange = 1*(180f/Screen.width)*dif;
			viewRotation = lastRotation + degreeChange;
		}
		
		viewRotation = viewRotation <= 360 ? viewRotation : viewRotation - 360;
		viewRotation = viewRotation >= -360 ? viewRotation : viewRotation + 360;
		
		Vector3 v = levelSettings.getViewLocation();
		// Rotating both the arm and the captured rotation by the same angle orbits the camera and
		// keeps its facing relative to the centre.
		Vector3 dsp = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0)) * displacement;
		rotationTarget.position = v + dsp;
		
		rotationTarget.rotation = Quaternion.AngleAxis(viewRotation, new Vector3(0,1,0)) * captureRotation;
	}
	
	public override void onMoveTouch(InteractionObject io){
		updateRotation(io);
	}
	
	public override void onStationaryTouch(InteractionObject io){
		updateRotation(io);
	}
	
	public override void onEndTouch(InteractionObject io){
		updateRotation(io);
		finishTouch(io);
	}
	
	public override void onCancelTouch(InteractionObject io){
		updateRotation(io);
		finishTouch(io);
	}
	
}
