/*
 * Scrolls a repeating strip sideways so it appears endless. Start clones the groupA strip one full
 * width (fullDist) to its right under this object. updateParalax keeps this object's x within half
 * a width of zero and moves the clone to whichever side is exposed. Start must run before
 * updateParalax, which reads the clones and sScale.
 */
using UnityEngine;

public class ParalaxObject : MonoBehaviour {
	
	public Transform mainTrans;
	public Transform groupA;
	public Transform[] groups;
	
	public float scrollScale = 1;
	
	private float sScale = 1;
	
	public float fullDist = 165;
	
	public float moveSpeed = 1;
	
	public bool useWind = true;
	
	public float windFact;
	
	public int scaleMult = 1;
	
	
	// Use this for initialization
	public virtual void Start () {
		
		scaleMult = 1;
		
		mainTrans = gameObject.transform;
		
		// scaleMult is reset to 1 just above, so exactly one clone is made.
		groups = new Transform[scaleMult];
		
		for( int i = 0; i < scaleMult; i++ ){
			GameObject g = (GameObject) Instantiate(groupA.gameObject, groupA.position, groupA.rotation);
			groups[i] = g.transform;
			
			groups[i] = g.transform;
			groups[i].parent = mainTrans;
			
			Vector3 groupPos = groups[i].position;
			groupPos.x = groups[i].position.x + fullDist*(i+1);
			groups[i].position = groupPos;
		}
		
		sScale = 1*scrollScale;
		
	}
	
	
	public virtual void updateParalax(float per, float wind){
		float ipos = per*sScale;
		

		if( useWind ) ipos += wind*windFact;
		
		// Rounding rather than truncating keeps dif between about -0.5 and 0.5; for ipos 2.3 and
		// fullDist 165, whole is 2, dif is 0.3 and dist is -49.5.
		int whole = (int) Mathf.Round(ipos);
		
		float dif = ipos - whole;
		
		
		float dist = -dif*fullDist;
		Vector3 mainPos = mainTrans.position;
		mainPos.x = dist;
		mainTrans.position = mainPos;
		
		
		if( dist > 0 ){
			Vector3 firstPos = groups[0].position;
			firstPos.x = groupA.position.x - fullDist;
			groups[0].position = firstPos;
			if( scaleMult > 1 ){
				Vector3 secondPos = groups[1].position;
				secondPos.x = groupA.position.x + fullDist;
				groups[1].position = secondPos;
			}
			
		}
		if( dist < 0 ){
			Vector3 firstPos = groups[0].position;
			firstPos.x = groupA.position.x + fullDist;
			groups[0].position = firstPos;
			if( scaleMult > 1 ){
				Vector3 secondPos = groups[1].position;
				secondPos.x = groupA.position.x - fullDist;
				groups[1].position = secondPos;
			}
			
		}
		
		
	}
}
