/*
 * Shows chosen objects through a second camera placed at the main camera's pose. isolateObject
 * moves the renderers of each object to a separate layer through an IsolationObject and keeps that
 * record in isolationBin. activateCamera then turns on the second camera and this object's child
 * renderers. resetIsolation puts the layers back, and deActivateCamera hides everything again. The
 * static helpers find or create the single object named "_IsolationCamera" and send every call
 * through it.
 */
using UnityEngine;
[System.Serializable] public class IsolationCamera : MonoBehaviour {
	public Camera targetCamera;
	private Transform targetTransform;
	public Camera isolationCamera;
	private int layerMask;
	public HashArray isolationBin = new HashArray();
	public virtual void Start (){
		// Prevents a second setup, because isoCamera calls Start directly on a new instance and
		// Unity calls it again later.
		if(targetTransform != null){return;}
		// isolate assigns this value as GameObject.layer, so it is a layer index, not a bit mask.
		layerMask = 12;
		if(targetCamera == null){findMainCamera();}
		targetTransform = targetCamera.transform;
		isolationCamera.enabled = false;
		// The true argument includes inactive children, so every renderer here stays hidden until
		// activateCamera.
		var objects = gameObject.GetComponentsInChildren(typeof(Renderer),true); 
		foreach(var obj in objects){
			(obj as Renderer).enabled = false;
		}
	}
	public virtual void findMainCamera(){
		var go = GameObject.Find("_MainCamera");
		if(go == null){go = GameObject.FindWithTag("MainCamera");}
		if(go != null){
			targetCamera = go.GetComponent(typeof(Camera)) as Camera;
		}
	}
	public virtual void activateCamera (){
		if(!isolationCamera.enabled){
			// The pose is copied only when the camera is switched on, so the view does not follow
			// the target camera while it stays enabled.
			isolationCamera.transform.position = targetTransform.position;
	 		isolationCamera.transform.rotation = targetTransform.rotation;	
			isolationCamera.enabled = true;
			var objects = gameObject.GetComponentsInChildren(typeof(Renderer),true);
			foreach(var obj in objects){
				(obj as Renderer).enabled = true;
			}
		}
	}
	public virtual void deActivateCamera (){
		if(isolationCamera.enabled ){
			isolationCamera.enabled = false;
			var objects = gameObject.GetComponentsInChildren(typeof(Renderer),true);
			foreach(var obj in objects){
				(obj as Renderer).enabled = false;
			}
		}
	}
	public virtual void resetIsolation (){
		if(isolationBin.length > 0 ){
			int cnt = isolationBin.length;
			// Each pass reads and removes index 0, so the count is taken first. With three
			// records, cnt is 3 and they are restored in the order they were added.
			for(int i = 0; i < cnt;++i){
				var io = isolationBin.Get(0) as IsolationObject;
				io.resetlayer();
				io.destroy();
				isolationBin.RemoveAt(0);
			}
			isolationBin.Clear();
		}
	}
	public virtual void isolateObject (GameObject go){
		IsolationObject io = new IsolationObject();
		io.isolate(go,layerMask);
		isolationBin.Add(io);
	}
	//Static
	public static void ActivateIsolation (){
    	var ic = isoCamera();
    	ic.activateCamera();		
	}
	public static void IsolateGameObject (GameObject go){
    	var ic = isoCamera();
    	ic.isolateObject(go);
    	ic.activateCamera();		
	}
	public static void IsolateGroup (GameObject[] goList){
    	var ic = isoCamera();
		foreach(GameObject go in goList){
			if(go != null){
				ic.isolateObject(go);
			}
		}
    	ic.activateCamera();		
	}
	public static void ResetIsolation (){
    	var ic = isoCamera();
    	ic.resetIsolation();
    	ic.deActivateCamera();
	}
	public static IsolationCamera isoCamera (){
    	var go = GameObject.Find("_IsolationCamera");
    	if(!go){
            // A new object gets its own Camera, and Start runs at once so the state is ready in
            // this frame.
            go = new GameObject("_IsolationCamera");
    		var created = go.AddComponent(typeof(IsolationCamera)) as IsolationCamera;
    		created.isolationCamera = go.AddComponent(typeof(Camera)) as Camera;
    		created.Start();
    	}
    	var ic = go.GetComponent(typeof(IsolationCamera)) as IsolationCamera;
    	if(ic == null){ ic = go.AddComponent(typeof(IsolationCamera)) as IsolationCamera;}
    	return ic ;
	}
public IsolationCamera() {
}
public virtual void Main() {
}
}
