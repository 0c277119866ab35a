using UnityEngine;

/// <summary>
/// Explains a part of the game that the user meets for the first time.
/// </summary>
public class UITutorialPopup : MonoBehaviour
{
	private static UITutorialPopup s_inst;
	private static UITutorialPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UITutorialPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UITutorialPopup";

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

	public EUtil.TutorialIndex Tutorial = EUtil.TutorialIndex.None;

	public static void SetActive(bool bActive, EUtil.TutorialIndex index, string szDesc)
	{
		if (bActive)
		{
			UITutorialPopup inst = Inst;
			inst.Tutorial = index;
			inst.transform.FindChild("Desc").GetComponent<UILabel>().text = szDesc;
		}
		else
		{
			UITutorialPopup inst = s_inst;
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
