// Stand-in for Unity's UnityEngine.Rigidbody: marks an object as a physics body, so that its colliders
// take part in trigger messages. No forces are simulated (isKinematic, useGravity, velocity, mass are
// plain settings).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
	}
}
