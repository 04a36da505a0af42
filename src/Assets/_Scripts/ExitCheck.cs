/*
 * Unity component exposing an inspector-editable showSplashTimeout, defaulting to 2.2.
 */
using UnityEngine;

[System.Serializable]
public class ExitCheck : MonoBehaviour {

	public float showSplashTimeout=2.2f;
	
	public virtual void Update () {
	}
	
	public virtual void OnApplicationQuit () {
	}

	public virtual void DelayedQuit () {
	}
}
