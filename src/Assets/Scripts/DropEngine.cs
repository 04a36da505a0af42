/*
 * Runs the falling-ball scene: tilt pushes the ball sideways while a holder descends at a fixed
 * speed and the shelf maker recycles shelves against it. Awake raises gravity, takes the current
 * tilt as neutral and subscribes to OnGameOver. Update reads the calibrated tilt, FixedUpdate
 * turns it into a clamped force, and LateUpdate moves the holder and aims the camera.
 */
using UnityEngine;

[System.Serializable]
public class DropEngine : InteractiveScene
{
	public ShelfMaker shelfMaker;
	public DropObject dropObject;
	public ConstantForce cf;
	public Transform holder;
	public Transform ball;
	public Rigidbody rb;
	private float fall;
	private float newfollowLoc;
	private Vector3 accel;
	private float lastBall;
	public GameObject lookTrans;
	
	private Matrix4x4 calibrationMatrix;
	
	public  override void Awake ()
	{
		fall = 2;
		lookTrans = new GameObject("looktrans");
		Vector3 gravity = Physics.gravity;
		gravity.y = -60;
		Physics.gravity = gravity;
		lastBall = ball.position.y;
		// Called in Awake, so whatever tilt the device has at load becomes the zero point.
		calibrateAccelerometer();
		base.Awake();
		
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject,"OnGameOver");
		
		
	}
	
	public  virtual void OnGameOver ()
	{
		Debug.Log("game over");
		var nextScene = "GeekClassicsGameOver";
		var sceneHopper = GameObject.Find("SceneHopper");
		if (sceneHopper != null)
		{
			sceneHopper.SendMessage("QueueNextScene", nextScene);
		}
		else
		{
			Application.LoadLevel(nextScene);
		}
	}
	
	public  override void StartPostLoad ()
	{
		base.StartPostLoad();
	}
	
	public  override void StartGameReady ()
	{
		base.StartGameReady();
	}
	
	public  override void Update ()
	{
		accel = processAccelerometer();
		shelfMaker.redraw(newfollowLoc);
		base.Update();
		
		
		
	}
	
	public  override void FixedUpdate ()
	{
		float x = accel.x;
		float y = accel.y;
		float z = accel.z;
		float lim = 0.4f;
		// Clamps x to [-0.4, 0.4]; e.g. 0.7 becomes 0.4, so the sideways force never exceeds 0.4 ×
		// mass × 160.
		x = x <= lim ? x : lim;
		x = x >= -lim ? x : -lim;
		y = y <= lim ? y : lim;
		y = y >= -lim ? y : -lim;
		if(rb.IsSleeping()){
			rb.WakeUp();
		}
		rb.AddForce(-x * rb.mass * 160,0 ,0);
		base.FixedUpdate();

	}
	
	public  override void LateUpdate ()
	{
		// newfollowLoc starts at 0 and drops 2 units per second; at 60 fps that is about 0.033 per
		// frame.
		newfollowLoc -= fall * Time.deltaTime;
		Vector3 holderPosition = holder.position;
		holderPosition.y = newfollowLoc;
		holder.position = holderPosition;
		lastBall = ball.position.y;
		Vector3 lookPosition = lookTrans.transform.position;
		// The camera target sits at 30% of the ball's x, at the camera's own height and at z = 0,
		// so the view turns only partway toward the ball.
		lookPosition.x = ball.position.x * 0.3f;
		lookTrans.transform.position = lookPosition;
		lookPosition = lookTrans.transform.position;
		lookPosition.y = mainCamera.position.y;
		lookTrans.transform.position = lookPosition;
		lookPosition = lookTrans.transform.position;
		lookPosition.z = 0;
		lookTrans.transform.position = lookPosition;
		mainCamera.LookAt(lookTrans.transform,new Vector3(0,1,0));
		base.LateUpdate();
	}
	
	
	
	
	public  virtual Vector3 processAccelerometer ()
	{
		Vector3 tempVec;
		
		// get the smoothed data from the accelerometer
		tempVec = Input.acceleration;
		
		// then normalize is in to a Unit vector for simplicity
		tempVec.Normalize();
		
		// return the vector after normalized, rotated by the calibration
		return getAccelerometer(tempVec);
	}
	
	public  virtual void calibrateAccelerometer ()
	{
		var wantedDeadZone = Input.acceleration;
		print("deadzone :" + wantedDeadZone.x + " " + wantedDeadZone.y + " " + wantedDeadZone.z);
		createCalibrationMatrix(wantedDeadZone);
	}
	
	public  virtual void createCalibrationMatrix (Vector3 wantedDeadZone)
	{
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0,0,-1),wantedDeadZone);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero,rotateQuaternion,new Vector3(1,1,1));
		// Inverting the rotation that maps (0,0,-1) onto the rest tilt means the rest tilt later
		// maps back to (0,0,-1), giving zero x and y.
		calibrationMatrix = matrix.inverse;
	}
	
	public  virtual Vector3 getAccelerometer (Vector3 accelerator)
	{
		Vector3 accel;
		accel = calibrationMatrix.MultiplyVector(accelerator);
		return accel;
	}
	
}
