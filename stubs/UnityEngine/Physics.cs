// Stand-in for Unity's UnityEngine.Physics: layer collision pairs (IgnoreLayerCollision), raycasts against
// the colliders of active objects, and trigger messages: after each fixed step, a collider pair of which
// one is a trigger and one has a Rigidbody, whose layers collide and whose world bounds overlap, gets
// OnTriggerEnter(other) when it starts to overlap (the scripts handle no other trigger message).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		private static readonly bool[,] s_ignore = new bool[32, 32];
		private static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
			{
				Debug.LogError("IgnoreLayerCollision: layer " + layer1 + " or " + layer2 + " is not 0..31");
				return;
			}
			s_ignore[layer1, layer2] = ignore;
			s_ignore[layer2, layer1] = ignore;
		}

		private static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Scene.FindAll(typeof(Collider)))
			{
				list.Add((Collider)o);
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				float t = c.Intersect(ray);
				if (t >= 0f && t <= maxDistance && (!hit || t < hitInfo.distance))
				{
					hit = true;
					hitInfo = new RaycastHit { collider = c, distance = t };
				}
			}
			return hit;
		}

		/// <summary>After a fixed step: OnTriggerEnter for the pairs that start to overlap.</summary>
		internal static void Step()
		{
			List<Collider> all = ActiveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger))
					{
						continue;
					}
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb))
					{
						continue;
					}
					if (s_ignore[a.gameObject.layer, b.gameObject.layer] || !a.bounds.Intersects(b.bounds))
					{
						continue;
					}
					now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				if (!s_touching.Contains((a, b)))
				{
					Tell(a, b, "OnTriggerEnter");
				}
			}
			s_touching.Clear();
			s_touching.UnionWith(now);
		}

		private static void Tell(Collider a, Collider b, string message)
		{
			if (Object.IsAlive(a) && Object.IsAlive(b))
			{
				a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			}
			if (Object.IsAlive(a) && Object.IsAlive(b))
			{
				b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Reset()
		{
			Array.Clear(s_ignore, 0, s_ignore.Length);
			s_touching.Clear();
		}
	}
}
