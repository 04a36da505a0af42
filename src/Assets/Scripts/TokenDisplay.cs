/*
 * Shows the token amount in a text display when currency is enabled and listens for
 * "OnUpdateTokenDisplay". Each such notification plays this object's sound, spawns a particle
 * effect destroyed after three seconds and redraws the amount.
 */
using UnityEngine;

[System.Serializable]
public class TokenDisplay : MonoBehaviour {
	public TextDisplay tokenDisplay;
	public GameObject particle;
	
	public virtual void Start () {
		if(CurrencyManager.GetInstance().isEnabled)
		{
			int tokenCount = CurrencyManager.GetInstance().GetAmount();
			updateTokenDisplay(tokenCount);
			// Without currency enabled, the display is neither drawn nor registered for updates.
			NotificationCenter.DefaultCenter().AddObserver(gameObject,"OnUpdateTokenDisplay");
		}
		
	}
	
	public virtual void OnUpdateTokenDisplay(){
		AudioSource Audio= (AudioSource) GetComponent(typeof(AudioSource));
		if (Audio != null){
			Audio.Play();
		}
		int tokenCount = CurrencyManager.GetInstance().GetAmount();
		Debug.Log(" request to send OnUpdateTokenDisplay "+tokenCount);	
		if(particle!= null)
		{
			GameObject desEffect = Object.Instantiate(particle,transform.position,transform.rotation) as GameObject;
			Object.Destroy(desEffect, 3);
		}
		updateTokenDisplay(tokenCount);
	}

	public virtual void updateTokenDisplay(int amount){
		if(tokenDisplay != null)
		{
			// A negative amount clears the text; otherwise "a" is appended, so 25 draws as "25a".
			if(amount < 0){
				tokenDisplay.DrawText("");
			}else{
			 	tokenDisplay.DrawText(""+amount+"a");
			 }
		}
	}
}
