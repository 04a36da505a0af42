using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class DisplayAchievement : MonoBehaviour
{

	private static DisplayAchievement instance;

	public HashArray myQueue;

	public float displayY;

	public float hideY;

	public TextDisplay displayText;

	public bool isOnDisplay;

	public GameObject particle;

	public DisplayAchievement()
	{
		myQueue = new HashArray();
		displayY = -4f;
		hideY = -6f;
		isOnDisplay = true;
	}

	public static DisplayAchievement GetInstance()
	{
		if (!(bool)instance)
		{
			GameObject gameObject = GameObject.Find("DisplayAchievement");
			if (gameObject == null)
			{
				gameObject = (GameObject)Instantiate(Resources.Load("DisplayAchievement"));
				gameObject.name = "DisplayAchievement";
			}
			instance = (DisplayAchievement)gameObject.GetComponent(typeof(DisplayAchievement));
			if (instance == null)
			{
				instance = (DisplayAchievement)gameObject.AddComponent(typeof(DisplayAchievement));
			}
			instance.init();
		}
		return instance;
	}

	public virtual void init()
	{
		DontDestroyOnLoad(this.gameObject);
		Vector3 position = transform.position;
		position.y = hideY;
		transform.position = position;
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
		int num2 = 0;
		Component[] array = componentsInChildren;
		int length = array.Length;
		while (num2 < length)
		{
			Renderer renderer = array[num2] as Renderer;
			renderer.enabled = false;
			checked
			{
				num2++;
			}
		}
	}

	public virtual void Start()
	{
		init();
		checkStart();
	}

	public virtual void checkStart()
	{
		if (myQueue.length >= 1)
		{
			object queued = myQueue.Get(0);
			if (!(queued is string))
			{
				queued = RuntimeServices.Coerce(queued, typeof(string));
			}
			string str = (string)queued;
			myQueue.RemoveAt(0);
			isOnDisplay = false;
			showAchievement(str);
		}
		else
		{
			isOnDisplay = false;
		}
	}

	public virtual void hideImmediate()
	{
		isOnDisplay = false;
		Vector3 position = transform.position;
		position.y = hideY;
		transform.position = position;
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
		int num3 = 0;
		Component[] array = componentsInChildren;
		int length = array.Length;
		while (num3 < length)
		{
			Renderer renderer = array[num3] as Renderer;
			renderer.enabled = false;
			checked
			{
				num3++;
			}
		}
		if (myQueue.length >= 1)
		{
			object queued = myQueue.Get(0);
			if (!(queued is string))
			{
				queued = RuntimeServices.Coerce(queued, typeof(string));
			}
			string str = (string)queued;
			myQueue.RemoveAt(0);
			showAchievement(str);
		}
	}

	public virtual void showAchievement(object str)
	{
		if (isOnDisplay)
		{
			myQueue.Add(str);
			return;
		}
		isOnDisplay = true;
		AudioSource audioSource = this.gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		if (audioSource != null && SoundControlButton.soundEnabled)
		{
			audioSource.Play();
		}
		Vector3 position = transform.position;
		position.y = hideY;
		transform.position = position;
		if (displayText != null)
		{
			object text = str;
			if (!(str is string))
			{
				text = RuntimeServices.Coerce(text, typeof(string));
			}
			displayText.DrawText((string)text);
		}
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
		int num3 = 0;
		Component[] array = componentsInChildren;
		int length = array.Length;
		while (num3 < length)
		{
			Renderer renderer = array[num3] as Renderer;
			renderer.enabled = true;
			checked
			{
				num3++;
			}
		}
		if (particle != null)
		{
			GameObject gameObject = (GameObject)Instantiate(particle, new Vector3(-2f, -8f, 2f), Quaternion.identity);
			gameObject.layer = this.gameObject.layer;
		}
		GameObject gameObject2 = this.gameObject;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", displayY);
		hashtable.Add("time", 0.6f);
		hashtable.Add("easetype", "easeOutBack");
		iTween.MoveTo(gameObject2, hashtable);
		Invoke("hideAchievement", 6f);
	}

	public virtual void hideAchievement()
	{
		GameObject gameObject = this.gameObject;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", hideY);
		hashtable.Add("time", 0.6f);
		hashtable.Add("easetype", "easeInBack");
		iTween.MoveTo(gameObject, hashtable);
		Invoke("hideImmediate", 0.75f);
	}

	public virtual void Main()
	{
	}
}
