/*
 * Initialises the mesh and links it to the shared FaceManager on a GameObject named _faceManager,
 * creating that object and component if none exists.
 */
using UnityEngine;

[System.Serializable]
public class FaceModel : MeshObject {
	
    public override void init() {
        base.init();
        var managerObj = GameObject.Find("_faceManager");
        if (managerObj == null) {
            managerObj = new GameObject("_faceManager");
            managerObj.AddComponent(typeof(FaceManager));
        }
        quadManager = managerObj.GetComponent(typeof(FaceManager)) as FaceManager;

    }
	
    public override void populateMesh() {
        base.populateMesh();
    }
    
}
