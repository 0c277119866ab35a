using UnityEngine;

/// <summary>
/// A tip beside a screen's tip button: the text of tip N is Text_TutorialDesc_N.
/// </summary>
public class UITutorialDescPopup : MonoBehaviour
{
	/// <summary>
	/// How far below its button the tip stands.
	/// </summary>
	public float fOffset = 120.0f;

	private static UITutorialDescPopup s_inst;
	private static UITutorialDescPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UITutorialDescPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UITutorialDescPopup";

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

	public static void SetActive(bool bActive, int nIndex, GameObject target)
	{
		if (bActive)
		{
			UITutorialDescPopup inst = Inst;
			inst.transform.FindChild("Desc").GetComponent<UILabel>().text = LangData.Get(string.Format("Text_TutorialDesc_{0}", nIndex));
			CFunc.PlaceBy(inst.transform, target, 0.0f, -inst.fOffset);
		}
		else
		{
			UITutorialDescPopup inst = s_inst;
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
