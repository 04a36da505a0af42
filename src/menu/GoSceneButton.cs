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
		if (!isUsed)
		{
			base.doAction();
			isUsed = true;
			GoScene();
		}
	}

	public virtual void  GoScene ()
	{
		string sceneStr = destinationScene;
		GameObject hopper = GameObject.Find("SceneHopper");
		if (hopper != null)
			hopper.SendMessage("QueueNextScene", (string) sceneStr);
		else
			Application.LoadLevel((string) destinationScene);
	}

	public override void  Main ()
	{
	}
}
