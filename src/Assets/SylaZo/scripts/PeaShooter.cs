using System;
using UnityEngine;
/**
 PeaShooter is responsible for shooting the "Capture" balls. You can control a few
 parameters. This glues itself to an alternate camera, which is also responsible for the raycast. The levelsettings are 
 localized here so other scripts know how the timing for the active balls.
 
 The pea shooter also creates some basic sound.
 **/
[Serializable]
public class PeaShooter : MonoBehaviour
{
	
	private Camera cam;
	private LevelSettings levelSettings;
	
	// What to shoot
	protected GameObject bullet;
	private bool activated;
	
	private float ballDeathTime;
	private bool ballUseTime;
	
	private bool ballDieOnContact;
	
	public bool forceInActive=false;
	
	private HashArray balls = new HashArray();
	private int totalShots;
	
	private GameObject fingerPop;
	private bool useFingerPop;
	
	private bool useGrav=true; // Gravity gun

	public PeaShooter()
	{
		ballDeathTime = 4;
		ballUseTime = true;
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Find the alternate camera.
		GameObject go = GameObject.Find("_MainCamera");
		if(go != null){
			cam = go.camera;
			
			// Find level settings so we can set key vars.
			GameObject settings = GameObject.Find("_Settings");
			levelSettings = (LevelSettings)settings.GetComponent(typeof(LevelSettings));
			ballDeathTime = levelSettings.ballDeathTime;
			ballUseTime = levelSettings.ballUseTime;
			ballDieOnContact = levelSettings.ballDieOnContact;
		
			if(levelSettings.sceneType == SceneType.NAVIGATION)useGrav = false;
			else if(levelSettings.sceneType == SceneType.SELECT) forceInActive = true;
			
			// If balls won't expire based on time, schedulecleanup
			if(!ballUseTime)Invoke("cleanUp",1);
			
			// Use the level's default ball
			bullet = levelSettings.defaultBall;
			
			// Don't let the first touch register and create a ball automatically.
			Invoke("activatePeaShooter",0.25f);
		}
	}
	
	public virtual void setFingerPop (GameObject fpop)
	{
		fingerPop = fpop;
		useFingerPop = true;
	}
	
	public virtual int getTotalShots ()
	{
		return totalShots;
	}
	
	public virtual void activatePeaShooter ()
	{
		if(!forceInActive)activated = true;	
	}
	
	public virtual void OnDisable ()
	{
		CancelInvoke("cleanUp");
	}
	
	public virtual void cleanUp ()
	{
		if(balls.length>0){
			int len = balls.length;
			int j = 0;
			for(int i = 0;i<len;i++){
				Projectile p = balls.Get(j) as Projectile;
				
				if(p.transform.position.y< -10 ){
					balls.RemoveAt(j);
					p.forceDestroy();
				}else j++;
			}
		
		}
		Invoke("cleanUp",1);
	}
	
	public virtual void disableShooter ()
	{
		forceInActive = true;
		activated = false;
	}
	
	public virtual void enableShooter ()
	{
		forceInActive = false;
		activated = true;
	}
	
	/** 
	Called from a "player controler." This function listens for a touching ending which created a ball. This also makes the sound. 
	You can turn on fingerpop to create an alternate effect.
	**/
	public virtual void updateShooter (ProxyTouch[] remaining)
	{
		if(activated && cam!=null &&bullet!=null){
			foreach(ProxyTouch pt in remaining){
				ProxyTouchPhase  phase = pt.phase;
				if(phase == ProxyTouchPhase.Ended){
					Ray ray = cam.ScreenPointToRay(new Vector3(pt.position.x,pt.position.y,0));
				
					GameObject newBullet = (GameObject) Instantiate(bullet);
					Projectile p = newBullet.AddComponent(typeof(Projectile)) as Projectile;
					ConstantForce cf = newBullet.GetComponent(typeof(ConstantForce)) as ConstantForce;
					
					if(cf != null && !useGrav) cf.force = -Physics.gravity;
					p.LaunchMe(ray.origin,ray.direction,ballUseTime,ballDeathTime,ballDieOnContact);
				
					// Add a cool popping effect at the start of the gun (an stork away of collison) 
					if(useFingerPop){
						GameObject pop = (GameObject) Instantiate(fingerPop,ray.origin +ray.direction*3,Quaternion.AngleAxis(90,new Vector3(1,0,0)));
						pop = (GameObject) Instantiate(fingerPop,ray.origin +ray.direction*4,Quaternion.identity);
					}
				
					totalShots++;
				
					// ALright, Over a period of playtesting there were just too many balls getting stuck. I bet there is a bug in box2d 
					// at low speeds. Who knows. It lets the ball fly through the bottom allowing the ball to interact with invisible tesseract
					// It was just easier to periodically clean up.
				
					// Update, 1.1 now has velocity thresholds. I suspect this continuous sleep bug was noticed early on. Time to turn it off!
					if(!ballUseTime)	balls.Add(p);
					
				}
			}// each touch
		
		}// if activated
	}
}
