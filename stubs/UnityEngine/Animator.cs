// Stand-in for Unity's UnityEngine.Animator: a Mecanim controller reduced to its speed and the state last
// asked for with Play (no state machine runs).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;

		/// <summary>Stand-in only: the state last asked for with Play.</summary>
		public string playing { get; private set; }

		public void Play(string stateName)
		{
			playing = stateName;
		}
	}
}
