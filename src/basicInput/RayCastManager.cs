/*
 * Routes each frame's touches to InteractionObject entries bound to fingers. A touch that begins
 * is raycast into the scene, and a hit object is sent grabThisObject with this manager's
 * GameObject. Later phases of a finger go to every entry whose fingerId matches. A finger that
 * moves without an entry can start a swipe object instead. performPickUp reads currentTouch,
 * hitPosition and hitNormal as set by the latest successful rayGrabItem, so it only fits after
 * one. updateTouch returns the touches that no branch marked handled.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class RayCastManager : MonoBehaviour
{
	/// <summary>
	/// Entries bound to fingers; they are removed when their finger ends or cancels, when a frame
	/// has no touches, or once isFinished is set.
	/// </summary>
	public UnityScript.Lang.Array interactionObjects = new UnityScript.Lang.Array();
	public string[] particleGroup;
	public GameObject dragObject;
	private ProxyTouch currentTouch;
	/// <summary>
	/// Passed to Physics.Raycast in rayGrabItem, so a beginning touch can only grab colliders on
	/// these layers.
	/// </summary>
	public int layerMask;
	/// <summary>
	/// Point and normal of the last grab hit, both copied into the next entry made by
	/// performPickUp.
	/// </summary>
	public Vector3 hitPosition = new Vector3 ( 0f , 0f , 0f );
	public Vector3 hitNormal = new Vector3 ( 0f , 1f , 0f );
	public bool useScreenSwipes = true;
	public GameObject swipeController;
	/// <summary>
	/// updateTouch appends each touch's phase followed by a '|' here.
	/// </summary>
	public string debugTouchStr = ("Touches: ") ;

	public virtual void  Start ()
	{
		particleGroup = new string[2];
		particleGroup[0] = String.Empty;
		particleGroup[1] = String.Empty;
	}

	public virtual void  OnGUI ()
	{
	}

	public virtual ProxyTouch[] updateTouch ( )
	{
		// Reads the current touch list from the shared ProxyTouchManager and runs the array
		// overload on it.
		ProxyTouch[] theTouches = ProxyTouchManager.DefaultManager().touches();
		return updateTouch(theTouches);
	}

	public virtual ProxyTouch[] updateTouch ( ProxyTouch[] theTouches  )
	{
		int count = 0;
		int size = 0;
		int item = 0;
		InteractionObject io =  null;
		int touchSize = theTouches.Length;
		switch(touchSize)
		{
			// With no touches at all, every entry gets clearUpTouch and is dropped; item stays 0,
			// so removing at 0 size times empties the list.
			case  0 :

				size = interactionObjects.length;
				item = 0;
				count = 0;
				while (count < size)
				{
					io = interactionObjects[item] as InteractionObject;
					io.clearUpTouch();
					interactionObjects.RemoveAt(item);
					count ++;
				}

				break;
			default:
				break;
		}

		//  hash object is a better container of variable length
		HashArray removedTouches = new HashArray();

		if (touchSize > 0)
		{
			foreach(ProxyTouch evt in theTouches)
			{
				// Touches left unhandled go into the returned array.
				bool handled = false;
				
				debugTouchStr += evt.phase +  "|" ;
				

				switch(evt.phase)
				{
					case  ProxyTouchPhase.Began:
						// A new touch counts as handled only if the raycast hits something on
						// layerMask.
						handled = rayGrabItem(evt);
						break;
					case  ProxyTouchPhase.Moved:

						bool foundItem  = false;
						
						// Every entry bound to this finger gets the move; collider entries keep it
						// only while the finger's ray still hits their own collider, and otherwise
						// get lostTouch.
						for (count = 0; count < interactionObjects.length; count ++)
						{
							io = interactionObjects[count] as InteractionObject;
							if (io.fingerId == evt.fingerId)
							{
								foundItem  = true;
								if (io.useCollider)
								{
								if (checkItem(evt, io))
									io.moveTouch(evt);
								else
									io.lostTouch(evt);
								}
								else
									io.moveTouch(evt);
								
								handled = true;
							}
						}
						if (!foundItem)
						{
							// With no bound entry, a horizontal drag beyond 10 either way, or a
							// touch more than half a second past hitTime, becomes a swipe; a
							// deltaPosition.x of 4 at 0.2 s stays unhandled.
							float dragX  =  evt.deltaPosition.x;
							// make a swipe controller
							if (dragX > 10 || dragX < -10 || !(Time.time  - evt.hitTime <= .5f))
							{
								makeSwipeObject(evt);
								handled = true;
							}
						}						
						
						
						break;
					case  ProxyTouchPhase.Stationary:
					
						for (count = 0; count < interactionObjects.length; count ++)
						{
							io = interactionObjects[count] as InteractionObject;
							if (io.fingerId == evt.fingerId)
							{
								io.stationaryTouch(evt);
								handled = true;
							}
						}
						break;
					case  ProxyTouchPhase.Ended:
					
						size = interactionObjects.length;
						item = 0;
						// size is fixed up front and item advances only past kept entries, so
						// removal stays aligned with the shrinking list; with fingers [1,2,1] and
						// finger 1 ending, item goes 0,0,1 and both finger-1 entries go.
						for (count = 0; count < size; count ++)
						{
							io = interactionObjects[item] as InteractionObject;
							if (evt.fingerId == io.fingerId)
							{
								io.endTouch(evt);
								evt.phase =  ProxyTouchPhase.Null;
								interactionObjects.RemoveAt(item);
							}
							else
								item ++;	
						}
						break;
					case  ProxyTouchPhase.Canceled:
					
						size = interactionObjects.length;
						item = 0;
						for (count = 0; count < size; count ++)
						{
							io = interactionObjects[item] as InteractionObject;
							if (evt.fingerId == io.fingerId)
							{
								io.cancelTouch(evt);
								interactionObjects.RemoveAt(item);
								io.evt.phase =  ProxyTouchPhase.Null;
							}	
							else
								item ++;
						}
						break;
					// A Null-phase touch changes no entry and stays unhandled.
					case  ProxyTouchPhase.Null:
						size = interactionObjects.length;
						item = 0;
						for (count = 0; count < size; count ++)
						{
							io = interactionObjects[item] as InteractionObject;
							if (evt.fingerId == io.fingerId)
							{
								continue;
							}
							item ++;	
						}
						break;
					default:
					
						break;
				}
				//remove processed touches
				if (!handled)
					removedTouches.Add(evt);
			}
			//remove objects that are not supposed to be here
			item = 0;
			// Drops entries flagged isFinished, with the same fixed-size scan that advances only
			// past kept entries.
			size = interactionObjects.length;
			for (count = 0; count < size; count ++)
			{
				io = (InteractionObject)interactionObjects[item];
				if (io.isFinished)
					interactionObjects.RemoveAt(item);
				else
					item ++;
			}
		}
		//convert hasharray to proper rep
		int touchCount =  removedTouches.length;
		// Copies the unhandled touches into a plain array in arrival order; it is empty when there
		// were no touches or all were handled.
		ProxyTouch[] convertedTouches =  new ProxyTouch[touchCount];
		for (count = 0; count < touchCount; count ++)
		{
			convertedTouches[count] = (ProxyTouch) removedTouches.Get(count);
		}
		//reset the removed touches cache
		removedTouches.Clear();
		return convertedTouches;
	}

	public virtual void  checkButtonsPress ( ProxyTouch evt  )
	{
	}

	public virtual void  processTouch ( ProxyTouch evt  )
	{
	}

	public virtual void  makeSwipeObject ( ProxyTouch evt  )
	{
		// Needs a swipeController and a nonzero drag; useCollider is false so later Moved events
		// always reach moveTouch.
		if (swipeController != null)
		{
		if (evt.deltaPosition.magnitude > 0)
		{
			InteractionObject ioS = new InteractionObject();
			ioS.createIO(evt.fingerId, swipeController);
			ioS.useCollider = false;
			interactionObjects.Add(ioS);
			ioS.beginTouch(evt);
		}
		}
	}

	public virtual void  performPickUp ( GameObject target  )
	{
		InteractionObject dragO = new InteractionObject();
		// Binds target to the finger stored by the last successful rayGrabItem; currentTouch must
		// already be set.
		dragO.createIO(currentTouch.fingerId, target);
		dragO.touchNormal = this.hitNormal;
		dragO.touchPosition = this.hitPosition;
		dragO.beginTouch(currentTouch);
		interactionObjects.Add(dragO);
	}

	public virtual bool  checkItem ( ProxyTouch evt, InteractionObject io  )
	{
		// Tests the touch's screen ray against this entry's own collider only, ignoring layerMask
		// and all other objects.
		Ray ray =  this.camera.ScreenPointToRay ( (Vector3) evt.position );
		RaycastHit hit = new RaycastHit();
		Collider coll = io.coll;
		if (coll.Raycast(ray, out hit, Mathf.Infinity))
		{
			return true;
		}
		else
			return false;
	}

	//Returns a boolean on if we found something or not
	public virtual bool  rayGrabItem ( ProxyTouch evt  )
	{
		Ray ray =  this.camera.ScreenPointToRay ( (Vector3) evt.position );
		RaycastHit hit = new RaycastHit();
		// On a hit, stores the touch and hit data for performPickUp before messaging the object;
		// the touch counts as handled even when the object has no receiver.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
		{
			currentTouch = evt;
			hitPosition = hit.point;
			hitNormal = hit.normal;
			hit.collider.gameObject.SendMessage("grabThisObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		else
		{
			return false;
		}
	}

	public virtual void  Main ()
	{
	}
}
