/*
 * Holds a monster's four voice AudioSources and sets their 3D rolloff ranges. Start applies the
 * base 25 to 500 range, and ScaleDistance divides the minimum and multiplies the maximum by a
 * factor. For example, 1.6 gives 15.625 and 800.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundDescription : MonoBehaviour {

	public AudioSource hitSound;
	public AudioSource openSound;
	public AudioSource spitSound;
	public AudioSource scareSound;
	
	float maxDist = 500;
	float minDist = 25;
	// Use this for initialization
	public virtual void Start () {
		hitSound.minDistance = minDist;
		hitSound.maxDistance = maxDist;
		openSound.minDistance = minDist;
		openSound.maxDistance = maxDist;
		spitSound.minDistance = minDist;
		spitSound.maxDistance = maxDist;
		scareSound.minDistance = minDist;
		scareSound.maxDistance = maxDist;
	}
	
	/// <summary>
	/// The factor must be nonzero, since the minimum is divided by it.
	/// </summary>
	public virtual void ScaleDistance(float fact) {
		
		hitSound.minDistance  = minDist/fact;
		hitSound.maxDistance = 	maxDist*fact;
		
		openSound.minDistance   =	minDist/fact;
		openSound.maxDistance = 	maxDist*fact;
				
		spitSound.minDistance   =	minDist/fact;
		spitSound.maxDistance = 	maxDist*fact;
		
		scareSound.minDistance   =	minDist/fact;
		scareSound.maxDistance = 	maxDist*fact;
	}
}
