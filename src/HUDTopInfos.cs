using UnityEngine;

/// <summary>
/// The HUD's top bar: each button's "Label" shows one of the user's current values.
/// </summary>
public class HUDTopInfos : MonoBehaviour
{
	/// <summary>
	/// Action points as current/max, and the time to the next point.
	/// </summary>
	public void SetActionPoint(string szRemainTime)
	{
		SetLabel("apbtn", string.Format("{0}/{1}", Managers.I.UserInfo.CurrentActionPoint, Managers.I.UserInfo.MaxActionPoint));
		transform.FindChild("apbtn").FindChild("Time").GetComponent<UILabel>().text = szRemainTime;
	}

	/// <summary>
	/// Level and reputation.
	/// </summary>
	public void SetProfileUpdate()
	{
		SetLabel("levelbtn", string.Format("Lv.{0}", Managers.I.UserInfo.UserLevel));
		SetLabel("reputationbtn", CFunc.T(Managers.I.UserInfo.ReputationPoint));
	}

	/// <summary>
	/// Gold, Ohoo and action points.
	/// </summary>
	public void SetValueUpdate()
	{
		SetLabel("goldbtn", CFunc.T(Managers.I.UserInfo.Gold));
		SetLabel("ohoobtn", CFunc.T(Managers.I.UserInfo.Ohoo));
		SetLabel("apbtn", string.Format("{0}/{1}", Managers.I.UserInfo.CurrentActionPoint, Managers.I.UserInfo.MaxActionPoint));
	}

	void SetLabel(string szBtn, string szText)
	{
		transform.FindChild(szBtn).FindChild("Label").GetComponent<UILabel>().text = szText;
	}
}
