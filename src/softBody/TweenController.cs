using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class TweenController : MonoBehaviour
{
	private Vector3 startLoc;
	private Transform message;
	public  Vector3 displaceIn = new Vector3 ( (float) -20 , (float)0 , (float)0 );
	public  Vector3 displaceOut = new Vector3 ( (float) 20 , (float)0 , (float)0 );
	public float exitTime = 0.6f;
	public float enterTime = 0.6f;
	public bool autoDestruct;

	public virtual void  setup ()
	{
		message = transform;
		startLoc = transform.position;
		hideDisplay();
	}

	public virtual void  hideDisplay ()
	{
		gameObject.active = false;
		Component[] objectArray =  gameObject.GetComponentsInChildren(typeof(Transform), true);
		foreach(Component c  in objectArray)
		{
			Transform childRenderers =  c as Transform;
			childRenderers.gameObject.active = false;	
		}
		message.position = (Vector3)( startLoc + displaceIn );
	}

	public virtual void  TweenInOut ( )
	{
		TweenInOut ( (float) 0F );
	}

	public virtual void  TweenInOut ( float delay  )
	{
		gameObject.active = true;
		Component[] objectArray =  gameObject.GetComponentsInChildren(typeof(Transform), true);
		foreach(Component c  in objectArray)
		{
			Transform childRenderers =  c as Transform;
			childRenderers.gameObject.active = true;
		}
		message.position = (Vector3)( startLoc + displaceIn );
		iTween.MoveTo(gameObject, iTween.Hash("delay",  delay, "position", (Vector3) startLoc, "time", (float) enterTime, "easetype", (string) "easeOutBack"));
		if (autoDestruct)
			Invoke("remove", (float) (delay +(float) enterTime + 2));
	}

	public virtual void  remove ( float delay  )
	{
		Invoke("remove", delay);
	}

	public virtual void  remove ( )
	{
		Vector3  endLoc = (Vector3) (startLoc + displaceOut) ;
		iTween.MoveTo(gameObject, iTween.Hash("position", endLoc, "time", (float) exitTime, "easetype",  (string) "easeInBack"));
	}

	public virtual void  Main ()
	{
	}
}
