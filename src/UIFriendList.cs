using UnityEngine;

/// <summary>
/// The friend list. Once the account is linked to Facebook, LoadFacebookFriend turns the list to
/// the Facebook friends: the link button goes and the Facebook list shows.
/// </summary>
public class UIFriendList : MonoBehaviour
{
	private static UIFriendList s_inst;

	void OnEnable()
	{
		s_inst = this;
	}
	void OnDisable()
	{
		s_inst = null;
	}

	public static UIFriendList GetInst()
	{
		return s_inst;
	}

	public static bool GetActive()
	{
		if (s_inst == null)
		{
			return false;
		}
		return s_inst.gameObject.activeSelf;
	}

	public void LoadFacebookFriend()
	{
		transform.FindChild("FacebookBtn").gameObject.SetActive(false);
		transform.FindChild("FacebookList").gameObject.SetActive(true);
	}
}
