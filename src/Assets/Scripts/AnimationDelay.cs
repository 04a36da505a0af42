/*
 * Starts every child Animation, including inactive ones, almost frozen at speed 0.001, then after
 * one second sets every state back to speed 1 through a delayed call to playthem.
 */
using UnityEngine;

[System.Serializable]
public class AnimationDelay : MonoBehaviour {
	private Component[] animations;
	// Use this for initialization
	public virtual void Start () {
		animations = gameObject.GetComponentsInChildren(typeof(Animation),true);
		foreach(Component i in animations){
			Animation anim = i as Animation;
			anim.Play();
			foreach (AnimationState state in anim){
				state.speed = 0.001f;
			}
		}
		// The method is looked up by name, so renaming playthem stops the release.
		Invoke("playthem", 1.0f);
	}
	
	public virtual void playthem(){
		
		for(int i=0;i<animations.Length;i++){
			Animation anim = (Animation)animations[i];
			foreach (AnimationState state in anim){
				state.speed = 1.0f;
			}
		}	
	}
}
