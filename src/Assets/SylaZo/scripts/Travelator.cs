/*
 * A conveyor belt that, while its speed is nonzero, pushes colliding bodies along its forward axis
 * and scrolls the belt texture. Enable sets the speed, registers with the shared TravelatorSound
 * and wakes every rigidbody in the scene so sleeping ones feel the change. Disable returns to
 * startSpeed, and it unregisters and wakes bodies only when that speed is zero.
 */
using System;
using UnityEngine;
[Serializable]
public class Travelator : MonoBehaviour
{
	private Vector2 displace = new Vector2(0,1);
	private Vector2 offset;
	
	private MeshFilter belt;
	
	public float strengthMultiplier=5; 
	
	private float speed;
	
	public float startSpeed;
	public float maxSpeed=10;
	public bool useSound=true;
	
	private Transform parentTransform;
	public virtual void Start ()
	{
		// Walks up the parents to the root transform.
		parentTransform = transform;
		while(parentTransform.parent){
			parentTransform = parentTransform.parent;
		}
		
		// Takes the first MeshFilter on this object or its children; its material offset is where
		// scrolling starts.
		belt = gameObject.GetComponentInChildren(typeof(MeshFilter)) as MeshFilter;
		offset = belt.renderer.material.mainTextureOffset;
		Enable(startSpeed);
	}
	
	public virtual void OnCollisionEnter (Collision col)
	{
		ApplyForce(col);
	}
	
	public virtual void OnCollisionStay(Collision col)
	{
		ApplyForce(col);
	}
	
	public virtual void ApplyForce(Collision col)
	{
		if(speed != 0){
			foreach (ContactPoint contact in col.contacts) 
			{
				// Force goes on the belt's own rigidbody if it has one, otherwise on the other
				// body. It is applied once per contact point, so speed 10 with multiplier 5 pushes
				// 50 per contact.
				if(gameObject.rigidbody!=null)gameObject.rigidbody.AddForceAtPosition(transform.forward*speed*strengthMultiplier,contact.point);
				else col.rigidbody.AddForceAtPosition(transform.forward*speed*strengthMultiplier,contact.point);
			}
		}
		
 	}
	
	public virtual void Enable()
	{
		Enable(maxSpeed);
	}
	
	public virtual void Enable(float speed)
	{
		this.speed = speed;
		// The texture scrolls along v by speed units per second.
		displace.y = speed;
		if(speed!=0){
			if(useSound)TravelatorSound.GetInstance().addTravelator(this);
			Rigidbody[] rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
			
			
			foreach(Rigidbody rbItem in rigidbodies){
				rbItem.WakeUp();
			}
		}
	}
	
	public virtual void Disable()
	{
		speed = startSpeed;
		displace.y = speed;
		if(speed == 0){
			
			TravelatorSound.GetInstance().removeTravelator(this);
			Rigidbody[] rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
			
			
			foreach(Rigidbody rbItem in rigidbodies){
				rbItem.WakeUp();
			}
		}
	}
	
	public virtual void Update() {
		if(speed != 0)
		{
			offset += Time.deltaTime * displace;
        	belt.renderer.material.mainTextureOffset = offset;
		}
   	}
}
