using UnityEngine;

/// <summary>
/// Attaching this script to a camera allows you to specify a specific part of the screen to act as the viewport for the camera,
/// effectively balcking out the rest.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The camera used to convert the corner positions into screen coordinates.
	/// </summary>
	public Camera sourceCamera;

	/// <summary>
	/// Top-left and bottom-right corners of the viewport rectangle.
	/// </summary>
	public Transform topLeft;
	public Transform bottomRight;
	
	/// <summary>
	/// Orthographic size of the camera when its viewport covers the full screen height.
	/// </summary>
	public float fullSize = 1f;

	// Cached camera reference, if any
	Camera mCam;

	/// <summary>
	/// Cache the camera and default the source camera to the main camera.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if(sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// The camera's properties are updated at the end of the frame to make sure 
	/// all camera movement is taken into consideration already.
	/// </summary>

	void LateUpdate ()
	{
		if(topLeft != null && bottomRight != null)
		{
			// Bounds calculation must be done in screen coordinates
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right corner gives the rect's bottom edge. On
			// an 800x600 screen with tl (100,500) and br (300,200), the rect is x 0.125, y 0.333,
			// w 0.25, h 0.5.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Scaling by the height fraction keeps world units per pixel the same as at full
			// screen: h 0.5 with fullSize 1 gives 0.5.
			float s = fullSize * rect.height;
			if(rect != mCam.rect) mCam.rect = rect;
			if(mCam.orthographicSize != s) mCam.orthographicSize = s;
		}
	}
}
