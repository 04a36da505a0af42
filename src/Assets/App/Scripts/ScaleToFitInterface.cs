/*
 * Keeps four corner markers spread to match the screen's aspect ratio. Start records the corners'
 * starting positions, makes their colliders triggers and computes the midpoints of the top and
 * bottom edges. Update watches the screen width and ScreenSplitter's height, and on any change
 * calls updatePropotions. If the width changed after the first layout, it also hides the Android
 * ad. Each corner is scaled away from its edge midpoint, so corners move along the line from that
 * midpoint.
 */
using UnityEngine;
[System.Serializable]
 public class ScaleToFitInterface : MonoBehaviour {
	public Transform topLeft;
	public Transform topRight;
	public Transform bottomLeft;
	public Transform bottomRight;
	public Transform centerLoc;
	private float lastWidth;
	private float lastHeight;
	private Vector3 topLeftStartLoc ;
	private Vector3 topRightStartLoc ;
	private Vector3 bottomLeftStartLoc ;
	private Vector3 bottomRightStartLoc ;
	private Vector3 centerTop ;
	private Vector3 centerBottom ;
	private Vector3 centerLeft ;
	private Vector3 centerRight ;
	private Vector3 centerPos ;
	public virtual void Start (){
		topLeftStartLoc = topLeft.position;
		topRightStartLoc = topRight.position;
		bottomLeftStartLoc = bottomLeft.position;
		bottomRightStartLoc = bottomRight.position;
		GameObject go = null;
		Collider coll = null;
		go = topLeft.gameObject;
		coll = go.GetComponent(typeof(Collider)) as Collider;
		if(coll != null){coll.isTrigger = true;}
		go = topRight.gameObject;
		coll = go.GetComponent(typeof(Collider)) as Collider;
		if(coll != null){coll.isTrigger = true;}
		go = bottomLeft.gameObject;
		coll = go.GetComponent(typeof(Collider)) as Collider;
		if(coll != null){coll.isTrigger = true;}
		go = bottomRight.gameObject;
		coll = go.GetComponent(typeof(Collider)) as Collider;
		if(coll != null){coll.isTrigger = true;}
		// Midpoint of two points: start plus half the vector to the other point.
		centerTop = topLeftStartLoc + ((-topLeftStartLoc + topRightStartLoc)*0.5f);
		centerBottom = bottomLeftStartLoc + ((-bottomLeftStartLoc + bottomRightStartLoc)*0.5f) ;
		centerLeft = topLeftStartLoc + ((-topLeftStartLoc + bottomLeftStartLoc)*0.5f) ;
		centerRight = topRightStartLoc + ((-topRightStartLoc + bottomRightStartLoc)*0.5f) ;
		float w = Screen.width*1.0f;
		float h = ScreenSplitter.GetHeight()*1.0f;
		updatePropotions(w,h);
	}
	public virtual void Update (){
		float w = Screen.width*1.0f;
		float h = ScreenSplitter.GetHeight()*1.0f;
		// lastWidth and lastHeight start at 0, so the first Update lays out again, and the
		// lastWidth check keeps the ad from being hidden then.
		if( lastHeight != h || lastWidth != w){
			if(lastWidth != w && lastWidth != 0){AndroidAdvertizingCenter.DefaultCenter().HideAd();}
			updatePropotions(w,h);
			lastHeight = h;
			lastWidth = w;
		}
	}
	public virtual void updatePropotions (float w,float h){
		// diff is the aspect ratio relative to 2:3. For 768 by 1024 it is 0.75 / 0.6666667 =
		// 1.125, so each corner ends 12.5% farther from its edge midpoint than at start. At
		// exactly 2:3, diff is 1 and corners return to their starting places.
		var diff = ((w/h) / (0.6666667f));
		topLeft.position = centerTop + ((-centerTop + topLeftStartLoc) * diff);
		topRight.position = centerTop + ((-centerTop + topRightStartLoc) * diff);
		bottomLeft.position = centerBottom + ((-centerBottom + bottomLeftStartLoc) * diff);
		bottomRight.position = centerBottom + ((-centerBottom + bottomRightStartLoc) * diff);
	}
public ScaleToFitInterface() {
}
public virtual void Main() {
}
}
