/*
 * Runs a touch button that shows the onState renderer while pressed and offState otherwise, and
 * plays any attached AudioSource on release. onBeginTouch switches it on; onEndTouch switches it
 * off and calls doAction, while losing or cancelling a touch only switches it off. showButton and
 * hideButton toggle the whole object and its child renderers, using hidden to skip repeated calls.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class RollOverButton : InteractiveGameObject
{
	public Renderer onState;
	public Renderer offState;
	/// <summary>
	/// Set in Start only when both renderers are assigned; otherwise setOn and setOff change isOn
	/// alone.
	/// </summary>
	private bool useMesh;
	public bool isOn;
	private bool hidden;
	public bool oneTouch = true;
	private bool useTrigger = true;

	public override void  Start ()
	{
		if (onState != null && offState != null)
			useMesh = true;
		if (this.collider != null && this.useTrigger)
		this.collider.isTrigger = true ;
		setOff();
		base.Start();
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
			bool endBut = true;
			if (oneTouch)
			{
				// With oneTouch set, a release while another finger is still down resets the
				// visuals but skips doAction.
				if (Input.touchCount > 1)
					endBut = false;
			}
			if (endBut)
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
			sound.Play();
	}

	public override void  setOn ()
	{
		isOn = true;
		if (useMesh )
		{
			onState. enabled = true;
			offState.enabled = false;
		}
	}

	public override void  setOff ()
	{
		isOn = false;
		if (useMesh)
		{
			onState. enabled = false;
			offState.enabled = true;
		}
	}

	public virtual void  showButton ()
	{
		Component[] objectArray ;
		if (hidden)
		{
			gameObject.active = true;
			// Passing true includes inactive children, which hideButton left deactivated.
			objectArray =  gameObject.GetComponentsInChildren(typeof(Renderer), true);
			foreach(Component c in objectArray)
			{
				Renderer childRenderers =  c as Renderer;
				childRenderers.gameObject.active = true;
				childRenderers.enabled = true;
			}
			hidden = false;
		}
		// Runs even when the button was already shown, restoring the off visuals.
		setOff();
	}

	public virtual void  hideButton ()
	{
		Component[] objectArray ;
		if (!hidden)
		{
			objectArray =  gameObject.GetComponentsInChildren(typeof(Renderer), true);
			foreach(Component c in objectArray)
			{
				Renderer childRenderers =  c as Renderer;
				childRenderers.enabled = false;
			}
			gameObject.active = false;
			hidden = true;
		}
	}

	public virtual void  Main ()
	{
	}
}
