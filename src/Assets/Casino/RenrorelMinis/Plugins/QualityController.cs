/*
 * Sorts the device into a DisplayQuality tier by the longer side of its screen and sets an
 * antialiasing level from that tier. A single shared instance is created on first request and kept
 * across scene loads; callers read the tier and level through the getters.
 */
using System;
using UnityEngine;

[Serializable]
public class QualityController : MonoBehaviour
{
	private static QualityController defaultController;
	public DisplayQuality quality = DisplayQuality.HIGH;
	public int antialiasing;
	public static QualityController DefaultController()
	{
		if (!QualityController.defaultController)
		{
			GameObject obj = new GameObject("Quality Controller");
			// AddComponent runs Awake at once on this new active object, so the returned
			// controller already holds its tier.
			QualityController.defaultController = obj.AddComponent(typeof(QualityController)) as QualityController;
			UnityEngine.Object.DontDestroyOnLoad(obj);
		}
		return QualityController.defaultController;
	}
	// the device's class from its screen: old small screens get low res art and no antialiasing
	public virtual void Awake()
	{
		// A 960x640 screen gives 960, so MEDIUM and antialiasing 2; a 480x320 screen gives LOW and
		// 0; 1024 or more gives HIGH.
		int size = Screen.width > Screen.height ? Screen.width : Screen.height;
		if (size < 800)
		{
			this.quality = DisplayQuality.LOW;
		}
		else if (size < 1024)
		{
			this.quality = DisplayQuality.MEDIUM;
		}
		else
		{
			this.quality = DisplayQuality.HIGH;
		}
		this.antialiasing = this.quality == DisplayQuality.LOW ? 0 : 2;
		return;
	}
	public virtual DisplayQuality getQuality()
	{
		return this.quality;
	}
	public virtual int getAntialiasing()
	{
		return this.antialiasing;
	}
}
