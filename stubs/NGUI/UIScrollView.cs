// Stand-in for NGUI's UIScrollView: dragging moves its transform (the clipped content) along its
// movement axis; ResetPosition puts the content back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public Movement movement = Movement.Horizontal;

	Vector3 mStart;

	void Awake()
	{
		mStart = transform.localPosition;
	}

	public void MoveRelative(Vector3 delta)
	{
		if (movement == Movement.Horizontal) delta.y = 0f;
		else if (movement == Movement.Vertical) delta.x = 0f;
		delta.z = 0f;
		transform.localPosition = transform.localPosition + delta;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStart;
	}
}
