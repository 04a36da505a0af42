/*
 * Shows achievement text on one persistent banner that slides up from hideY to displayY, stays
 * about six seconds, slides back and then shows the next queued message. GetInstance finds or
 * builds the banner object and init parks it hidden. showAchievement either starts a display or
 * queues the text while isOnDisplay is set. Timed Invoke calls chain hideAchievement into
 * hideImmediate, and hideImmediate takes the next entry from myQueue.
 */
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
		// Starts as true so that text sent before Start is queued; checkStart clears it and shows
		// the first queued entry.
		isOnDisplay = true;
	}

	public static DisplayAchievement GetInstance()
	{
		if (!instance)
		{
			// Reuses a banner already in the scene by object name, or else instantiates the
			// Resources prefab of that name and renames it so later Find calls hit it.
			GameObject popUpObject = GameObject.Find("DisplayAchievement");
			if (popUpObject == null)
			{
				popUpObject = (GameObject)Instantiate(Resources.Load("DisplayAchievement"));
				popUpObject.name = "DisplayAchievement";
			}
			instance = (DisplayAchievement)popUpObject.GetComponent(typeof(DisplayAchievement));
			if (instance == null)
			{
				instance = (DisplayAchievement)popUpObject.AddComponent(typeof(DisplayAchievement));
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
		// The true argument includes inactive children, so every renderer under the banner is
		// switched off.
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
		foreach (Renderer renderer in componentsInChildren)
		{
			renderer.enabled = false;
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
			string str = (string)myQueue.Get(0);
			myQueue.RemoveAt(0);
			// Cleared before the call so showAchievement displays this entry instead of queuing it
			// again.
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
		foreach (Renderer renderer in componentsInChildren)
		{
			renderer.enabled = false;
		}
		if (myQueue.length >= 1)
		{
			string str = (string)myQueue.Get(0);
			myQueue.RemoveAt(0);
			showAchievement(str);
		}
	}

	/// <summary>
	/// Timeline for one message: the banner rises over 0.6s, hiding begins at 6s, it is back down
	/// at 6.6s, and hideImmediate at 6.75s frees it and shows the next queued text, so queued
	/// messages follow about 6.75s apart. The argument is cast to string here and when dequeued, so
	/// only strings may be passed.
	/// </summary>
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
			displayText.DrawText((string)str);
		}
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
		foreach (Renderer renderer in componentsInChildren)
		{
			renderer.enabled = true;
		}
		if (particle != null)
		{
			GameObject particleObject = (GameObject)Instantiate(particle, new Vector3(-2f, -8f, 2f), Quaternion.identity);
			particleObject.layer = this.gameObject.layer;
		}
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", displayY);
		hashtable.Add("time", 0.6f);
		hashtable.Add("easetype", "easeOutBack");
		iTween.MoveTo(this.gameObject, hashtable);
		Invoke("hideAchievement", 6f);
	}

	public virtual void hideAchievement()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("y", hideY);
		hashtable.Add("time", 0.6f);
		hashtable.Add("easetype", "easeInBack");
		iTween.MoveTo(this.gameObject, hashtable);
		// The 0.75s delay outlasts the 0.6s tween, so renderers are disabled only after the banner
		// has moved out of view.
		Invoke("hideImmediate", 0.75f);
	}

	public virtual void Main()
	{
	}
}
