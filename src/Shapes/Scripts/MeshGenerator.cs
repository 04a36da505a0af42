/*
 * Creates a pool of mesh game objects: start makes maxGameObjects new objects, each given a
 * MeshObject by type name and initialised. The constructor sets the pool size to 100 and maxPolys
 * to 20.
 */
using UnityEngine;
[System.Serializable]
 public class MeshGenerator : MonoBehaviour {

	int maxGameObjects;
	int maxPolys;
	
	private PenObject pen;
	private MeshObject[] meshObjects;
	
	public MeshGenerator(){
		maxGameObjects = 100;
		maxPolys = 20;
	}
	
	public virtual void start() {
		MonoBehaviour.print("generated");
		meshObjects = new MeshObject[maxGameObjects];
		// Each object is named "meshObject", so names do not tell the objects apart.
		for(int i = 0; i < maxGameObjects; i++){
			var go = new GameObject("meshObject");
			
			meshObjects[i] = go.AddComponent("MeshObject") as MeshObject;
			meshObjects[i].init();
		}
	}
	
	public virtual void update() {
	}
	
	public virtual void fixedUpdate() {
	}
	
	public virtual void lateUpdate() {
	}
public virtual void Main() {
}
}
