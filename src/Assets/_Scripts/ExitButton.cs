/*
 * Quits the application when clicked, after the base RollOverButton action has run.
 */
using UnityEngine;

[System.Serializable]
public class ExitButton : RollOverButton {
	
	private bool isUsed=false;
	
	public override void Start() {
		base.Start();
	}

	public override void doAction() {
		if(!isUsed) {
			base.doAction();
			Application.Quit();
		}
	}
	
	public virtual void resetButton() {
		isUsed=false;
	}
}
