/*
 * A button that leaves for destinationScene once, through a SceneHopper object's queue if one
 * exists, or by loading the level directly.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GoSceneButton : RollOverButton
{
	public string destinationScene = ("navigation") ;
	private bool isUsed;

	public override void  doAction ()
	{
		// isUsed keeps repeated presses from sending the scene change again.
		if (!isUsed)
		{
			base.doAction();
			isUsed = true;
			GoScene();
		}
	}

	public virtual void  GoScene ()
	{
		GameObject hopper = GameObject.Find("SceneHopper");
		if (hopper != null)
			hopper.SendMessage("QueueNextScene", destinationScene);
		else
			Application.LoadLevel(destinationScene);
	}

	public override void  Main ()
	{
	}
}
