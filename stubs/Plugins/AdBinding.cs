// Stand-in for the iAd plug-in (AdBinding): there is no iAd banner here, so there is nothing to destroy.
public class AdBinding
{
	public static void destroyAdBanner()
	{
	}
}
