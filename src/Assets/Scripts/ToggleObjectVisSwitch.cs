/*
 * Hides the target object while the switch is on and shows it while off; after Reset the target is
 * always shown.
 */
using UnityEngine;

[System.Serializable]
public class ToggleObjectVisSwitch : MonsterSwitch {
	public GameObject targetObject;
	
	public override void switchOn()
	{
		base.switchOn();
		targetObject.active = false;
	}
	
	public override void switchOff()
	{
		base.switchOff();
		targetObject.active = true;
	}
	
	public override void Reset(){
		base.Reset();
		targetObject.active = true;
	}
	
}
