/*
 * Each time the switch changes, toggles the assigned animations: a stopped animation is started,
 * and a running one resumes at speed 1 when on or freezes at 0 when off. Turning on can also
 * report the hidden switch achievement.
 */
using UnityEngine;

[System.Serializable]
public class ToggleAnimationSwitch : MonsterSwitch {
	public Animation[] animations;
	public AnimationState[] animationStates;
	public bool shootAchievement =false;
	
	public override void Start () {
		base.Start ();
	}
	
	public override void switchOn()
	{
		base.switchOn();
		
		toggleAnimations();
		// Reported on every switchOn, including the one Reset makes when startState is true.
		if(shootAchievement){
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.HIDDEN_SWITCH);
		}
		
	}
	
	public override void switchOff()
	{
		base.switchOff();
		
		toggleAnimations();
	}
	
	public virtual void toggleAnimations(){
		Debug.Log("toggleAnimations - activated:"+activated);
		for(int i = 0;i<animations.Length;i++){
			Animation animation = animations[i];
			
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
