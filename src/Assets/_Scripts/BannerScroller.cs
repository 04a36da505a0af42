/*
 * Scrolls two transforms leftward as a looping pair and, on click, opens a store page with a
 * two-second lockout. Each Update moves scrollA, wraps it forward by change once it passes
 * -change, then places scrollB exactly one change to the left or right of scrollA.
 */
using UnityEngine;

[System.Serializable]
public class BannerScroller : RollOverButton {
	
	private bool				isUsed=false;
	public	Transform			scrollA;
	public	Transform			scrollB;
	private float				change=48.93f;
	public	float				scrollSpeed=5;
	
	public override void Start() {
		base.Start();
	}
	
	public virtual void Update() {
		float offset=-Time.deltaTime*scrollSpeed;
		//update a
		float tempA=scrollA.position.x+offset;
		// Wrap example: with change 48.93, an x of -49.0 becomes -0.07, so scrollA restarts near 0
		// instead of running off to the left.
		tempA=(tempA>=-change) ? tempA : tempA+change;
		Vector3 tempPositionA=scrollA.position;
		tempPositionA.x=tempA;
		scrollA.position=tempPositionA;
		
		//update b
		if(scrollA.position.x >= -change/2) {
			float tempB=scrollA.position.x-change;
			Vector3 tempPositionB=scrollB.position;
			tempPositionB.x=tempB;
			scrollB.position=tempPositionB;
		} else {
			float tempB=scrollA.position.x+change;
			Vector3 tempPositionB=scrollB.position;
			tempPositionB.x=tempB;
			scrollB.position=tempPositionB;
		}
	}
	
	public override void doAction() {
		if(!isUsed) {
			base.doAction();
			Debug.Log("do play button action");
			Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=YOUR_APP_ID&mt=8");
			isUsed=true;
			// isUsed blocks repeat clicks until resetButton runs two seconds later.
			Invoke("resetButton", 2);
		}
	}
	
	public virtual void resetButton() {
		isUsed=false;
	}
}
