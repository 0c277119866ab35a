/*
 * Rotates this object about the vertical axis while the mouse drags over it; the turn grows with
 * the mouse movement and with speed.
 */
using UnityEngine;

public class SpinMouse : MonoBehaviour
{
	public Transform target;
	private Transform mTrans;
	public float speed = 10.0f;

	void Start ()
	{
		mTrans = transform;
	}
	
	void OnMouseDrag ()
	{
		// Multiplying on the left turns about the parent's Y axis; a drag to the left gives a
		// positive angle.
		mTrans.localRotation =
			Quaternion.Euler(0f, -0.5f * Input.GetAxis("Mouse X") * speed, 0f) * mTrans.localRotation;
	}
}
