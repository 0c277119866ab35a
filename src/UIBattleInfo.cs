/*
 * Keeps at most one battle information panel through a static instance. Asking for it when none
 * exists loads the prefab and attaches it under the UI root. Closing hides it and then destroys
 * it, so each opening builds a fresh panel.
 */
using UnityEngine;

/// <summary>
/// The battle information panel; ZoneSetting closes it while the party runs.
/// </summary>
public class UIBattleInfo : MonoBehaviour
{
	private static UIBattleInfo s_inst;
	private static UIBattleInfo Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIBattleInfo", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIBattleInfo";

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
			// Reading Inst creates the panel if it is absent; nothing else is set.
			UIBattleInfo inst = Inst;
		}
		else
		{
			UIBattleInfo inst = s_inst;
			if (inst)
			{
				if (inst.gameObject.activeSelf)
				{
					// Hiding first runs OnDisable at once, which clears s_inst before the deferred
					// Destroy, so GetActive reads false right away.
					inst.gameObject.SetActive(false);
				}
				Destroy(inst.gameObject);
			}
		}
	}
}
