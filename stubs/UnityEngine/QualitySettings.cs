// Stand-in for Unity's UnityEngine.QualitySettings: the settings the scripts write (kept, no effect).
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
