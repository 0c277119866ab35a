/*
 * Keeps one help popup: opening only makes sure an instance exists, loaded from its prefab, and
 * closing hides and destroys it.
 */
using UnityEngine;

/// <summary>
/// The help page of a screen (its HelpBtn).
/// </summary>
public class UIQuestionPopup : MonoBehaviour
{
	private static UIQuestionPopup s_inst;
	private static UIQuestionPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIQuestionPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIQuestionPopup";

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

	public static void SetActive(bool bActive)
	{
		if (bActive)
		{
			// No text is set because the prefab carries the page, and opening again while one
			// exists reuses that one.
			UIQuestionPopup inst = Inst;
		}
		else
		{
			UIQuestionPopup inst = s_inst;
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
