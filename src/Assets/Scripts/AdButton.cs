/*
 * Button whose action sends goSelectedAd to any ancestor that handles it, then runs the base
 * action.
 */
using UnityEngine;

[System.Serializable]
public class AdButton : StandardButton {
	
	public  override void Start ()
	{
		base.Start();
	}
	
	public  override void doAction ()
	{
		print("do action");
		SendMessageUpwards("goSelectedAd",null,SendMessageOptions.DontRequireReceiver);
		base.doAction();
	}
}
