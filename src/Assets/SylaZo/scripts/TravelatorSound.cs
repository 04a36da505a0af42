/*
 * A singleton, created on first use, that plays one belt sound while at least one travelator is
 * registered. addTravelator ignores duplicates and starts the sound on the first entry, and
 * removeTravelator stops it once the list is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class TravelatorSound : MonoBehaviour
{
	private static TravelatorSound instance;
	private GameObject travSound;
	private bool hasSound;
	private HashArray travelators;
    public TravelatorSound()
	{
		travelators = new HashArray();
	}
	
	public static TravelatorSound GetInstance()
	{
		// Unity's object test treats a destroyed instance as missing, so a new holder is made.
		if(!instance){
			GameObject go = new GameObject("Default TravelatorSound");
			instance = go.AddComponent(typeof(TravelatorSound)) as TravelatorSound;
		}
		return instance;
	}
	
	private AudioSource audioSource;
	
	public virtual void startSound ()
	{
		// If sound is off when the first belt registers, nothing plays until the list empties and
		// fills again.
		if(!hasSound && SoundControlButton.soundEnabled){
			// The prefab is loaded once and reused after a stop.
			if(!travSound) travSound = (GameObject)Instantiate(Resources.Load("travelatorSound"));
			audioSource = travSound.GetComponent(typeof(AudioSource)) as AudioSource;
			audioSource.Play();
			
			travSound.transform.parent = transform;
			
			
			hasSound = true;
		}
	}
	
	public virtual void stopSound ()
	{
		if(audioSource != null)audioSource.Stop();
		hasSound = false;
	}
	
	public virtual void addTravelator (Travelator trav)
	{
		if(!travelators.Contains(trav)){
			if(travelators.length < 1)startSound ();
			travelators.Add(trav);
		}
	}
	
	public virtual void removeTravelator (Travelator trav)
	{
		travelators.Remove(trav);
		if(travelators.length<1) stopSound();
	}
}
