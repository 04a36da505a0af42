/*
 * Sends "performUpdate" each frame to every registered GameObject, so objects can be driven from
 * one central Update. The single instance is created on first request and, unlike the other
 * plug-in singletons, is not kept across scene loads. Destroyed objects are pruned first, and the
 * loop runs over a copy, so a receiver may register or remove objects during its call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UpdateCenter : MonoBehaviour
{
	private static UpdateCenter defaultCenter;
	private List<GameObject> updateObjects = new List<GameObject>();
	public static UpdateCenter DefaultCenter()
	{
		if (!UpdateCenter.defaultCenter)
		{
			GameObject obj = new GameObject("Update Center");
			UpdateCenter.defaultCenter = obj.AddComponent(typeof(UpdateCenter)) as UpdateCenter;
		}
		return UpdateCenter.defaultCenter;
	}
	public virtual void addUpdateObject(GameObject go)
	{
		// Registering an object twice has no effect, so it still gets one message per frame.
		if (!this.updateObjects.Contains(go))
		{
			this.updateObjects.Add(go);
		}
		return;
	}
	public virtual void removeUpdateObject(GameObject go)
	{
		this.updateObjects.Remove(go);
		return;
	}
	public virtual void Update()
	{
		this.updateObjects.RemoveAll(delegate(GameObject go) { return go == null; });
		foreach (GameObject go in this.updateObjects.ToArray())
		{
			if (go != null)
			{
				go.SendMessage("performUpdate", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		return;
	}
}
