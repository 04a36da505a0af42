/*
 * Ad panel that starts 3.5 units below its placed height and slides there and back with iTween.
 * Start stores the placed height in displayLoc and then lowers the object. showMe returns the
 * panel to that height after a one-second delay, but only while the advertizing center reports ads
 * running; otherwise it hides the panel at once. doAction passes the press to the center's local
 * ad and ignores further presses until Unuse runs one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AdDisplayer : RollOverButton {

	public Renderer rend;
	public Material mat;
	public Texture tex;
	private bool isUsed;
	private float displayLoc;
	
	public  override void Start ()
	{
		// Read before the object is lowered, so displayLoc holds the placed height rather than the
		// lowered one.
		displayLoc = transform.position.y;
		base.Start();
		DontDestroyOnLoad(gameObject);
		Vector3 position = transform.position;
		position.y = displayLoc - 3.5f;
		transform.position = position;
	}

	public  virtual void showMe ()
	{
		if(AdvertizingCenter.DefaultCenter().adsRunning){
			rend.enabled = true;
			Hashtable args = new Hashtable();
			args.Add("delay", 1.0f);
			args.Add("position", new Vector3(transform.position.x,displayLoc, transform.position.z));
			args.Add("time", 0.8f);
			iTween.MoveTo(gameObject, args);
		}else
		{
			hideFull();	
		}
	}
	
	public  virtual void tempHide (bool hide)
	{
		//turn for animation
		if(hide == true)
		{
			Vector3 angles = transform.eulerAngles;
			angles.x = -90;
			transform.eulerAngles = angles;
		}else{
			Vector3 angles = transform.eulerAngles;
			angles.x = 90;
			transform.eulerAngles = angles;
		}
	}
	
	public  virtual void hideFull ()
	{
		rend.enabled = false;
		Vector3 position = transform.position;
		position.y = displayLoc - 3.5f;
		transform.position = position;
	}
	
	public  virtual IEnumerator hideMe ()
	{
		Hashtable args = new Hashtable();
		args.Add("delay", 1.0f);
		args.Add("position", new Vector3(transform.position.x,displayLoc - 3.5f, transform.position.z));
		args.Add("time", 0.8f);
		iTween.MoveTo(gameObject, args);
		
		yield return new WaitForSeconds (0.8f);
	}
	
	public  override void doAction ()
	{
		if(!isUsed){
			base.doAction();
		Debug.Log("do action");
		isUsed = true;
		AdvertizingCenter.DefaultCenter().goLocalAd();
		Invoke("Unuse",1);
		}
		
	}
	
	public  virtual void Unuse ()
	{
		isUsed = false;
	}
}
