// Stand-in for the AdMob Android plug-in (AdMobAndroid, AdMobAndroidAd, AdMobAndroidManager,
// AdMobAndroidEventListener). No network: with test devices set, AdMob serves a test banner, so creating or
// refreshing the banner answers "received" on the next frame (the manager's Update). The listener hands
// that on as OnReceivedAd to the object it sits on. A host may also call AdMobAndroidManager.receivedAd().
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
	phone320x50
}

public class AdMobAndroid
{
	public static bool bannerHidden;

	public static void init(string publisherId)
	{
	}

	public static void setTestDevices(string[] testDevices)
	{
	}

	public static float getScreenDensity()
	{
		return 1f;
	}

	public static void createBanner(AdMobAndroidAd type, float x, float y)
	{
		bannerHidden = false;
		AdMobAndroidManager.Answer();
	}

	public static void refreshAd()
	{
		AdMobAndroidManager.Answer();
	}

	public static void destroyBanner()
	{
	}

	public static void hideBanner(bool hide)
	{
		bannerHidden = hide;
	}
}

public class AdMobAndroidManager : MonoBehaviour
{
	public static event Action receivedAdEvent;

	static bool pending;

	internal static void Answer()
	{
		pending = true;
	}

	public static void receivedAd()
	{
		if (receivedAdEvent != null)
			receivedAdEvent();
	}

	public void Update()
	{
		if (!pending) return;
		pending = false;
		receivedAd();
	}
}

public class AdMobAndroidEventListener : MonoBehaviour
{
	public void OnEnable()
	{
		AdMobAndroidManager.receivedAdEvent += receivedAd;
	}

	public void OnDisable()
	{
		AdMobAndroidManager.receivedAdEvent -= receivedAd;
	}

	void receivedAd()
	{
		gameObject.SendMessage("OnReceivedAd", null, SendMessageOptions.DontRequireReceiver);
	}
}
