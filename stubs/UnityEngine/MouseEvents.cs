// Part of the Unity engine stand-in (no Unity type of its own): Unity's OnMouseDrag message (the only mouse
// message the scripts handle), sent in the frame loop before Update. In the frame mouse button 0 goes down,
// the collider under Input.mousePosition (ray from the highest-depth enabled camera whose screen rect holds
// the pointer, against its culling mask) becomes the mouse object; each later frame the button stays held,
// it gets OnMouseDrag (also off the collider).
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class MouseEvents
	{
		private static GameObject s_mouseObject;

		internal static void Send()
		{
			if (Input.GetMouseButtonDown(0))
			{
				s_mouseObject = PickUnderMouse();
			}
			else if (Input.GetMouseButton(0) && s_mouseObject != null)
			{
				s_mouseObject.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			}
		}

		private static GameObject PickUnderMouse()
		{
			List<Camera> cameras = new List<Camera>(Camera.allCameras);
			cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
			Vector3 mouse = Input.mousePosition;
			foreach (Camera cam in cameras)
			{
				if (!cam.pixelRect.Contains(mouse))
				{
					continue;
				}
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(mouse), out hit, cam.farClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers))
				{
					return hit.collider.gameObject;
				}
			}
			return null;
		}

		internal static void Reset()
		{
			s_mouseObject = null;
		}
	}
}
