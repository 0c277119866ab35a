using System.IO;
using UnityEngine;

/// <summary>
/// Device-side helpers.
/// </summary>
public static class PlatformUtil
{
	/// <summary>
	/// Wipes what the game keeps on the device: every PlayerPrefs key and every file and folder
	/// under Application.persistentDataPath (downloaded tables and the like).
	/// </summary>
	public static void ClearApplicationData()
	{
		PlayerPrefs.DeleteAll();

		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
		foreach (FileInfo file in dir.GetFiles())
			file.Delete();
		foreach (DirectoryInfo sub in dir.GetDirectories())
			sub.Delete(true);
	}
}
