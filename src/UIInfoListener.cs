using UnityEngine;

/// <summary>
/// Shows a text beside its object while the object is held (through UIDescPopup), like
/// UIMonthListener; pos names the side of the object the box leans from, so edge items can keep
/// it on screen.
/// </summary>
public class UIInfoListener : MonoBehaviour
{
	public enum Pos
	{
		Left,
		Right
	}

	/// <summary>
	/// The text shown. It hides Object.name, so setting it leaves the object's own name (by which
	/// its screen finds it) as it is.
	/// </summary>
	public new string name = string.Empty;

	public Pos pos = Pos.Left;

	public void OnPress(bool isDown)
	{
		if (isDown)
		{
			// Anchored at its left, the box opens to the right of the object, and the other way round.
			UIDescPopup.SetActive(true, gameObject, name, string.Empty, string.Empty, pos == Pos.Left ? UIDescPopup.PosDir.Right : UIDescPopup.PosDir.Left);
		}
		else
		{
			UIDescPopup.SetActive(false, null, string.Empty, string.Empty, string.Empty, UIDescPopup.PosDir.Right);
		}
	}
}
