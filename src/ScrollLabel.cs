using UnityEngine;

/// <summary>
/// A label in a clipped panel, for texts that may run past the panel; Set gives it its text.
/// </summary>
public class ScrollLabel : MonoBehaviour
{
	public void Set(string sz)
	{
		GetComponent<UILabel>().text = sz;
	}
}
