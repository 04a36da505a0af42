/*
 * Holds the state of one touch that has grabbed a game object, and relays each touch phase to that
 * object by name through SendMessage. createIO must run first, since it sets the target that every
 * other method sends to. Each phase method stores the latest ProxyTouch in evt before sending, so
 * a receiver reads the current touch from the object it is passed.
 */
using UnityEngine;
[System.Serializable]
 public class InteractionObject {
	public int fingerId;
	public GameObject target;
	public float grabTime;
	public ProxyTouch evt;
	public Vector3 touchPosition;
	public Vector3 touchNormal;
	public bool isFinished;
	public bool useCollider = true;
	public Collider coll ;
	public virtual void createIO (int fId, GameObject _target){
		coll = _target.collider;
		target = _target;
		fingerId = fId;
		// grabTime is the moment of the grab in Time.time, the seconds since the game started.
		grabTime = Time.time;
	}
	public virtual void beginTouch (ProxyTouch _evt){
		evt = _evt;
		target.SendMessage("onBeginTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	public virtual void lostTouch (ProxyTouch _evt){
		evt = _evt;
		target.SendMessage("onLostTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	public virtual void moveTouch (ProxyTouch _evt){
		evt = _evt;
		target.SendMessage("onMoveTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	public virtual void stationaryTouch (ProxyTouch _evt){
		evt = _evt;
		target.SendMessage("onStationaryTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	public virtual void endTouch (ProxyTouch _evt){
		// Ending and cancelling both set isFinished, which marks this grab as over.
		evt = _evt;isFinished = true;
		target.SendMessage("onEndTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	public virtual void cancelTouch (ProxyTouch _evt){
		evt = _evt;isFinished = true;
		target.SendMessage("onCancelTouch",this,SendMessageOptions.DontRequireReceiver);
	}
	public virtual void clearUpTouch (){
		target.SendMessage("onClearUpTouch",this,SendMessageOptions.DontRequireReceiver);
	}
}
