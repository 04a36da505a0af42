/*
 * Runs a rotating image ad from one shared component, created on demand and kept across scene
 * loads. startAds clones an adDisplayer prefab and fetches an XML config in the background. It
 * also starts a timed cycle: drawAdToScreen removes the current ad and schedules reDrawAd, which
 * calls it again. The config fills a list of image ads and stores ordering and timing settings in
 * PlayerPrefs. loadAd picks one entry from that list, downloads its image and shows it, and
 * goLocalAd opens the picked entry's link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ImageRequestDetails
{
	public string url;
	public string image;
	public string view;
	public string imagelite;
	public ImageRequestDetails(string _url, string _image, string _view, string _lite)
	{
		this.url = _url;
		this.image = _image;
		this.view = _view;
		this.imagelite = _lite;
	}
}
[Serializable]
public class AdvertizingCenter : MonoBehaviour
{
	private static AdvertizingCenter defaultCenter;
	private AdDisplayer adDisplayer;
	public bool adsRunning;
	public string config = "http://ads.example/promos/config.xml";
	private string url = string.Empty;
	private bool forceDefault;
	public Hashtable[] addHash;
	private HashArray addList = new HashArray();
	public string defaultType = string.Empty;
	public string defaultUrl = string.Empty;
	public string targetType = string.Empty;
	public string targetUrl = string.Empty;
	private bool adsArePaused;
	private bool addActive;
	private bool needRequest = true;
	public Material targetMaterial;
	public Texture defaultTexture;
	private bool localActive;
	private int gatherCount;
	private bool requestedMob;
	private bool mobView;
	private bool mobHidden;
	private bool tempHidden;
	public static AdvertizingCenter DefaultCenter()
	{
		if (!AdvertizingCenter.defaultCenter)
		{
			GameObject obj = new GameObject("Advertising Center");
			AdvertizingCenter.defaultCenter = obj.AddComponent(typeof(AdvertizingCenter)) as AdvertizingCenter;
			UnityEngine.Object.DontDestroyOnLoad(obj);
		}
		return AdvertizingCenter.defaultCenter;
	}
	public virtual void startAds()
	{
		// A paused center only resumes the redraw cycle here; the displayer and the config fetch
		// are set up only on the first start.
		if (this.adsArePaused)
		{
			this.adsArePaused = false;
			this.drawAdToScreen();
			return;
		}
		if (!this.adsRunning)
		{
			if (this.adDisplayer == null)
			{
				// Prefers an adDisplayer already in the scene and otherwise loads the prefab from
				// Resources; either way a copy is instantiated and used.
				GameObject adPrefab = GameObject.Find("adDisplayer");
				if (adPrefab == null)
				{
					adPrefab = Resources.Load("adDisplayer") as GameObject;
					adPrefab.name = "adDisplayer";
				}
				GameObject adClone = (GameObject)UnityEngine.Object.Instantiate(adPrefab, adPrefab.transform.position, adPrefab.transform.rotation);
				this.adDisplayer = adClone.GetComponent(typeof(AdDisplayer)) as AdDisplayer;
			}
			this.adsRunning = true;
			this.StartCoroutine(this.gatherWebInfo());
			this.drawAdToScreen();
		}
		return;
	}
	public virtual void stopAds()
	{
		if (this.adsRunning)
		{
			this.CancelInvoke("reDrawAd");
			this.RemoveAd();
			this.adDisplayer.hideFull();
			this.adsRunning = false;
		}
		return;
	}
	public virtual void goLocalAd()
	{
		if (this.adsRunning && this.targetType != string.Empty && !this.tempHidden)
		{
			string view = this.targetType;
			// Entries of type iad open nothing. direct opens the link outside the app, and every
			// other view shows it in a web page after menu rotation is allowed.
			if (view == "iad")
			{
				return;
			}
			if (view == "direct")
			{
				Application.OpenURL(this.targetUrl);
			}
			else if (view == "web")
			{
				EnvironmentCenter.DefaultCenter().allowMenuRotate();
				EtceteraBinding.showWebPage(this.targetUrl);
			}
			else
			{
				EnvironmentCenter.DefaultCenter().allowMenuRotate();
				EtceteraBinding.showWebPage(this.targetUrl);
			}
		}
		return;
	}
	public virtual IEnumerator gatherWebInfo()
	{
		WWW w = new WWW(this.config);
		yield return w;
		if (w.error != null)
		{
			UnityEngine.Debug.Log("error " + w.error);
			this.forceDefault = true;
		}
		else
		{
			this.forceDefault = false;
			UnityEngine.Debug.Log("returned text " + w.text);
			XMLParser parser = new XMLParser();
			this.addHash = parser.ParseString(w.text);
			// Clearing first means a repeated fetch replaces the list rather than adding
			// duplicates.
			this.addList.Clear();
			foreach (Hashtable ad in this.addHash)
			{
				if (ad != null)
				{
					// Rows without a name are ads and need url, image and view. A row with a name
					// carries the settings instead, and its interval is truncated to whole seconds
					// for the redraw timer.
					if (ad["name"] == null)
					{
						if (ad["url"] != null && ad["image"] != null && ad["view"] != null)
						{
							this.addList.Add(new ImageRequestDetails(ad["url"] as string, ad["image"] as string, ad["view"] as string, ad["imagelite"] as string));
						}
					}
					else
					{
						PlayerPrefs.SetString("localOrder", ad["order"] as string);
						PlayerPrefs.SetString("iAdProfile", ad["name"] as string);
						int freq = UnityBuiltins.parseInt(ad["freq"] as string);
						PlayerPrefs.SetInt("locFreq", freq);
						int ifreq = UnityBuiltins.parseInt(ad["ifreq"] as string);
						PlayerPrefs.SetInt("iAdFreq", ifreq);
						float interval = UnityBuiltins.parseFloat(ad["interval"] as string);
						PlayerPrefs.SetInt("iAdInterval", (int)interval);
						UnityEngine.Debug.Log(ad["name"]);
					}
				}
			}
		}
	}
	public virtual string getNextServer(string adServer, int freq, int ifreq)
	{
		UnityEngine.Debug.Log("get next");
		string newAd = adServer;
		// Switches between local and iAd, but stays put when the other side's count is zero or
		// less. For example, local with ifreq 0 stays local, local with ifreq 3 gives iAd, and any
		// other input gives local.
		if (adServer == "local")
		{
			newAd = "iAd";
			if (ifreq <= 0)
			{
				newAd = "local";
			}
		}
		else if (adServer == "iAd")
		{
			newAd = "local";
			if (freq <= 0)
			{
				newAd = "iAd";
			}
		}
		else
		{
			newAd = "local";
		}
		return newAd;
	}
	public virtual void drawAdToScreen()
	{
		// Each call clears the current ad and, unless paused, schedules reDrawAd after the stored
		// interval (30 seconds if none was saved). reDrawAd calls back here, which keeps the cycle
		// going.
		if (this.addActive)
		{
			this.RemoveAd();
		}
		this.addActive = true;
		if (!this.adsArePaused)
		{
			this.Invoke("reDrawAd", (float)PlayerPrefs.GetInt("iAdInterval", 30));
		}
		return;
	}
	public virtual void forceOrientation()
	{
		return;
	}
	public virtual void reDrawAd()
	{
		this.drawAdToScreen();
		return;
	}
	public virtual void pauseAds()
	{
		// Cancelling the pending reDrawAd is what stops the cycle; startAds or enableAds restart
		// it.
		this.adsArePaused = true;
		this.CancelInvoke("reDrawAd");
		return;
	}
	public virtual void enableAds()
	{
		if (this.adsArePaused)
		{
			this.adsArePaused = false;
		}
		if (!this.addActive)
		{
			this.reDrawAd();
		}
		return;
	}
	public virtual void disableAds()
	{
		if (this.addActive)
		{
			this.RemoveAd();
			this.showFakeAdd();
		}
		return;
	}
	public virtual void setOrientationVisibility(bool isLandScape)
	{
		if (isLandScape)
		{
			// tempHidden also makes goLocalAd ignore calls while the screen is in landscape.
			this.tempHidden = true;
			this.adDisplayer.tempHide(this.tempHidden);
		}
		else
		{
			this.tempHidden = false;
			this.adDisplayer.tempHide(this.tempHidden);
		}
		return;
	}
	public virtual void RemoveAd()
	{
		if (this.addActive)
		{
			this.CancelInvoke("reDrawAd");
			this.localActive = false;
			this.adDisplayer.StartCoroutine(this.adDisplayer.hideMe());
			this.addActive = false;
			AdBinding.destroyAdBanner();
		}
		return;
	}
	public virtual void showFakeAdd()
	{
		this.localActive = true;
		UnityEngine.Debug.Log("show fake");
		this.StartCoroutine(this.loadAd());
		return;
	}
	public virtual void displayLocalAd()
	{
		return;
	}
	public virtual IEnumerator loadAd()
	{
		if (this.addList.length > 0)
		{
			string orderStyle = PlayerPrefs.GetString("localOrder", "order");
			int localOrderNumber = PlayerPrefs.GetInt("localOrderNumber", 0);
			int leng = this.addList.length;
			int rnd = UnityEngine.Random.Range(0, leng);
			int ent = 0;
			// order cycles through the list with a counter saved in PlayerPrefs. For example, with
			// 3 ads a saved 3 wraps to 0, entry 0 is shown and 1 is saved. random picks any index,
			// and other styles use entry 0.
			if (orderStyle == "order")
			{
				if (localOrderNumber >= leng)
				{
					localOrderNumber = 0;
				}
				ent = localOrderNumber;
				localOrderNumber++;
				PlayerPrefs.SetInt("localOrderNumber", localOrderNumber);
			}
			else if (orderStyle == "random")
			{
				if (rnd >= leng)
				{
					rnd = 0;
				}
				ent = rnd;
			}
			ImageRequestDetails entry = this.addList.Get(ent) as ImageRequestDetails;
			// The link and view are taken before the download, so they change even if the image
			// then fails to load.
			this.targetUrl = entry.url;
			this.targetType = entry.view;
			string downloadimage = entry.image;
			// Screens narrower than 600 pixels use imagelite when the entry has one.
			if (UnityEngine.Screen.width < 600)
			{
				downloadimage = entry.imagelite != null ? entry.imagelite : entry.image;
			}
			WWW iconBeachImage = new WWW(downloadimage);
			yield return iconBeachImage;
			if (iconBeachImage.error != null)
			{
				UnityEngine.Debug.Log(iconBeachImage.error);
				this.forceDefault = true;
			}
			else
			{
				Texture2D loadedTexture = iconBeachImage.texture;
				UnityEngine.Debug.Log("the texture that loaded " + loadedTexture + " " + loadedTexture.width);
				// The previous texture is destroyed first. A download only replaces it and shows
				// the displayer when the new texture is wider than 50 pixels.
				UnityEngine.Object.Destroy(this.adDisplayer.mat.mainTexture);
				if (loadedTexture.width > 50)
				{
					this.adDisplayer.mat.mainTexture = loadedTexture;
					this.adDisplayer.showMe();
				}
			}
		}
	}
	public virtual void Main()
	{
		return;
	}
}
