/*
 * Spawns a sparkle copy at this object's position on Start and every five seconds after, because
 * makeStars reschedules itself.
 */
using UnityEngine;

[System.Serializable]
public class GameOverStarBurst : MonoBehaviour {
	public GameObject sparkle;
	
	public virtual void Start () {
		makeStars();
	}
	
	public virtual void makeStars() {
		Instantiate (sparkle, transform.position, Quaternion.identity);
		Invoke("makeStars", 5.0f);
	}
	
	public virtual void Update () {
	
	}
}
