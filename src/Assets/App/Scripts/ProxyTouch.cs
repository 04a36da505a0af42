using UnityEngine;
[System.Serializable]
 public class ProxyTouch {
	public Vector2 position;          // Position of the touch
	public ProxyTouchPhase phase;     // Describes so-called "phase" or stage of a touch. It can be just a beginning of a touch, travelling over screen or a just finished touch. See also TouchPhase enumeration.
	public Vector2 deltaPosition;     // Delta position since last change
	public float deltaTime;           // Amount of time passed since last change
	public int tapCount;              // Number of taps
	public int fingerId;              // Unique index for touch
	public Vector2 hitLoc;
	public float hitTime ;
	public bool isMouse;
public ProxyTouch() {
}
public virtual void Main() {
}
}
