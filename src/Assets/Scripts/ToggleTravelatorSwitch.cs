/*
 * When the switch turns on, enables every listed travelator, and when it turns off, disables them,
 * reaching each one through the component named "Travelator".
 */
using UnityEngine;

[System.Serializable]
public class ToggleTravelatorSwitch : MonsterSwitch {
	public GameObject[] travelators;
	
	public override void switchOn()
	{
		Debug.Log("ToggleTravelatorSwitch.switchOn");
		base.switchOn();
		
		foreach(GameObject g in travelators)
		{
			(g.GetComponent("Travelator") as Travelator).Enable();
		}
		
	}
	
	public override void switchOff()
	{
		Debug.Log("ToggleTravelatorSwitch.switchOff");
		base.switchOff();
		foreach(GameObject g in travelators)
		{
			(g.GetComponent("Travelator") as Travelator).Disable();
		}
	}
}
