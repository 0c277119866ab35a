// Stand-in for Unity's UnityEngine.CapsuleCollider: a capsule (radius, height along the object's y axis,
// centred on it), scaled by the object's scale.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		/// <summary>
		/// The capsule always sits at the object's position and runs along its local y axis,
		/// because this stub has no center or direction to change, unlike Unity's CapsuleCollider.
		/// </summary>
		private void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 scale = transform.lossyScale;
			r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.z));
			float half = Mathf.Max(0f, height * Mathf.Abs(scale.y) * 0.5f - r);
			Vector3 c = transform.position;
			Vector3 dir = transform.rotation * Vector3.up;
			a = c - dir * half;
			b = c + dir * half;
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 a, b;
				float r;
				Segment(out a, out b, out r);
				Bounds bb = new Bounds(a, Vector3.one * (r * 2f));
				bb.Encapsulate(new Bounds(b, Vector3.one * (r * 2f)));
				return bb;
			}
		}

		internal override float Intersect(Ray ray)
		{
			Vector3 a, b;
			float r;
			Segment(out a, out b, out r);
			float best = -1f;
			foreach (Vector3 p in new[] { a, b })
			{
				float t = RaySphere(ray, p, r);
				if (t >= 0f && (best < 0f || t < best))
				{
					best = t;
				}
			}
			// The side of the cylinder between the caps.
			Vector3 axis = b - a;
			float len = axis.magnitude;
			if (len > 1E-06f)
			{
				Vector3 n = axis / len;
				Vector3 oc = ray.origin - a;
				Vector3 dp = ray.direction - n * Vector3.Dot(ray.direction, n);
				Vector3 op = oc - n * Vector3.Dot(oc, n);
				float qa = dp.sqrMagnitude, qb = 2f * Vector3.Dot(dp, op), qc = op.sqrMagnitude - r * r;
				float disc = qb * qb - 4f * qa * qc;
				if (qa > 1E-12f && disc >= 0f)
				{
					float t = qc <= 0f ? 0f : (-qb - Mathf.Sqrt(disc)) / (2f * qa);
					float h = Vector3.Dot(oc + ray.direction * t, n);
					if (t >= 0f && h >= 0f && h <= len && (best < 0f || t < best))
					{
						best = t;
					}
				}
			}
			return best;
		}
	}
}
