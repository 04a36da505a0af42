/*
 * Sends named messages between GameObjects through one shared, lazily created center. Observers
 * are kept per notification name in a hashtable of lists. Posting wraps the sender, name and
 * optional data in a Notification. Each live observer then gets a Unity message whose method name
 * equals the notification name.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class Notification
{
	public GameObject sender;
	public string name;
	public string data;
	public Notification(GameObject aSender, string aName)
	{
		this.sender = aSender;
		this.name = aName;
		this.data = null;
	}
	public Notification(GameObject aSender, string aName, string aData)
	{
		this.sender = aSender;
		this.name = aName;
		this.data = aData;
	}
}
[Serializable]
public class NotificationCenter : MonoBehaviour
{
	private static NotificationCenter defaultCenter;
	private System.Collections.Hashtable notifications = new System.Collections.Hashtable();
	public static NotificationCenter DefaultCenter()
	{
		// A destroyed center tests as false in Unity, so a new one is created in its place.
		if (!NotificationCenter.defaultCenter)
		{
			GameObject obj = new GameObject("Default Notification Center");
			NotificationCenter.defaultCenter = obj.AddComponent(typeof(NotificationCenter)) as NotificationCenter;
			UnityEngine.Object.DontDestroyOnLoad(obj);
		}
		return NotificationCenter.defaultCenter;
	}
	public virtual void AddObserver(GameObject observer, string name)
	{
		System.Collections.Generic.List<GameObject> notifyList = this.notifications[name] as System.Collections.Generic.List<GameObject>;
		if (notifyList == null)
		{
			notifyList = new System.Collections.Generic.List<GameObject>();
			this.notifications[name] = notifyList;
		}
		// Repeated registration is ignored, so each observer gets one message per post.
		if (!notifyList.Contains(observer))
		{
			notifyList.Add(observer);
		}
		return;
	}
	public virtual void PostNotification(GameObject aSender, string aName)
	{
		this.PostNotification(aSender, aName, null);
		return;
	}
	public virtual void PostNotification(GameObject aSender, string aName, string aData)
	{
		Notification aNotification = new Notification(aSender, aName, aData);
		System.Collections.Generic.List<GameObject> notifyList = this.notifications[aName] as System.Collections.Generic.List<GameObject>;
		if (notifyList == null)
		{
			return;
		}
		// Destroyed observers compare equal to null in Unity, so they are pruned here.
		notifyList.RemoveAll(delegate(GameObject observer) { return observer == null; });
		// Iterating over a copy lets a handler call AddObserver on this list without breaking the
		// loop.
		foreach (GameObject observer in notifyList.ToArray())
		{
			if (observer != null)
			{
				// Observers with no method of this name are skipped silently.
				observer.SendMessage(aName, aNotification, SendMessageOptions.DontRequireReceiver);
			}
		}
		return;
	}
}
