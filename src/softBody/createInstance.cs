/*
 * Spawns pref, and pref2 if set, at the world origin through OnMouseUp, which Update also calls on
 * each left-button press.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class createInstance : MonoBehaviour
{
	public GameObject pref;
	public GameObject pref2;

	public virtual void  OnMouseUp ()
	{
		if (pref != null)
		{
			UnityEngine.Object.Instantiate(pref, new Vector3(0, 0, 0), Quaternion.identity);
			if (pref2 != null)
				UnityEngine.Object.Instantiate(pref2, new Vector3(0, 0, 0), Quaternion.identity);
		}
	}

	public virtual void  Update ()
	{
		// Because of this call a press anywhere spawns, not only a release over this object's
		// collider.
		if (Input.GetMouseButtonDown(0))
			OnMouseUp();
	}

	public virtual void  Main ()
	{
	}
}
