using UnityEngine;

/// <summary>
/// One row of the sticker list (UIItemList): three sticker cards, left to right.
/// </summary>
public class UIItem3 : MonoBehaviour
{
	public Transform[] ChildTrans;
}
