/*
 * Once at start, scales the field of view by two thirds of height over width, with a floor of 30;
 * at 1024 by 768, 60 becomes 60 × 0.6666667 × 0.75 ≈ 30.
 */
using UnityEngine;

[System.Serializable]
public class CameraScaler : MonoBehaviour {
	// Use this for initialization
	public virtual void Start () {
		float aspectRatio;
		Debug.Log("Camera Scaler used");
		aspectRatio = Screen.height*1.0f/Screen.width*1.0f;

		camera.fieldOfView = camera.fieldOfView*0.6666667f*aspectRatio;
		Debug.Log(camera.fieldOfView);
		if(camera.fieldOfView < 30){
			camera.fieldOfView = 30;
		}
	}
}
