using UnityEngine;

/// <summary>
/// A description box (title, text, and a third line) beside the pressed object, on the side
/// that PosDir names.
/// </summary>
public class UIDescPopup : MonoBehaviour
{
	public enum PosDir
	{
		Right,
		Left
	}

	/// <summary>
	/// How far beside its target the box stands.
	/// </summary>
	public float fOffset = 200.0f;

	private static UIDescPopup s_inst;
	private static UIDescPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIDescPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIDescPopup";

				CFunc.UIChildAttach(go);
				go.transform.localPosition = new Vector3(0.0f, 0.0f, -200.0f);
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

	public static bool GetActive()
	{
		if (s_inst == null)
		{
			return false;
		}
		return s_inst.gameObject.activeSelf;
	}

	public static void SetActive(bool bActive, GameObject target, string szTitle, string szDesc, string szSub, PosDir dir)
	{
		if (bActive)
		{
			UIDescPopup inst = Inst;
			inst.transform.FindChild("Title").GetComponent<UILabel>().text = szTitle;
			inst.transform.FindChild("Desc").GetComponent<UILabel>().text = szDesc;
			inst.transform.FindChild("Sub").GetComponent<UILabel>().text = szSub;
			CFunc.PlaceBy(inst.transform, target, dir == PosDir.Right ? inst.fOffset : -inst.fOffset, 0.0f);
		}
		else
		{
			Close();
		}
	}

	static void Close()
	{
		UIDescPopup inst = s_inst;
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
