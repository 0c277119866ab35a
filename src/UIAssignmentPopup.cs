using UnityEngine;

/// <summary>
/// The assignment popup; the other screens only ask whether it is open (UIMaxLevelPopup hides its
/// effect under it).
/// </summary>
public class UIAssignmentPopup : MonoBehaviour
{
	private static UIAssignmentPopup s_inst;

	void OnEnable()
	{
		s_inst = this;
	}
	void OnDisable()
	{
		s_inst = null;
	}

	public static bool GetActive()
	{
		if (s_inst == null)
		{
			return false;
		}
		return s_inst.gameObject.activeSelf;
	}
}
