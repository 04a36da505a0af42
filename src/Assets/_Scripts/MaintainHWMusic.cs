/*
 * Plays the attached music when the UseMusicToggle preference is 1, the default when unset, and
 * restores the playback position after the app resumes. DefaultMusic finds or creates a
 * _DefaultMusicContainer object and caches its component in a static field.
 */
using UnityEngine;

[System.Serializable]
public class MaintainHWMusic : MonoBehaviour {

	public	AudioSource		myMusic;
	private float			currentMusicTime;
	public static MaintainHWMusic defaultMusic;
	
	/// <summary>
	/// The cached reference is reused until it compares null, for example after the container is
	/// destroyed, and then lookup or creation runs again.
	/// </summary>
	public static MaintainHWMusic DefaultMusic() {
		if(defaultMusic==null) {
			GameObject tempGo=GameObject.Find("_DefaultMusicContainer");
			if(tempGo == null) {
				tempGo=new GameObject("_DefaultMusicContainer");
				tempGo.AddComponent(typeof(MaintainHWMusic));
			}
			defaultMusic=(tempGo.GetComponent(typeof(MaintainHWMusic)) as MaintainHWMusic);
		}
		return defaultMusic;
	}
	
	public virtual void Start () {
		if(myMusic != null && myMusic.clip != null) {
			if(PlayerPrefs.GetInt("UseMusicToggle", 1) == 1) {
				myMusic.time=0;
				myMusic.Play();
				myMusic.time=0;
			}
		}
	}
	
	public virtual void ResumeMusic() {
		if(myMusic != null) {
			myMusic.Play();
		}
	}
	
	public virtual void PauseMusic() {
		if(myMusic != null) {
			myMusic.Pause();
		}
	}
	
	public virtual void OnApplicationPause(bool tempBool) {
		if(tempBool) {
			if(myMusic != null && myMusic.clip != null) {
				// Saves the time on pause so that, on resume, Play is followed by a seek back to
				// it.
				currentMusicTime=myMusic.time;
			}
		} else {
			if(myMusic != null && myMusic.clip != null) {
				if(PlayerPrefs.GetInt("UseMusicToggle", 1) == 1) {
					myMusic.Play();
					myMusic.time=currentMusicTime;
				}
			}
		}
	}
}
