/*
 * Gives a block a face built in code, with two eye sprites and a mouth sprite on a child
 * FaceModel, that changes expression on its own timer, plays voice sounds and turns toward the
 * gun. Awake creates the face holder and Start picks the first sprites, builds the mesh, spawns a
 * sound prefab as a child and schedules updateFace, which then keeps rescheduling itself with
 * Invoke. A ball hit cancels that pending call, shows a hit pose and schedules it again. Sprite
 * ids are offsets: an eye id comes from a small set, the other eye is that id plus eyeTotal, and
 * mouths start at twice eyeTotal.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Monster block. Overrides BlockBase
/// </summary>
[System.Serializable]
public class MonsterBlock : BlockBase
{
	/// <summary>
	/// The material to use for the new face. This face is createdin the code. For some reason, 
	/// when the face was built into the model, lighting would sometimes make the face see through.
	/// </summary>
	public Material material;
	/// <summary>
	/// Sprite handles are stored so updateFaceSprites can change their ids later; the E fields hold
	/// the ids chosen for the next update.
	/// </summary>
	protected FaceModel faceModel;
	protected SpriteDefinition leftEyeSprite,rightEyeSprite,mouthSprite;
	protected int mouthE,leftE,rightE;
	/// <summary>
	/// Last face angle applied, so the face is only re-rotated and punched when the angle changes.
	/// </summary>
	private float lastRot;
	private SoundDescription voiceSounds;
	public double eyeScale = 1;
	public double mouthScale = 1;
	public Vector3 leftEyePos = new Vector3(0.7f,1.3f, 1.52f);
	public Vector3 rightEyePos = new Vector3(-0.7f,1.3f,1.52f);
	public Vector3 mouthPos = new Vector3(0,-0.3f,1.52f);
	public bool useRotation = true;
	public bool useRandomScale = false;
	// Max sprites per feature
	protected int eyeTotal = 16;
	/// <summary>
	/// Time of the last voice; voices need 4 seconds of gap and hit sounds need 3.
	/// </summary>
	private float lastSoundTime=0;
	
	/// <summary>
	/// Pitch factor and distance factor derived from block size in Start and OnTriggerPortal; both
	/// stay 1 in navigation scenes.
	/// </summary>
	private float mySoundScale = 1;
	private float mySoundScaleLast = 1;
	
	public bool useFullEyeRotation = true;
	public bool forceInverse = false;
	private Transform myTransform;
	
	public override void Awake(){
		// Unless overrideMass is set, the mass is fixed at 3.8 before BlockBase.Awake runs.
		if(!overrideMass)base.rigidbody.mass = 3.8f;
		base.Awake();
		// Only a plain BLOCK type is changed, so a type already set to something else is kept.
		if(blockType == BLOCK.BLOCK)blockType = BLOCK.MONSTER;
		useUpdateRoutine = true;
		
		// The face is built in Awake so faceModel exists before Start initialises it.
		makeFace();
		myTransform = transform;
	}
	
	public override void Start(){
		GameObject _settings = GameObject.Find("_Settings");
		// Needs a _Settings object carrying LevelSettings; the lookup is not null-checked.
		LevelSettings ls = _settings.GetComponent(typeof(LevelSettings)) as LevelSettings;
		
		if(ls.sceneType != SceneType.NAVIGATION){
			// Example: localScale.x 0.65 gives mySoundScale 1 and mySoundScaleLast 0.8; a scale of
			// 1.3 gives pitch factor 0.5 and distance factor 1.6.
			mySoundScale = 1/(transform.localScale.x/0.65f);
			mySoundScaleLast = 1/mySoundScale*0.8f;
		}
		
		lastSoundTime = Time.time;
		faceModel.init();
		
		// Set the material
		faceModel.setMaterial(material);
		// Create the mouth and eyes
		faceModel.letters = new SpriteDefinition[3];
		int temp,mouthypos,leftypos,rightypos;
		temp = 0; // Temp var
		leftypos = 0; //"y" values for different sprites
		rightypos = 0;
		mouthypos = 0;
		
		int[] tempSet = null;
		
		
		// Find a random mouth from a set of 2
		tempSet = new int[]{eyeTotal+eyeTotal+5, eyeTotal + eyeTotal + 3};
		
		// With eyeTotal 16 the starting mouth id is 37 or 35.
		temp = Random.Range(0, 2);
		
		// Get the random mouth. This is shared to other random assignments.
		mouthypos = tempSet[temp];
	
		// These values are the possible values for the left eye
		tempSet = new int[]{0, 1, 2, 4, 14, 15};
		temp = Random.Range(0, tempSet.Length);
		leftypos = tempSet[temp];
		
		// Find the right eye (based on same index)
		rightypos = leftypos+eyeTotal;
		// Randomly swap the eyes to give some variety
		if(Random.Range(0,5) == 4){
			// The integer Range excludes its max, so the swap happens about 1 time in 5.
			temp = rightypos;
			rightypos = leftypos;
			leftypos  = temp;
		}
		
		// Overwrites the inspector scales; the float Range includes both ends.
		if(useRandomScale){
		eyeScale = Random.Range(0.5f,1.5f);
		mouthScale = Random.Range(0.4f,1.2f);
		}
		// Create the eyes and face
		faceModel.letters[0] = faceModel.createShapeSprite(leftypos,leftEyePos,(float)(0.013f*eyeScale),100,128);
		faceModel.letters[1] = faceModel.createShapeSprite(rightypos,rightEyePos,(float)(0.013f*eyeScale),100,128);
		faceModel.letters[2] = faceModel.createShapeSprite(mouthypos,mouthPos,(float)(0.015f*mouthScale),200,128);
		
		// These handles are reused by updateFaceSprites.
		leftEyeSprite = faceModel.letters[0];
		rightEyeSprite = faceModel.letters[1];
		mouthSprite = faceModel.letters[2];
		// The mesh is built only after all three sprites exist.
		faceModel.populateMesh();
		
		base.Start();
		// Start faceUpdate function
		Invoke("updateFace", Random.Range(1f,4f));
		
		GameObject vSounds = null;
		string nameTemp = gameObject.name;
		// Blocks whose name contains Half or Round get the chirp prefab instead of the voice
		// prefab.
		if(nameTemp.IndexOf("Half") > -1 || nameTemp.IndexOf("Round") >-1){ // Fix for renamed blocks
			vSounds = (GameObject)Instantiate(blockManager.chirpSounds,gameObject.transform.position,gameObject.transform.rotation);
		}else{
			vSounds = (GameObject)Instantiate(blockManager.voiceSounds,gameObject.transform.position,gameObject.transform.rotation);
		}
		
		if(nameTemp.IndexOf("Round") > -1){
			// For Round blocks every collider in the hierarchy, inactive ones included, gets a
			// CaptureBallHit that forwards hits to this block; an existing component is reused
			// instead of doubled.
			Component[] components = gameObject.GetComponentsInChildren(typeof(Collider),true);
			foreach (Collider c in components){
				GameObject colliderObject = c.gameObject;
				
				if(colliderObject.GetComponent(typeof(CaptureBallHit))==null){
					colliderObject.AddComponent(typeof(CaptureBallHit));
				}
				CaptureBallHit cbh = colliderObject.GetComponent(typeof(CaptureBallHit)) as CaptureBallHit;
				
				cbh.proxyTarget = this;
			}
		}
		
		// Parented so the sounds move with the block.
		vSounds.transform.parent = gameObject.transform;
		voiceSounds = vSounds.GetComponent(typeof(SoundDescription)) as SoundDescription;
		// Larger blocks get a smaller minimum distance and a larger maximum distance.
		voiceSounds.ScaleDistance(mySoundScaleLast);
		
		if(forceInverse) updateRotation();
	}
	
	/// <summary>
	/// Picks the next expression. One time in 5 it tries to speak, but only if more than 4 seconds
	/// have passed, the renderer is visible and a ray from the gun hits this rigidbody. Speaking
	/// plays one of three sounds with a matching pose and waits the scaled clip length. Otherwise
	/// it picks an idle pose and waits 1 to 3 seconds.
	/// </summary>
	public virtual void updateFace(){
		
		float waitTime = 1;
		float randomSoundTime = 1.2f;
		bool useSound = false;
		int[] tempSet = null;
		int[] tempSetEyes = null;
		if(Random.Range(0,5)==4){
			// Only talk when visible and in sight of the gun
			if(Time.time-lastSoundTime > 4 && renderer.isVisible)
			{
				RaycastHit hit = new RaycastHit();
	    		// Direction from the gun toward this block.
	    		Vector3 dest = -blockManager.gunLocation+myTransform.position;
				if(Physics.Raycast(blockManager.gunLocation,dest.normalized, out hit)){
					// Comparing rigidbodies lets a hit on a child collider count as this block.
					if(hit.rigidbody == gameObject.rigidbody){
						useSound = true;
					}
				}
			}
		}
		
		if(useSound){
			useSound = true;
			// Example: a 1 second clip with speedScale 1.1 on a 0.65 block waits 1 × 1.1 × 0.8 =
			// 0.88 seconds.
			float speedScale = Random.Range(0.8f,1.2f);
			
			int rndSize = Random.Range(1,4);
			
			switch(rndSize){
				case 1:
					// open sound
					voiceSounds.openSound.pitch = speedScale*mySoundScale;
					if(SoundControlButton.soundEnabled)voiceSounds.openSound.Play();
					randomSoundTime = voiceSounds.openSound.clip.length*speedScale*mySoundScaleLast;
					
					tempSetEyes = new int[] { 9, 8, 15, 10 };
		
					leftE = Random.Range(0, tempSetEyes.Length);
					leftE = tempSetEyes[leftE];
					
					rightE = leftE+eyeTotal;
					// With eyeTotal 16 this mouth id is 38; the spit and scare mouths are 34 and
					// 39.
					mouthE = eyeTotal + eyeTotal + 6;
					break;
				case 2:
					// spit sound
					voiceSounds.spitSound.pitch = speedScale*mySoundScale;
					if(SoundControlButton.soundEnabled)voiceSounds.spitSound.Play();
					randomSoundTime = voiceSounds.spitSound.clip.length*speedScale*mySoundScaleLast;
				
					tempSetEyes = new int[] { 9, 8, 14, 9 };
		
					leftE = Random.Range(0, tempSetEyes.Length);
					leftE = tempSetEyes[leftE];
					
					rightE = leftE+eyeTotal;
					mouthE = eyeTotal + eyeTotal + 2;
					break;
				case 3:
					// scare sound
					tempSetEyes = new int[] { 8, 9, 12, 14 };
		
					leftE = Random.Range(0, tempSetEyes.Length);
					leftE = tempSetEyes[leftE];
					rightE = leftE+eyeTotal;
					mouthE = eyeTotal+ eyeTotal + 7;
					voiceSounds.scareSound.pitch = speedScale*mySoundScale;
					if(SoundControlButton.soundEnabled)voiceSounds.scareSound.Play();
					randomSoundTime = voiceSounds.scareSound.clip.length*speedScale*mySoundScaleLast;
					break;
			}
			
		}else{
		
			tempSet = new int[]{eyeTotal+eyeTotal+5, eyeTotal + eyeTotal + 3};
			
			
			mouthE = Random.Range(0, 2);
			mouthE = tempSet[mouthE];
			// These values are the possible values for the left eye
			tempSet = new int[]{0, 1, 2, 4, 14, 15};
			
			
			leftE = Random.Range(0, tempSet.Length);
			leftE = tempSet[leftE];
			// Eye 15 shortens the wait to 0.1 to 0.3 seconds; the check runs before the swap, so a
			// swapped pair still waits less.
			if(leftE == 15){
				waitTime = 0.1f;
			}
			// Find the right eye (based on same index)
			rightE = leftE+eyeTotal;
			
			// Randomly swap the eyes to give some variety
			if(Random.Range(0,5) == 4){
				int temp = rightE;
				rightE = leftE;
				leftE  = temp;
			}
		}
		// Facing and sprites are refreshed on every tick, spoken or idle.
		updateRotation();
		updateFaceSprites();
		
		if(useSound){
			lastSoundTime = Time.time;
			
			// Speaking also gives the face a 0.6 second rotation punch.
			Hashtable hashtable = new Boo.Lang.Hash();
			hashtable.Add("z",20);
			hashtable.Add("time",0.6f);
			iTween.PunchRotation(faceModel.gameObject,hashtable);
		
			Invoke("updateFace", randomSoundTime);
		}else	Invoke("updateFace", Random.Range(1f,3f)*waitTime);
	}
	
	/// <summary>
	/// While isFloating, the chosen ids are replaced by a fixed pose (10, 26, 35). The ids are then
	/// written into the stored sprites and pushed to the face model.
	/// </summary>
	public virtual void updateFaceSprites(){
		if(isFloating){
			leftE = 10;
			rightE = eyeTotal+10;
			mouthE = eyeTotal+ eyeTotal + 3;
		}
		leftEyeSprite.id= leftE;
		rightEyeSprite.id = rightE;
		mouthSprite.id = mouthE;
		faceModel.updateSpriteID(leftEyeSprite);
		faceModel.updateSpriteID(rightEyeSprite);
		faceModel.updateSpriteID(mouthSprite);
	}
	
	public override void hitByBall(ContactPoint contact){
		// Navigation blocks notify their parents before the hit pose is shown.
		if(isNavigationBlock)SendMessageUpwards("navHitByBall");
		updateHit();
		base.hitByBall(contact);
		
	}
	/// <summary>
	/// The pending updateFace is cancelled so the hit pose is not replaced at once. The eye comes
	/// from a hit set and the mouth is 32 or 36. The pose lasts 0.4 seconds, or the scaled hit clip
	/// length when more than 3 seconds have passed since the last voice.
	/// </summary>
	public virtual void updateHit(){
		// Stop automatic updates
		CancelInvoke("updateFace");
		// Determine what a hitpose should look like and set those sprites
		// Different pose sets
		
		int[] tempSet = null;
		int[] tempSetEyes = null;
		
		tempSetEyes = new int[] { 5, 6, 7, 11, 12, 13 };
		
		leftE = Random.Range(0, tempSetEyes.Length);
		leftE = tempSetEyes[leftE];
		
		rightE = leftE+eyeTotal;
		
		tempSet = new int[]{eyeTotal+eyeTotal+0, eyeTotal + eyeTotal + 4};
		
		
		mouthE = Random.Range(0, 2);
		
		mouthE = tempSet[mouthE];
		
		updateFaceSprites();
		
		float waitTime = 0.4f;
		if(Time.time-lastSoundTime > 3){
			float speedScale = Random.Range(0.8f,1.2f);
			if(SoundControlButton.soundEnabled){
				voiceSounds.hitSound.pitch = speedScale*mySoundScale;
				voiceSounds.hitSound.Play();
			}
			waitTime = voiceSounds.hitSound.clip.length*speedScale*mySoundScaleLast;
		}
		Invoke("updateFace",waitTime);
		
	}
	
	/// <summary>
	/// Compares the block's forward axis with the direction to the gun. A gun in front gives 0 and
	/// a gun behind gives 180. With full eye rotation, a gun more than 60 degrees off that axis, or
	/// any gun when forceInverse is set, gives 90 or -90 by side. Example: a gun straight to the
	/// right gives dot 0, the else branch, then dotr 1 and 90.
	/// </summary>
	public virtual void updateRotation(){
		float rotAngle = 0;
		Vector3 newDir = -transform.position+blockManager.gunLocation;
		newDir.Normalize();
		float dot= Vector3.Dot(transform.forward,newDir);
		
		float dotr;

		if(dot>0){	
			rotAngle = 0;	
			
			if(useFullEyeRotation){
				if(dot <0.5f || forceInverse){ 
				dotr = Vector3.Dot(transform.right,newDir);
				if(dotr > 0)rotAngle = 90;
				else rotAngle = -90;
				}
			}
		}//if forward
		else{
			/// Check if right
			rotAngle = 180;
			if(useFullEyeRotation){
				if(dot > -0.5f || forceInverse) {
					dotr = Vector3.Dot(transform.right,newDir);
					if(dotr > 0)rotAngle =90;
					else rotAngle = -90;
				}
			}
		}
		// lastRot starts at 0, so a first result of 0 does nothing; the punch runs even when
		// useRotation is false.
		if(lastRot != rotAngle){
			lastRot = rotAngle;
			if(useRotation)faceModel.transform.localRotation = Quaternion.AngleAxis(rotAngle,new Vector3(0,1,0));
			
			
			Hashtable hashtable = new Boo.Lang.Hash();
			hashtable.Add("y",0.7f);
			hashtable.Add("time",0.9f);
			iTween.PunchPosition(faceModel.gameObject,hashtable);
		}
		
	}
	
	public virtual void makeFace(){
		// Make the faceHolder
		GameObject faceholder = new GameObject("face");
		
		// Position, rotation and scale are matched in world space before parenting, and assigning
		// parent keeps the world transform, so the holder lines up with the block.
		faceholder.transform.position =transform.position;
		faceholder.transform.rotation = transform.rotation;
		
		faceholder.transform.localScale = transform.localScale;
		
		
		faceholder.transform.parent = transform;
		
		faceModel = faceholder.AddComponent(typeof(FaceModel)) as FaceModel;
	}
	// Update Routine. Update continiously (so it must stay small)
	
	public override void updateBlock(){
		base.updateBlock();
	}
	
	public override void renderDead(){
		// The manager is told before the base death handling runs.
		blockManager.monsterDied();
		base.renderDead();
	}
	
	/// <summary>
	/// Recomputes the size factors from the current scale in any scene type and plays the hit
	/// sound. It sets lastSoundTime 0 to 2 seconds in the past, so the next voice can come after 2
	/// to 4 seconds.
	/// </summary>
	public virtual void OnTriggerPortal (){
		float speedScale = Random.Range(0.8f,1.2f);
		
		mySoundScale = 1/(transform.localScale.x/0.65f);
		mySoundScaleLast = 1/mySoundScale*0.8f;
		if(SoundControlButton.soundEnabled){
			voiceSounds.hitSound.pitch = speedScale*mySoundScale;
			voiceSounds.hitSound.Play();
		}
		lastSoundTime = Time.time-Random.Range(0f,2f);
	}
	
	public virtual void setNavigationBlock(bool isNavBlock ){
		isNavigationBlock = isNavBlock;
	}
	
	/// <summary>
	/// Set through setNavigationBlock and read in hitByBall.
	/// </summary>
	protected bool isNavigationBlock = false;
}
