/*
 * Holds ad-controller state. Start marks the instance started, turns useAds on, sets a static flag
 * shared by all instances and then calls checkAvailability. OnDisable turns useAds off again.
 */
using UnityEngine;

[System.Serializable]
public class MyMobclixController : MonoBehaviour {

	public bool autorotateAds = true;
	public bool isLandscape = true;
	public float refreshRate = 30;
	public bool isUniversal;
	private bool started = false;
	public bool useAds;
	/// <summary>
	/// Static, so once any instance's Start has run it stays true across instances and scenes.
	/// </summary>
	public static bool startedMobclix;
	
	// Use this for initialization
	public virtual void Awake()
	{
	}
	
	
	public virtual void Start()
	{
		started = true;
		useAds = true;
		if(!MyMobclixController.startedMobclix)
		{
			MyMobclixController.startedMobclix = true;
		}		
		checkAvailability();
	}
	
	public virtual void setUpBanner() {
	}
	
	public virtual void MobclixForceHideBanner() {
	}
	
	public virtual void MobclixForceShowBanner() {
	}
	
	public virtual void OnDisable()
	{
		useAds = false;
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void checkAvailability() {
	}

	public virtual void OnApplicationPause (bool tempBool) {
		if( tempBool == true ) {
			if(started)
			{
			
			}
		}
		else {
			if(useAds)
			{
			}
		}
	}
	
}
