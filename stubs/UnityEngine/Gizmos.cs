// Stand-in for Unity's UnityEngine.Gizmos: editor-only drawing; does nothing in a player.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
