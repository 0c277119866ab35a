using UnityEngine;

/// <summary>
/// The frame that points at the tapped sticker while UIItemList shows its details; it stands
/// below the sticker.
/// </summary>
public class UIItemDescPopup : MonoBehaviour
{
	public enum PosDir
	{
		Down
	}

	/// <summary>
	/// How far from its target the frame stands.
	/// </summary>
	public float fOffset = 120.0f;

	private static UIItemDescPopup s_inst;
	private static UIItemDescPopup Inst
	{
		get
		{
			// s_inst is set by OnEnable during Instantiate.
			if (s_inst == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/UIItemDescPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				go.name = "UIItemDescPopup";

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

	public static void SetActive(bool bActive, GameObject target = null, PosDir dir = PosDir.Down)
	{
		if (bActive)
		{
			UIItemDescPopup inst = Inst;
			CFunc.PlaceBy(inst.transform, target, 0.0f, -inst.fOffset);
		}
		else
		{
			Close();
		}
	}

	static void Close()
	{
		UIItemDescPopup inst = s_inst;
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
