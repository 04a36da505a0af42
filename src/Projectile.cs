/*
 * Launches a physics ball: LaunchMe places and pushes it, may schedule its destruction and plays
 * its sound, then the collision and trigger callbacks pass hits on to the touched objects through
 * SendMessage and stop any attached ConstantForce after the first collision.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	public float strength = 2000;
	private bool dieOnContact = false;
	private float dieTime = 4;
	private bool useTime = true;
	private bool isDead = false;
	private ConstantForce cf;
	private bool useGrav = false;
	private bool isChangedScale = false;

	public virtual void LaunchMe(Vector3 startLocation, Vector3 flightPath)
	{
		LaunchMe(startLocation,flightPath, true, 4, false);
	}

	public virtual void LaunchMe(Vector3 startLocation, Vector3 flightPath, bool _useTime, float _dieTime, bool _dieOnContact){
		dieOnContact = _dieOnContact;
		useTime = _useTime;
		dieTime = _dieTime;

		
		Transform ballTransform = gameObject.transform;
		ballTransform.position = startLocation;
		
		Rigidbody ballRigidbody = gameObject.rigidbody;
		// Multiplying by mass makes the resulting acceleration depend only on flightPath and
		// strength, not on the body's mass.
		ballRigidbody.AddForce( flightPath*ballRigidbody.mass*strength );
		
		if(useTime) GameObject.Destroy( gameObject, dieTime );
		
		cf = gameObject.GetComponent(typeof(ConstantForce)) as ConstantForce;
		
		// useGrav records that the ConstantForce still has to be zeroed on the next collision.
		if( cf != null ) useGrav = true;
		
		AudioSource audioSource = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		if( audioSource != null  && SoundControlButton.soundEnabled == true )audioSource.Play();
		
		
	}


	public virtual void forceDestroy(){
		// isDead stops a second Destroy from being scheduled when forceDestroy is called again.
		if( !isDead ){
			GameObject.Destroy( gameObject, 0.1f );
			isDead = true;
		}
	}

	public virtual void OnCollisionEnter(Collision collision){
		if( useGrav ){
			cf.force = new Vector3(0,0,0);
			useGrav = false;
		}
		
		foreach (ContactPoint contact in collision.contacts) {
			GameObject other = contact.otherCollider.gameObject;
			other.SendMessage("hitByBall", contact, SendMessageOptions.DontRequireReceiver);
			// Destruction is delayed by 0.1 seconds, so every contact in this loop still gets its
			// message.
			if( dieOnContact )GameObject.Destroy(gameObject, 0.1f);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other){
		Collider ballCollider = gameObject.GetComponent(typeof(Collider)) as Collider;
		other.SendMessage("onTriggerBall", this, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void IncreaseSize(float factor){
		// The flag lets the size change happen at most once, so repeated calls do not compound the
		// factor.
		if( !isChangedScale ){
			isChangedScale = true;
			transform.localScale = transform.localScale * factor;
		}
	}

	public virtual void MakeInvisible(){
		renderer.enabled = false;
	}
}
