using System;
using UnityEngine;

/// <summary>
/// The game's message box, reached through PopupManager.P: one popup (prefab "UI/PopupManager")
/// with a title, a message and either the "decide" button (PopType.Decide) or the "yes" and "no"
/// buttons (PopType.YesNo). The button pressed closes it and answers the callback: decide and yes
/// true, no false. A ShowPopup while it is open replaces what it shows.
/// </summary>
public class PopupManager : MonoBehaviour
{
	private static PopupManager s_inst;

	public static PopupManager P
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/PopupManager", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "PopupManager";

				CFunc.UIChildAttach(go);
				// In front of the other popups (z -200).
				go.transform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);
				go.transform.localScale = Vector3.one;
			}
			return s_inst;
		}
	}

	public EUtil.PopupID ID = EUtil.PopupID.None;
	private Action<bool> callback;

	void OnEnable()
	{
		s_inst = this;
	}
	void OnDisable()
	{
		s_inst = null;
	}

	/// <summary>
	/// The callers give no captions (szDecide, szYes, szNo), so the buttons keep their own.
	/// </summary>
	public void ShowPopup(EUtil.PopType type, EUtil.PopupID id, string szTitle, string szMsg, Action<bool> result, string szDecide = "", string szYes = "", string szNo = "")
	{
		ID = id;
		callback = result;

		transform.FindChild("Title").GetComponent<UILabel>().text = szTitle;
		transform.FindChild("Message").GetComponent<UILabel>().text = szMsg;

		transform.FindChild("decide").gameObject.SetActive(type == EUtil.PopType.Decide);
		transform.FindChild("yes").gameObject.SetActive(type == EUtil.PopType.YesNo);
		transform.FindChild("no").gameObject.SetActive(type == EUtil.PopType.YesNo);

		transform.FindChild("Price").gameObject.SetActive(false);
	}

	/// <summary>
	/// A yes/no question about paying: the price and the sprite of its money are shown too.
	/// </summary>
	public void ShowPopup(EUtil.MoneyType money, int price, EUtil.PopupID id, string szTitle, string szMsg, Action<bool> result)
	{
		ShowPopup(EUtil.PopType.YesNo, id, szTitle, szMsg, result);

		Transform tPrice = transform.FindChild("Price");
		tPrice.gameObject.SetActive(true);
		tPrice.FindChild("Icon").GetComponent<UISprite>().spriteName = "icon_" + money.ToString().ToLower();
		tPrice.FindChild("Label").GetComponent<UILabel>().text = CFunc.T(price);
	}

	public void OnBtnClick()
	{
		string szKey = UIButton.current.name;
		bool bResult;
		if (szKey.Equals("decide") || szKey.Equals("yes"))
		{
			bResult = true;
		}
		else if (szKey.Equals("no"))
		{
			bResult = false;
		}
		else
		{
			return;
		}

		// Closed before the answer, so a callback that shows another popup gets a new one.
		gameObject.SetActive(false);
		Destroy(gameObject);
		callback(bResult);
	}
}
