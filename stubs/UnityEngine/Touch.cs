// Stand-in for Unity's UnityEngine.Touch: one finger on the screen (the host's part makes them for Engine.Touches).
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}
}
