/*
 * Tracks the pressed state of a touch or mouse button without any visual change. Beginning a touch
 * sets isOn, and ending it clears isOn and runs doAction. Moving the mouse off, losing or
 * cancelling the touch only clears isOn, so no action fires.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class StandardButton : InteractiveGameObject
{
	public bool isOn;
	private bool isMouseOver;
	private CursorDisplay cursor;

	public override void  Start ()
	{
		base.Start();
	}

	public virtual void  OnMouseExit ()
	{
		if (isOn)
			setOff();
	}

	public override void  onBeginTouch ( InteractionObject io  )
	{
		if (!isOn)
		{
		print ("set him on");
		setOn();
		}
	}

	public override void  onMoveTouch ( InteractionObject io  )
	{
	}

	public override void  onStationaryTouch ( InteractionObject io  )
	{
	}

	public override void  onEndTouch ( InteractionObject io  )
	{
		if (isOn)
		{
			setOff();
			doAction();
		}
	}

	public override void  onLostTouch ( InteractionObject io  )
	{
		setOff();
	}

	public override void  onCancelTouch ( InteractionObject io  )
	{
		setOff();
	}

	public override void  doAction ()
	{
		AudioSource sound =  (AudioSource) gameObject.GetComponent(typeof(AudioSource));
		if (sound != null)
		{
			// The sound plays only when an AudioSource is attached and the static
			// SoundControlButton.soundEnabled flag is set.
			if (SoundControlButton.soundEnabled)
				sound.Play();
		}
	}

	public override void  setOn ()
	{
		isOn = true;
	}

	public override void  setOff ()
	{
		isOn = false;
	}

	public virtual void  Main ()
	{
	}
}
