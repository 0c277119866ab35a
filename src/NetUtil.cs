/// <summary>
/// Build facts the client sends to and checks against its servers.
/// </summary>
public static class NetUtil
{
	// The app's bundle version code: an integer that every store release raises. Managers keeps
	// the last one run in PlayerPrefs "version" and clears the stored data when it goes up.
	public static string szBundleVersion = "1";
}
