// Stand-in for the Tapjoy plug-in (TapjoyManager): the Java TapjoyConnect object is an AndroidJavaObject,
// which only records the calls made on it; the user id is kept in a field. No network.
using UnityEngine;

public class TapjoyManager
{
	static TapjoyManager instance;

	public AndroidJavaObject tapjoyConnectInstance = new AndroidJavaObject("com.tapjoy.TapjoyConnect");
	public string userId;

	public static TapjoyManager GetInstance()
	{
		if (instance == null)
			instance = new TapjoyManager();
		return instance;
	}

	public void setUserId(string id)
	{
		userId = id;
	}
}
