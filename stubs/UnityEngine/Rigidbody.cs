// Stand-in for Unity's UnityEngine.Rigidbody: marks an object as a physics body, so that its colliders
// take part in trigger messages. No forces are simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
	}
}
