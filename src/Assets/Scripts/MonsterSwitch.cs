/*
 * Base class for switches hit by the ball. The onState and offState renderers show the state, and
 * startState keeps the initial activated value. Subclasses override switchOn and switchOff to add
 * effects. When resetTime is nonzero, leaving the start state schedules Reset to return to it.
 */
using UnityEngine;

//Base Class
[System.Serializable]
public class MonsterSwitch : MonoBehaviour {
	/// <summary>
	/// Cleared after one hit on a switch that is not a toggle; only Reset sets it again.
	/// </summary>
	protected bool isEnabled = true;
	protected bool startState = false;
	public bool activated = true;
	public Renderer onState;
	public Renderer offState;
	public bool isToggle = true;
	public float resetTime = 0;
	/// <summary>
	/// Repeated contacts from the same collider are ignored until a different collider hits.
	/// </summary>
	private Collider lastHit;
	
	public virtual void Start () {
		setStartState();
	}
	
	public virtual void setStartState()
	{
		switch(activated)
		{
			case true:
				onState.enabled = true;
				offState.enabled = false;
				break;
			case false:
				onState.enabled = false;
				offState.enabled = true;
				break;
		}
		startState = activated;
	}
	
	public virtual void switchOn()
	{
		activated = true;
		onState.enabled = true;
		offState.enabled = false;
		// Reset is scheduled only when this change moves away from startState.
		if(activated!=startState && resetTime!=0)
			Invoke("Reset",resetTime);
	}
	
	public virtual void switchOff()
	{
		activated = false;
		onState.enabled = false;
		offState.enabled = true;
		if(activated!=startState && resetTime!=0)
			Invoke("Reset",resetTime);
	}
	
	public virtual void Reset(){
		isEnabled = true;
		if(startState){
			switchOn();
		}else{
		   switchOff();
		}
	}
	
	public virtual void hitByBall(ContactPoint contact)
	{
		if(contact.thisCollider != lastHit)
		{
			Debug.Log("isEnabled:"+isEnabled+", activated:"+activated);
			if(isEnabled)
			{
				switch(activated)
				{
					case false:
						switchOn();
						break;
					case true:
					// With a nonzero resetTime, a hit cannot turn an active switch off; it stays
					// on until Reset.
					if(resetTime==0)
						switchOff();
						break;
				}
				
				if(!isToggle)
					isEnabled = false;
			}
			lastHit = contact.thisCollider;
		}
	}
}
