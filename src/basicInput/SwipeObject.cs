/*
 * Forwards each touch phase to the target GameObject as a matching message, such as onMoveTouch,
 * with this object as the argument. The latest event is stored in evt first, so a receiver can
 * read it from the object passed in. DontRequireReceiver lets a target without a handler ignore
 * any of them.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class SwipeObject : InteractionObject
{
	public override void  beginTouch ( ProxyTouch _evt  )
	{
		evt =  _evt;
		target.SendMessage("onBeginTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void  lostTouch ( ProxyTouch _evt  )
	{
		evt =  _evt;
		target.SendMessage("onLostTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void  moveTouch ( ProxyTouch _evt  )
	{
		evt =  _evt;
		target.SendMessage("onMoveTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void  stationaryTouch ( ProxyTouch _evt  )
	{
		evt =  _evt;
		target.SendMessage("onStationaryTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void  endTouch ( ProxyTouch _evt  )
	{
		evt =  _evt;
		target.SendMessage("onEndTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void  cancelTouch ( ProxyTouch _evt  )
	{
		evt =  _evt;
		target.SendMessage("onCancelTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public override void  clearUpTouch ( )
	{
		// Takes no event, so evt keeps the last one received.
		target.SendMessage("onClearUpTouch", this, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void  Main ()
	{
	}
}
