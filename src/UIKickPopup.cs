/*
 * Opens a single kick-out popup, built from its prefab on demand, with a fixed title and a reason
 * text looked up by the reason's enum name; closing deactivates and destroys it.
 */
using UnityEngine;

/// <summary>
/// Tells the user that the server ended the session and why (Text_KickOut_&lt;reason&gt;).
/// </summary>
public class UIKickPopup : MonoBehaviour
{
	private static UIKickPopup s_inst;
	private static UIKickPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIKickPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIKickPopup";

				CFunc.UIChildAttach(go);
				// A z of -300 puts it past the -200 that the other popups here use.
				go.transform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);
				go.transform.localScale = Vector3.one;
			}
			return s_inst;
		}
	}

	void OnEnable()
	{
		s_inst = this;
	}
	void OnDisable()
	{
		s_inst = null;
	}

	public static void SetActive(bool bActive, EUtil.KickOut reason)
	{
		if (bActive)
		{
			UIKickPopup inst = Inst;
			inst.transform.FindChild("Title").GetComponent<UILabel>().text = LangData.Get("Text_38");
			// Enum ToString gives the member name, so a reason named X reads the key
			// Text_KickOut_X; a value with no name gives its number instead.
			inst.transform.FindChild("Desc").GetComponent<UILabel>().text = LangData.Get("Text_KickOut_" + reason.ToString());
		}
		else
		{
			UIKickPopup inst = s_inst;
			if (inst)
			{
				if (inst.gameObject.activeSelf)
				{
					inst.gameObject.SetActive(false);
				}
				Destroy(inst.gameObject);
			}
		}
	}
}
