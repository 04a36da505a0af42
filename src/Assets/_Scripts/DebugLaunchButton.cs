/*
 * Opens the debug panel on click, hiding the button and blocking further clicks for one second
 * until unuse shows it again.
 */
using UnityEngine;

[System.Serializable]
public class DebugLaunchButton : RollOverButton {
	
	public bool isUsed=false;
	
	public override void doAction() {
		if(!isUsed) {
			base.doAction();
			isUsed=true;
			hideButton();
			Invoke("unuse", 1.0f);
			DebugPanel.GetInstance();
		}
	}
	
	public virtual void unuse() {
		showButton();
		isUsed=false;
	}
}
