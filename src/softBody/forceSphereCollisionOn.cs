/*
 * On start, turns off smoothSphereCollisions on the active MeshColliders of this object and its
 * children.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class forceSphereCollisionOn : MonoBehaviour
{
	public virtual void  Start ()
	{
		Collider[] objectArray = (Collider[]) gameObject.GetComponentsInChildren(typeof(MeshCollider));
		for (int i = 0; i < objectArray.Length; i++)
		{
			MeshCollider childColliders = objectArray[i] as MeshCollider;
			childColliders.smoothSphereCollisions = false;
		}
	}

	public virtual void  Main ()
	{
	}
}
