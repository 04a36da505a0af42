/*
 * Switches the global Physics.gravity between zero and the value captured on enable or start, and
 * puts it back on disable. gravityFlag records whether gravity is on. Turning gravity back on
 * posts "UnSleepAllBlocks".
 */
using UnityEngine;

[System.Serializable]
public class ToggleGravitySwitch : MonsterSwitch {
	public bool shootAchievement =false;
	public Vector3 startGravity;
	public bool gravityFlag = true;
	
	public override void Start () {
		startGravity = Physics.gravity;
		
		// The flag is inverted before the switch call so toggleGravity flips it back: true ends
		// with normal gravity and the switch on, false with zero gravity and the switch off.
		switch(gravityFlag)
		{
			case true:
				gravityFlag = false;
				switchOn();
				break;
			case false:
				gravityFlag = true;
				switchOff();
				break;
		}
		
		// Runs last so startState records the activated value set just above.
		base.Start ();
	}
	
	public virtual void OnEnable () {
		startGravity = Physics.gravity;
	}
	
	public virtual void OnDisable () {
		// Restores the captured gravity so disabling the switch does not leave the scene without
		// gravity.
		Physics.gravity = startGravity;
	}
	
	public override void switchOn()
	{
		print("hello:");
		toggleGravity();
		base.switchOn();
		if(shootAchievement){
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.HIDDEN_SWITCH);
		}
	}
	
	public override void switchOff()
	{
		toggleGravity();
		base.switchOff();
	}

	public virtual void toggleGravity(){
		switch(gravityFlag)
		{
			case true:
			 Physics.gravity = new Vector3(0, 0, 0);
			 gravityFlag = false;
			 break;	
			case false:
				NotificationCenter.DefaultCenter().PostNotification(gameObject, "UnSleepAllBlocks");
				 Physics.gravity = startGravity;
				 gravityFlag = true;
			break;
		}
	}
}
