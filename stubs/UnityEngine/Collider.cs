// Stand-in for Unity's UnityEngine.Collider: a physics shape on an object (isTrigger, world bounds,
// attached rigidbody). The shapes are BoxCollider and CapsuleCollider; Physics uses them for raycasts
// and trigger messages.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
				{
					Rigidbody rb = (Rigidbody)t.m_gameObject.FindComponent(typeof(Rigidbody));
					if (rb != null)
					{
						return rb;
					}
				}
				return null;
			}
		}

		/// <summary>The world-space box around the shape.</summary>
		public abstract Bounds bounds { get; }

		/// <summary>Distance along the ray to the shape's surface, or -1 when the ray misses it.</summary>
		internal abstract float Intersect(Ray ray);

		/// <summary>Ray against a sphere; distance or -1.</summary>
		internal static float RaySphere(Ray ray, Vector3 center, float radius)
		{
			Vector3 oc = ray.origin - center;
			float b = Vector3.Dot(oc, ray.direction);
			float c = oc.sqrMagnitude - radius * radius;
			if (c <= 0f)
			{
				return 0f;
			}
			float disc = b * b - c;
			if (disc < 0f || b > 0f)
			{
				return -1f;
			}
			return -b - Mathf.Sqrt(disc);
		}
	}
}
