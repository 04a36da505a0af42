/*
 * Scrolls a set of sky materials and drives parallax children from a wind-driven rotation,
 * combined with a thumb slider's view angle when one is found. Awake clones the background plane
 * 100 units to each side, registers for OnStartGameReady and applies first texture offsets.
 * OnStartGameReady then finds the main camera, the slider and the ParalaxObject children.
 * updateSkyCamera is not a Unity message, so other code must call it, and paralaxList stays null
 * until OnStartGameReady has run.
 */
using UnityEngine;

[System.Serializable]
public class SkyCamera : MonoBehaviour {

	public	Transform		bgCamera;
	public	Transform		skyRotation;
	private Transform		mainCamera;
	public	Material[]		materials;
	public	Vector2[]		displace;
	public	Vector2[]		offset;
	private float			rot;
	public	float			wind = 1;
	public	bool			bgUseWind = true;
	public	float			bgWindScale;
	public	ThumbSlider		thumbSlider;
	private float			lastDisp;
	private Component[]		paralaxList;
	private float			displaceShift;
	private bool			setFirst;
	public	GameObject		bgPlane;
	
	public virtual void Awake() {
		if(bgPlane == null) {
			bgPlane=GameObject.Find("bgPlane");
		}

		// Copies are placed at x -100 and +100 from the original, with the same rotation.
		GameObject tempWalkLeft=(GameObject)Instantiate(bgPlane, bgPlane.transform.position+new Vector3(-100, 0, 0), bgPlane.transform.rotation);
		GameObject tempWalkRight=(GameObject)Instantiate(bgPlane, bgPlane.transform.position+new Vector3(100, 0, 0), bgPlane.transform.rotation);
 
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject,"OnStartGameReady");
		
		int len=materials.Length;
		// materials, displace and offset share the same index, so displace and offset need at
		// least as many entries as materials.
		for(int i=0;i<len;i++) {
			offset[i]=offset[i]+Time.deltaTime*(displace[i]);
			// Each axis is folded back by one into 0 to 1: 1.2 becomes 0.2 and -0.3 becomes 0.7.
			offset[i].x=(offset[i].x<=1 ? offset[i].x : offset[i].x-1);
			offset[i].x=(offset[i].x>=0 ? offset[i].x : offset[i].x+1);
			offset[i].y=(offset[i].y<=1 ? offset[i].y : offset[i].y-1);
			offset[i].y=(offset[i].y>=0 ? offset[i].y : offset[i].y+1);
			
			Vector2 tempOffset=offset[i];
			materials[i].mainTextureOffset=tempOffset;
			
		}
	}
	
	public virtual void OnStartGameReady() {
		GameObject tempGo=GameObject.Find("_MainCamera");
		mainCamera=tempGo.transform;
		
		if(skyRotation == null) {
			skyRotation=bgCamera;
		}
		
		if(thumbSlider == null) {
			GameObject tempThumbSliderObject=GameObject.Find("ThumbSliderObject");
			if(tempThumbSliderObject !=null) {
				thumbSlider=tempThumbSliderObject.GetComponent(typeof(ThumbSlider)) as ThumbSlider;
			}
		}
		
		paralaxList=gameObject.GetComponentsInChildren(typeof(ParalaxObject), true);
	}
	
	public virtual void setMainCamera(Transform cam) {
		mainCamera=cam;
	}
	
	public virtual void updateSkyCamera() {
		// rot grows by wind degrees per second and drops by 360 once above it, so 361.5 becomes
		// 1.5.
		rot+=wind*Time.deltaTime;
		rot=(rot<=360 ? rot : rot-360);
		
		// displaceAmount is in turns: with bgWindScale 0.5, rot 90 and a slider viewRotation of
		// 180 it is (45+180)/360 = 0.625, adding 2.5 to each texture x offset.
		float displaceAmount=0;
		if(thumbSlider != null) {
			if(bgUseWind) {
				displaceAmount=(rot*bgWindScale+thumbSlider.viewRotation)/360;
			} else {
				displaceAmount=(thumbSlider.viewRotation)/360;
			}
		} else {
			if(bgUseWind) {
				displaceAmount=rot*bgWindScale/360;
			}
		}
		
		for(int i=0;i<materials.Length;i++) {
			offset[i]=offset[i]+Time.deltaTime*(displace[i]);
			offset[i].x=(offset[i].x<=1 ? offset[i].x : offset[i].x-1);
			offset[i].x=(offset[i].x>=0 ? offset[i].x : offset[i].x+1);
			offset[i].y=(offset[i].y<=1 ? offset[i].y : offset[i].y-1);
			offset[i].y=(offset[i].y>=0 ? offset[i].y : offset[i].y+1);
			
			Vector2 tempOffset=offset[i];
			// The wind and slider shift is added after wrapping and not stored back in offset, so
			// it does not accumulate between calls.
			tempOffset.x=tempOffset.x+displaceAmount*4;
			materials[i].mainTextureOffset=tempOffset;
			
		}

		// With a slider, parallax children get the view angle and wind as fractions of a turn;
		// without one they get 0 for the view part and are skipped while paralaxList is still
		// null.
		if(thumbSlider != null) {
			foreach(Component skyObject in paralaxList) {
				ParalaxObject paralax=skyObject as ParalaxObject;
				paralax.updateParalax(thumbSlider.viewRotation/360, rot/360);
			}
		} else if(paralaxList != null) {
			foreach(Component skyObject in paralaxList) {
				ParalaxObject paralax=skyObject as ParalaxObject;
				paralax.updateParalax(0, rot/360);
			}
		}
		
		lastDisp=displaceAmount;
	}
}
