/*
 * Shows a boss's translated name in one lazily created panel, loaded from its prefab on first
 * request and destroyed, not kept hidden, on close.
 */
using UnityEngine;

/// <summary>
/// The boss's name, shown while its entrance holds the camera (PNode).
/// </summary>
public class UIBossInfo : MonoBehaviour
{
	private static UIBossInfo s_inst;
	private static UIBossInfo Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIBossInfo", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIBossInfo";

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

	public static void SetActive(bool bActive, Body boss)
	{
		if (bActive)
		{
			UIBossInfo inst = Inst;
			// The label is LangData.Get of the boss's data Name, so boss must be non-null when
			// opening; closing never reads it.
			inst.transform.FindChild("Name").GetComponent<UILabel>().text = LangData.Get(boss.Stat.MyData.Name);
		}
		else
		{
			Close();
		}
	}

	static void Close()
	{
		UIBossInfo inst = s_inst;
		if (inst)
		{
			if (inst.gameObject.activeSelf)
			{
				// OnDisable clears s_inst here, before the deferred Destroy.
				inst.gameObject.SetActive(false);
			}
			Destroy(inst.gameObject);
		}
	}
}
