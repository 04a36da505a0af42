/*
 * Saves and swaps the layers of the renderers under one GameObject, then puts them back. isolate
 * must run before resetlayer. destroy only drops the target, so a later resetlayer does nothing.
 */
using UnityEngine;
[System.Serializable]
 public class IsolationObject {
	public GameObject target;
	public int isolationLayer;
	public int formerLayerMask;
	public System.Collections.Hashtable formerLayers = new System.Collections.Hashtable();
	public virtual void isolate (GameObject _target, int _isolationLayer){
		target = _target;
		isolationLayer = _isolationLayer;
		formerLayerMask = target.layer;
		var objects = target.GetComponentsInChildren(typeof(Renderer),true);
		foreach(var obj in objects){
			var rend = obj as Renderer;
			GameObject newObj = rend.gameObject;
			formerLayers[newObj] = newObj.layer;
			newObj.layer = isolationLayer;
		}
	}
	public virtual void resetlayer (){
		if(target != null ){
			Object[] objects = target.GetComponentsInChildren(typeof(Renderer),true);
			foreach(Object obj in objects){
				var rend = obj as Renderer;
				GameObject newObj = rend.gameObject;
				// A renderer added after isolate has no entry, so it falls back to the layer the
				// target itself had before.
				newObj.layer = formerLayers.ContainsKey(newObj) ? (int)formerLayers[newObj] : formerLayerMask;
			}
		}
	}
	public virtual void destroy (){
		target = null;
	}
public virtual void Main() {
}
}
