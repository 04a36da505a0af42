/*
 * Keeps the screen orientation in line with how the device is held, through a shared component
 * created on first use. orientateDevice also tells AdvertizingCenter to hide its ads in landscape
 * and show them in portrait. The Android variant, which checkOrientateDevice calls, only rotates
 * the screen.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class EnvironmentCenter : MonoBehaviour
{
	private static EnvironmentCenter defaultCenter;
	private string modelName = string.Empty;
	public static EnvironmentCenter DefaultCenter()
	{
		// Unlike the advertising centers, this object is not kept across scene loads, so it goes
		// away with its scene and the next call makes a new one.
		if (!EnvironmentCenter.defaultCenter)
		{
			GameObject obj = new GameObject("Device Center");
			EnvironmentCenter.defaultCenter = obj.AddComponent(typeof(EnvironmentCenter)) as EnvironmentCenter;
		}
		return EnvironmentCenter.defaultCenter;
	}
	public virtual void setUpEnvironment()
	{
		this.modelName = iPhoneSettings.model;
		return;
	}
	public virtual void RateTheGame()
	{
		return;
	}
	public virtual void allowMenuRotate()
	{
		return;
	}
	public virtual void stopMenuRotate()
	{
		return;
	}
	public virtual void checkOrientateDevice()
	{
		this.orientateDeviceAndroid();
		return;
	}
	public virtual void orientateDevice()
	{
		// Each case changes the screen only when it differs, so the ad visibility call runs once
		// per actual change. Face-up, face-down and unknown readings leave everything as it is.
		switch (Input.deviceOrientation)
		{
			case DeviceOrientation.Portrait:
				if (Screen.orientation != ScreenOrientation.Portrait)
				{
					Screen.orientation = ScreenOrientation.Portrait;
					AdvertizingCenter.DefaultCenter().setOrientationVisibility(false);
				}
				break;
			case DeviceOrientation.PortraitUpsideDown:
				if (Screen.orientation != ScreenOrientation.PortraitUpsideDown)
				{
					Screen.orientation = ScreenOrientation.PortraitUpsideDown;
					AdvertizingCenter.DefaultCenter().setOrientationVisibility(false);
				}
				break;
			case DeviceOrientation.LandscapeRight:
				if (Screen.orientation != ScreenOrientation.LandscapeRight)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
					AdvertizingCenter.DefaultCenter().setOrientationVisibility(true);
				}
				break;
			case DeviceOrientation.LandscapeLeft:
				if (Screen.orientation != ScreenOrientation.LandscapeLeft)
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
					AdvertizingCenter.DefaultCenter().setOrientationVisibility(true);
				}
				break;
		}
	}
	public virtual void orientateDeviceAndroid()
	{
		switch (Input.deviceOrientation)
		{
			case DeviceOrientation.Portrait:
				if (Screen.orientation != ScreenOrientation.Portrait)
				{
					Screen.orientation = ScreenOrientation.Portrait;
				}
				break;
			case DeviceOrientation.PortraitUpsideDown:
				if (Screen.orientation != ScreenOrientation.PortraitUpsideDown)
				{
					Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				}
				break;
			case DeviceOrientation.LandscapeRight:
				if (Screen.orientation != ScreenOrientation.LandscapeRight)
				{
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
				break;
			case DeviceOrientation.LandscapeLeft:
				if (Screen.orientation != ScreenOrientation.LandscapeLeft)
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				}
				break;
		}
	}
	public virtual bool forcePhone()
	{
		// True on devices and false in the editor.
		return !UnityEngine.Application.isEditor;
	}
	public virtual bool hasGCAccess()
	{
		// The local is always false, so this always returns true.
		bool actv = false;
		return !actv;
	}
	public virtual void Main()
	{
		return;
	}
}
