// Part of the Unity engine stand-in (no Unity type of its own): Unity's OnMouseDown/OnMouseDrag/OnMouseUp
// messages, sent in the frame loop before Update. In the frame mouse button 0 goes down, the collider under
// Input.mousePosition (ray from the highest-depth enabled camera whose screen rect holds the pointer,
// against its culling mask) gets OnMouseDown and becomes the mouse object; each later frame the button
// stays held, it gets OnMouseDrag (also off the collider); when the button goes up, OnMouseUp, and
// OnMouseUpAsButton if the pointer is still over it.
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
				Tell("OnMouseDown");
			}
			else if (Input.GetMouseButton(0))
			{
				Tell("OnMouseDrag");
			}
			if (Input.GetMouseButtonUp(0) && s_mouseObject != null)
			{
				GameObject down = s_mouseObject;
				Tell("OnMouseUp");
				if (PickUnderMouse() == down)
				{
					s_mouseObject = down;
					Tell("OnMouseUpAsButton");
				}
				s_mouseObject = null;
			}
		}

		private static void Tell(string message)
		{
			if (s_mouseObject != null)
			{
				s_mouseObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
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
