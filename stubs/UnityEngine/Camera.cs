// Stand-in for Unity's UnityEngine.Camera: projection math for real (perspective with fieldOfView, or
// orthographic with orthographicSize; aspect from the screen and the viewport rect), viewport
// and screen conversions, and Camera.main (the camera tagged MainCamera, else a blank "Main Camera").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Read-only in this stub, with a fixed 60 degrees, whereas Unity's Camera lets fieldOfView
		/// be set.
		/// </summary>
		public float fieldOfView { get; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		/// <summary>
		/// The near and far planes are fixed here at 0.3 and 1000, while Unity's Camera lets both
		/// be set.
		/// </summary>
		public float nearClipPlane { get; } = 0.3f;
		public float farClipPlane { get; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public float aspect
		{
			get
			{
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
		}

		public Rect pixelRect
		{
			get
			{
				Rect r = rect;
				float x0 = Mathf.Clamp01(r.x), y0 = Mathf.Clamp01(r.y), x1 = Mathf.Clamp01(r.x + r.width), y1 = Mathf.Clamp01(r.y + r.height);
				return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
			}
		}

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Scene.Objects)
				{
					if (g.m_tag == "MainCamera" && !g.m_destroyed && g.activeInHierarchy)
					{
						Camera c = (Camera)g.FindComponent(typeof(Camera));
						if (c != null && c.enabled)
						{
							return c;
						}
					}
				}
				// If there is no enabled, active camera tagged MainCamera, this stub makes and
				// enters a new one; Unity's Camera.main gives null in that case.
				GameObject go = Scene.MakeBlank("Main Camera");
				go.m_tag = "MainCamera";
				Camera cam = go.AddComponent<Camera>();
				cam.depth = -1f;
				Scene.Enter(go);
				return cam;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Scene.FindAll(typeof(Camera)))
				{
					if (((Camera)o).enabled)
					{
						list.Add((Camera)o);
					}
				}
				return list.ToArray();
			}
		}

		// Camera space: x right, y up, looking down +z of the transform (no scale).
		private Vector3 ToCamera(Vector3 world)
		{
			return Quaternion.Inverse(transform.rotation) * (world - transform.position);
		}

		private Vector3 FromCamera(Vector3 local)
		{
			return transform.position + transform.rotation * local;
		}

		/// <summary>Half extents of the view at distance 1 (perspective) or at any distance (orthographic).</summary>
		private Vector2 HalfExtents()
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = ToCamera(position);
			Vector2 half = HalfExtents();
			float sx = half.x, sy = half.y;
			if (!orthographic)
			{
				sx *= c.z;
				sy *= c.z;
			}
			if (sx == 0f || sy == 0f)
			{
				return new Vector3(0.5f, 0.5f, c.z);
			}
			return new Vector3((c.x / sx + 1f) * 0.5f, (c.y / sy + 1f) * 0.5f, c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfExtents();
			float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
			float d = orthographic ? 1f : position.z;
			return FromCamera(new Vector3(nx * half.x * d, ny * half.y * d, position.z));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width == 0f ? 0f : (position.x - p.x) / p.width, p.height == 0f ? 0f : (position.y - p.y) / p.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}
}
