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
