// Stand-in for the Etcetera plug-in (EtceteraBinding): no web view and no activity indicator here;
// the page asked for is kept in a field.
public class EtceteraBinding
{
	public static string webPage;

	public static void showWebPage(string url)
	{
		webPage = url;
	}

	public static void hideActivityView()
	{
	}
}
