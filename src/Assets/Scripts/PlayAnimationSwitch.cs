/*
 * Plays the assigned animations each time the switch turns on; turning it off only swaps the base
 * renderers.
 */
using UnityEngine;

[System.Serializable]
public class PlayAnimationSwitch : MonsterSwitch {
	public Animation[] animations;
	public AnimationState[] animationStates;
	
	
	public override void Start () {
		base.Start ();
	}
	
	public override void switchOn()
	{
		base.switchOn();
		
		playAnimations();
	}
	
	public override void switchOff()
	{
		base.switchOff();
	}
	
	public virtual void playAnimations(){
		for(int i = 0;i<animations.Length;i++){
			Animation animation = animations[i];
			
			// A stopped animation is started. A running one gets speed 1, because switchOn has
			// already set activated to true before this call.
			if(animation.isPlaying == false){
				animation.Play();
				
			}else{
				foreach (AnimationState state in animation){
					if(activated)
					{
						state.speed = 1.0f;
					}else{
						state.speed = 0.0f;
					}
				}
			}
				
		}
	}
}
