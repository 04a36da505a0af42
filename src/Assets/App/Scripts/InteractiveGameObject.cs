/*
 * Base component for objects that take touch input. Each on… method is an empty hook whose name
 * matches a message that InteractionObject sends, so a subclass overrides only the phases it
 * needs.
 */
using UnityEngine;
[System.Serializable]
 public class InteractiveGameObject : MonoBehaviour {
	public virtual void Start (){
	}
	public virtual void grabThisObject (GameObject rayCastManager){
		// With no SendMessageOptions given, the manager is expected to have a performPickUp
		// receiver.
		rayCastManager.SendMessage("performPickUp",gameObject);
	}
	public virtual void onBeginTouch (InteractionObject io){}
	public virtual void onMoveTouch (InteractionObject io){}
	public virtual void onLostTouch (InteractionObject io){}
	public virtual void onStationaryTouch (InteractionObject io){}
	public virtual void onEndTouch (InteractionObject io){}
	public virtual void onCancelTouch (InteractionObject io){}
	public virtual void Awake (){}
	public virtual void doAction (){}
	public virtual void setOn (){}
	public virtual void setOff (){}
public InteractiveGameObject() {
}
public virtual void Main() {
}
}
