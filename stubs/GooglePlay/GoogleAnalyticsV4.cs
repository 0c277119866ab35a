// Stand-in for the Google Analytics v4 Unity plug-in component (no network): it only keeps the
// bundle version the game reports with.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string bundleVersion;
}
