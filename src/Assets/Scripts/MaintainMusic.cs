/*
 * Remembers the music position when the app pauses and restarts playback from it on resume; each
 * resume also raises the "askRR" count when "hasOver12" is "yes".
 */
using UnityEngine;

[System.Serializable]
public class MaintainMusic : MonoBehaviour {
	public AudioSource myMusic;
	private float currentMusicTime;
	
	public virtual void OnApplicationPause(bool tempBool) {
		if(tempBool) 
		{
			//player paused
			if(myMusic.clip != null)
			{
				currentMusicTime = myMusic.time;
	 		}
		}else{
			//player resumed
			if(PlayerPrefs.GetString("hasOver12","no")=="yes")
			{
				// REVIEW RATE
				int count = PlayerPrefs.GetInt("askRR",0);
				count++;
				PlayerPrefs.SetInt("askRR",count);
			}
			if(myMusic.clip != null)
			{
				myMusic.Play();
				// Set after Play so playback continues from the saved position.
				myMusic.time = currentMusicTime;
	 		}
		}
	}
}
