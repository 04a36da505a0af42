/*
 * Slides its GameObject with iTween from startLoc + displaceIn to the position captured by setup,
 * and later out to startLoc + displaceOut. setup must run first: it records startLoc and message,
 * then hides the object and every descendant. TweenInOut turns everything back on before the slide
 * in. With autoDestruct, it schedules the exit two seconds after the entry ends.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class TweenController : MonoBehaviour
{
	private Vector3 startLoc;
	private Transform message;
	public  Vector3 displaceIn = new Vector3 ( -20f , 0f , 0f );
	public  Vector3 displaceOut = new Vector3 ( 20f , 0f , 0f );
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
		// Passing true includes inactive children, so every descendant's GameObject is switched
		// off too.
		Component[] objectArray =  gameObject.GetComponentsInChildren(typeof(Transform), true);
		foreach(Component c  in objectArray)
		{
			Transform childRenderers =  c as Transform;
			childRenderers.gameObject.active = false;	
		}
		message.position = startLoc + displaceIn;
	}

	public virtual void  TweenInOut ( )
	{
		TweenInOut ( 0F );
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
		message.position = startLoc + displaceIn;
		iTween.MoveTo(gameObject, iTween.Hash("delay",  delay, "position", startLoc, "time", enterTime, "easetype", "easeOutBack"));
		// With delay 0.5 and enterTime 0.6 the exit starts at 3.1 seconds.
		if (autoDestruct)
			Invoke("remove", delay + enterTime + 2);
	}

	public virtual void  remove ( float delay  )
	{
		Invoke("remove", delay);
	}

	public virtual void  remove ( )
	{
		Vector3  endLoc = startLoc + displaceOut ;
		// Slides out without deactivating or destroying the object.
		iTween.MoveTo(gameObject, iTween.Hash("position", endLoc, "time", exitTime, "easetype",  "easeInBack"));
	}

	public virtual void  Main ()
	{
	}
}
