// Stand-in for Unity's UnityEngine.BoxCollider: a box (size in the object's local space, centred on it).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(transform.position, Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					b.Encapsulate(transform.TransformPoint(corner));
				}
				return b;
			}
		}

		internal override float Intersect(Ray ray)
		{
			// In the box's local space the box is axis aligned (slab test); distances are measured back in world space.
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = size * -0.5f, max = size * 0.5f;
			float tmin = 0f, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-12f)
				{
					if (o[i] < min[i] || o[i] > max[i])
					{
						return -1f;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float tmp = t1; t1 = t2; t2 = tmp;
				}
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax)
				{
					return -1f;
				}
			}
			// d is the local image of a unit world step, so t is already a world distance.
			return tmin;
		}
	}
}
