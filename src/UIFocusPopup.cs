using UnityEngine;

/// <summary>
/// Opened by Managers when the application comes back during a battle: the game stays paused
/// until "decide", which resumes it as Managers does outside a battle.
/// </summary>
public class UIFocusPopup : MonoBehaviour
{
	private static UIFocusPopup s_inst;
	private static UIFocusPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIFocusPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIFocusPopup";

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

	public static void SetActive(bool bActive)
	{
		if (bActive)
		{
			UIFocusPopup inst = Inst;
		}
		else
		{
			Close();
		}
	}

	static void Close()
	{
		UIFocusPopup inst = s_inst;
		if (inst)
		{
			if (inst.gameObject.activeSelf)
			{
				inst.gameObject.SetActive(false);
			}
			Destroy(inst.gameObject);
		}
	}

	public void OnBtnClick()
	{
		if (UIButton.current.name.Equals("decide"))
		{
			if (Camera.main && Camera.main.GetComponent<SceneFade>())
			{
				Camera.main.GetComponent<SceneFade>().enabled = true;
			}

			CFunc.isPause = false;
			Time.timeScale = CFunc.BeforeTimeScale;

			Close();
		}
	}
}
