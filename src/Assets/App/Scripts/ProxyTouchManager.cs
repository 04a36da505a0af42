/*
 * Turns this frame's platform touches, or the mouse when there are none, into an array of
 * ProxyTouch values with their own phase enumeration. DefaultManager lazily creates one shared
 * instance on a new game object. touches copies each Input touch and records begin times per
 * finger in beginTouches. When there are no touches, it falls back to a single mouse touch from
 * getMouseTouch. touchCount runs first because it stores hitLoc and hitTime on the press frame,
 * and getMouseTouch copies them.
 */
using UnityEngine;
[System.Serializable]
 public class ProxyTouchManager : MonoBehaviour {
	private static ProxyTouchManager defaultManager;
	public Vector2 lastPos;
	public ProxyTouchPhase lastPhase;
	public Vector2 hitLoc ;
	public float hitTime ;
	public ProxyTouch[] pTouches;
	public System.Collections.Hashtable beginTouches = new System.Collections.Hashtable();
	public static ProxyTouchManager DefaultManager (){
		// Unity's bool test on a component also treats a destroyed manager as missing, so a new
		// one is made then.
		if(!defaultManager){
			var defaultManagerGameObject = new GameObject("Default Proxy Touch Manager ");
			defaultManager = defaultManagerGameObject.AddComponent(typeof(ProxyTouchManager)) as ProxyTouchManager;
		}
		return defaultManager;
	}
	public virtual int touchCount (){
		if(Input.GetMouseButtonDown(0)){
			hitLoc = (Vector2)Input.mousePosition;
			hitTime = Time.time;
		}
		return (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Input.GetMouseButtonDown(0))? 1:0;
	}
	public virtual ProxyTouch[] touches (){
		var l = new HashArray();
		foreach(var t in Input.touches){
			var touch = new ProxyTouch();
			touch.fingerId = t.fingerId;
			touch.deltaTime = t.deltaTime;
			touch.deltaPosition = t.deltaPosition;
			touch.position = t.position;
			switch(t.phase){
				case TouchPhase.Began: touch.phase = ProxyTouchPhase.Began; beginTouches[t.fingerId] = Time.time; break;
				// Only Moved touches carry their begin time; Began, Stationary, Ended and Canceled
				// leave hitTime at 0.
				case TouchPhase.Moved: if(beginTouches[t.fingerId] != null){ touch.hitTime = (float)beginTouches[t.fingerId];} touch.phase = ProxyTouchPhase.Moved; break;
				case TouchPhase.Stationary: touch.phase = ProxyTouchPhase.Stationary; break;
				// Canceled does not remove the entry, so that finger's begin time stays until the
				// id begins again.
				case TouchPhase.Ended: touch.phase = ProxyTouchPhase.Ended; beginTouches.Remove(t.fingerId); break;
				case TouchPhase.Canceled: touch.phase = ProxyTouchPhase.Canceled; break;
				default: touch.phase = ProxyTouchPhase.Null; break;
			}
			l.Add(touch);
		}
		// Short-circuit && means touchCount, and so the press record, runs only when there are no
		// real touches.
		if(Input.touches.Length == 0 && touchCount() > 0) l.Add(getMouseTouch(0));
		var cnt = l.length;
		// A new array is made each call, empty when nothing is touching.
		pTouches = new ProxyTouch[cnt];
		if(cnt >0){
			for(int i = 0; i <cnt;++i){
				pTouches[i] = l.Get(i) as ProxyTouch;
			}
		}
		return pTouches ;
	}
	public virtual ProxyTouch getMouseTouch(int ID){
		var touch = new ProxyTouch();
		// The mouse touch always has finger id 0; ID only picks the button read below.
		touch.fingerId = 0;
		touch.deltaTime = Time.deltaTime;
		// deltaPosition is measured from the position of the previous call, not of the previous
		// frame.
		touch.deltaPosition = -lastPos + (Vector2)Input.mousePosition;
		touch.position = (Vector2)Input.mousePosition;
		touch.hitLoc = hitLoc;
		touch.hitTime = hitTime;
		touch.isMouse = true;
		if (Input.GetMouseButtonDown (ID)) {
			touch.phase = ProxyTouchPhase.Began;
		} else if (Input.GetMouseButton (ID)) {
			touch.phase = ProxyTouchPhase.Moved;
		} else if (Input.GetMouseButtonUp (ID)) {
			touch.phase = ProxyTouchPhase.Ended;
		} else if(lastPhase == ProxyTouchPhase.Ended)
		{
			touch.phase = ProxyTouchPhase.Null;
		}else {
			touch.phase = ProxyTouchPhase.Ended;//hack  for now we need to end evey touch no matter what.
		}
		lastPhase = touch.phase;
		lastPos = touch.position;
		return touch;
	}
public virtual void Main() {
}
}
