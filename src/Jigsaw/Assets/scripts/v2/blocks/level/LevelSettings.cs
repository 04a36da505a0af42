using UnityEngine;

[System.Serializable]
public class LevelSettings : MonoBehaviour
{
	

	public string levelTitle = "";
	public Vector3 startGravity = new Vector3(0,-9.81f,0);
	public GameObject defaultBall;
	public bool usePointAtTransform = true;
	public Vector3 pointAtLocation = new Vector3(0,0,0);
	public Transform pointAtTransform;
	public Transform interactiveViewTransform;

	public bool limitRotation;
	public float limitAngle=10;

	public bool isLevelDisplay;//launch instructions and completion screen	
	public int levelWorld = 1;
	public float ballDeathTime = 4.0f;
	public bool ballUseTime = true;
	public bool ballDieOnContact=false;

	public SceneType sceneType = SceneType.LEVEL;

	public bool forceSpinStyle;
	public SpinStyle spinStyle = SpinStyle.ROTATE_X;

	public bool useMainSceneRayCast = false;

	//more console like behavior
	public bool forceShowInstructions=false;//forces the instructions of the level to show when starting;
	public bool forceCheckMovementForComplete = true;//force checking of movement to see if the level is complete.  By default, when no blocks are moving, the game is also checked for completion.  If this is enabled, a final final check is made when the ball  stops moving.  This works in tandem with other completion checks.
												//great when the ball doesn't activate the switches, but the main requirement for level success.


	public virtual Vector3 getViewLocation()
	{

		// The transform wins only when it is assigned and usePointAtTransform is set; otherwise
		// the fixed pointAtLocation is used, so clearing either falls back to it.
		if(pointAtTransform != null && usePointAtTransform)
			return pointAtTransform.position;
		else
			return pointAtLocation;
	}

	public virtual Transform getCameraTransform()
	{
		// Returns null when no interactiveViewTransform is assigned in the inspector, so callers
		// must handle that.
		return interactiveViewTransform;
	}



}
