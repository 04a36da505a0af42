/*
 * Posts OnGameOver when a rigidbody on an object named "ball" collides with this object.
 */
using UnityEngine;

[System.Serializable]
public class TopTrigger : MonoBehaviour {
	public TopTrigger() {}


	public virtual void OnCollisionEnter( Collision collision )
	{

		if(collision.rigidbody != null && ("ball")== collision.rigidbody.gameObject.name)
		{
			NotificationCenter.DefaultCenter().PostNotification(this.gameObject, "OnGameOver");  
		}
	}
}
