/*
 * Shows and hides a single banner through the AdMobAndroid plug-in and keeps ScreenSplitter's
 * reserved ad space in step with it. DefaultCenter builds the shared object with the plug-in's
 * manager and event listener and reads the screen density. ShowAd requests an ad with a 10 second
 * timeout, OnReceivedAd reveals the banner and reserves space, and HideAd removes it after 30
 * seconds.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class AndroidAdvertizingCenter : MonoBehaviour
{
	private static AndroidAdvertizingCenter defaultCenter;
	private float density = 1f;
	private string currentSize = string.Empty;
	private int currentWidth;
	private AdMobAndroidManager admobAndroidManager;
	private AdMobAndroidEventListener admobAndroidEventListener;
	public bool isLoading;
	public bool isShowing;
	public bool isCreated;
	public static AndroidAdvertizingCenter DefaultCenter()
	{
		if (!AndroidAdvertizingCenter.defaultCenter)
		{
			GameObject obj = new GameObject("Advertising Center");
			AndroidAdvertizingCenter.defaultCenter = obj.AddComponent(typeof(AndroidAdvertizingCenter)) as AndroidAdvertizingCenter;
			AndroidAdvertizingCenter.defaultCenter.admobAndroidManager = obj.AddComponent(typeof(AdMobAndroidManager)) as AdMobAndroidManager;
			AndroidAdvertizingCenter.defaultCenter.admobAndroidEventListener = obj.AddComponent(typeof(AdMobAndroidEventListener)) as AdMobAndroidEventListener;
			UnityEngine.Object.DontDestroyOnLoad(obj);
			AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
			AdMobAndroid.setTestDevices(new string[]{ "YOUR_TEST_DEVICE_ID" });
			AndroidAdvertizingCenter.defaultCenter.density = AdMobAndroid.getScreenDensity();
		}
		return AndroidAdvertizingCenter.defaultCenter;
	}
	public virtual void ShowAd()
	{
		this.ShowAd(false);
		return;
	}
	public virtual void ShowAd(bool isForce)
	{
		// A nonzero removeAds preference turns every request into a no-op.
		if (PlayerPrefs.GetInt("removeAds", 0) != 0)
		{
			return;
		}
		if (isForce || !this.isShowing && !this.isLoading)
		{
			ScreenSplitter.GetInstance().createAdSpace(0, true);
			this.currentSize = "phone320x50";
			this.isLoading = true;
			// Reset clears both flags if no ad arrives within 10 seconds, so a lost request does
			// not block later ones.
			this.CancelInvoke("Reset");
			this.Invoke("Reset", 10f);
			// A new screen width needs a new banner centred on screen. Its x is half the width
			// minus half of a 320 wide banner in density units; for example, 1080 wide at density
			// 2 gives 540 - 320 = 220.
			if (this.currentWidth != UnityEngine.Screen.width)
			{
				if (this.isCreated)
				{
					AdMobAndroid.destroyBanner();
				}
				AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, UnityEngine.Screen.width / 2 - 160 * this.density, 0f);
			}
			else
			{
				AdMobAndroid.refreshAd();
			}
			this.currentWidth = UnityEngine.Screen.width;
			this.isCreated = true;
		}
		return;
	}
	public virtual void Reset()
	{
		this.isShowing = false;
		this.isLoading = false;
		return;
	}
	public virtual void OnReceivedAd()
	{
		this.isShowing = true;
		this.isLoading = false;
		// The reserved height is 50 density-scaled units, for example 100 pixels at density 2. The
		// timeout is cancelled, and the banner is hidden again after 30 seconds.
		ScreenSplitter.GetInstance().createAdSpace((int)(50 * this.density), true);
		AdMobAndroid.hideBanner(false);
		this.CancelInvoke("Reset");
		this.CancelInvoke("HideAd");
		this.Invoke("HideAd", 30f);
		return;
	}
	public virtual void HideAd()
	{
		this.isShowing = false;
		this.isLoading = false;
		AdMobAndroid.hideBanner(true);
		this.UpdateScreenSplitter();
		return;
	}
	public virtual void UpdateScreenSplitter()
	{
		if (this.isShowing)
		{
			ScreenSplitter.GetInstance().createAdSpace((int)(50 * this.density), true);
			return;
		}
		else
		{
			ScreenSplitter.GetInstance().createAdSpace(0, true);
		}
		return;
	}
	public virtual void Main()
	{
		return;
	}
}
