// Stand-in for NGUI's UIDragScrollView: drags on this object (the OnDrag message) scroll its
// scrollView.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null && enabled) scrollView.MoveRelative(new Vector3(delta.x, delta.y, 0f));
	}
}
