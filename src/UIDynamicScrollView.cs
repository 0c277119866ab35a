using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scrolled sticker list of UIItemList (on its scroll view). StartItemData draws one row
/// ("UI/UIItem3") per row of the open item list, stacked downward under the view's table from the
/// given row, and has the list fill each one (UIItemList.ItemSetting).
/// </summary>
public class UIDynamicScrollView : MonoBehaviour
{
	public float fItemHeight = 160.0f;

	private List<GameObject> rows = new List<GameObject>();

	public void StartItemData(int pos)
	{
		UIItemList list = UIItemList.GetInst();

		for (int i = 0; i < rows.Count; i++)
		{
			DestroyImmediate(rows[i]);
		}
		rows.Clear();

		Transform table = GetComponentInChildren<UITable>().transform;
		for (int i = 0; i < list.TItems.Count; i++)
		{
			GameObject go = Instantiate(Resources.Load("UI/UIItem3", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			go.name = "UIItem3";
			go.transform.parent = table;
			go.transform.localPosition = new Vector3(0.0f, -(i - pos) * fItemHeight, 0.0f);
			go.transform.localScale = Vector3.one;
			rows.Add(go);

			list.ItemSetting(list.TItems[i], go.transform);
		}
	}
}
