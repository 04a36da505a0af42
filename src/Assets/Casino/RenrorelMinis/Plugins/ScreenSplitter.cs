/*
 * Keeps a strip of the screen for an ad banner: a single instance, kept across scene loads,
 * remembers the strip's height and side and resizes the viewport of each camera registered with
 * it. Both createAdSpace and addCamera reapply the split, so a camera added after the ad space
 * still gets it. GetHeight reports the remaining pixel height without creating the instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ScreenSplitter : MonoBehaviour
{
	private static ScreenSplitter instance;
	public int adHeight;
	public bool adOnTop = true;
	private List<Camera> cameras = new List<Camera>();
	public static ScreenSplitter GetInstance()
	{
		if (!ScreenSplitter.instance)
		{
			GameObject obj = new GameObject("Screen Splitter");
			ScreenSplitter.instance = obj.AddComponent(typeof(ScreenSplitter)) as ScreenSplitter;
			UnityEngine.Object.DontDestroyOnLoad(obj);
		}
		return ScreenSplitter.instance;
	}
	// screen height left to the game beside the ad banner
	public static int GetHeight()
	{
		// With no instance there is no ad strip, so the full height is given.
		if (!ScreenSplitter.instance)
		{
			return Screen.height;
		}
		return Screen.height - ScreenSplitter.instance.adHeight;
	}
	public virtual void createAdSpace(int height, bool onTop)
	{
		this.adHeight = height;
		this.adOnTop = onTop;
		this.updateCameras();
		return;
	}
	public virtual void addCamera(Camera cam)
	{
		// Null and already registered cameras are skipped, but the split is still reapplied.
		if (cam != null && !this.cameras.Contains(cam))
		{
			this.cameras.Add(cam);
		}
		this.updateCameras();
		return;
	}
	// every added camera gives up the ad's rows of the screen (top or bottom)
	public virtual void updateCameras()
	{
		// Destroyed cameras compare equal to null in Unity, so they are dropped before any rect is
		// set.
		this.cameras.RemoveAll(delegate(Camera cam) { return cam == null; });
		// Viewport rects are fractions measured from the bottom: a 50-pixel ad on a 480-pixel
		// screen gives part of about 0.104, so with the ad on top the cameras span y 0 to 0.896. A
		// zero screen height gives 0 instead of dividing.
		float part = Screen.height > 0 ? (float)this.adHeight / Screen.height : 0f;
		foreach (Camera cam in this.cameras)
		{
			cam.rect = new Rect(0f, this.adOnTop ? 0f : part, 1f, 1f - part);
		}
		return;
	}
}
