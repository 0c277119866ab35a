using UnityEngine;

/// <summary>
/// Tutorial progress. A cleared tutorial is kept on the device in PlayerPrefs "Tutorial_&lt;index&gt;"
/// (1 = cleared), so clearing the application data shows the tutorials again.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Delete()
	{
	}

	public bool GetTutorialClear(int index)
	{
		return PlayerPrefs.GetInt("Tutorial_" + index, 0) == 1;
	}
}
