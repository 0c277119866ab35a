// Stand-in for Unity's UnityEngine.SphereCollider: a sphere (center, radius; scaled by the largest axis).
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		private float WorldRadius
		{
			get { return radius * MaxAbs(transform.lossyScale); }
		}

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.one * (WorldRadius * 2f)); }
		}

		internal override float Intersect(Ray ray)
		{
			return RaySphere(ray, transform.TransformPoint(center), WorldRadius);
		}
	}
}
