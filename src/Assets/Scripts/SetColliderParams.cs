/*
 * At start, builds one PhysicMaterial from the inspector friction and bounce values and assigns it
 * to every collider on this object and its children, inactive ones included.
 */
using UnityEngine;

[System.Serializable]
public class SetColliderParams : MonoBehaviour {
	public float dynamicFriction = 0.5f;
	public float staticFriction = 0.5f;
	public float bouncyness = 0.5f;
	// Use this for initialization
	public virtual void Start () {
		print("start material");
		PhysicMaterial mat = new PhysicMaterial();
		mat.dynamicFriction = dynamicFriction;
		mat.staticFriction = staticFriction;
		mat.bounciness = bouncyness;
		Component[] targets = gameObject.GetComponentsInChildren(typeof(Collider),true);
		foreach(Component col in targets)
		{
			Collider targetCollider = col as Collider;
			targetCollider.material = mat;
		}
	}
}
