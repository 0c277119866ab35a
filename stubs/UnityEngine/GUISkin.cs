// Stand-in for Unity's UnityEngine.GUISkin: the styles of the immediate-mode GUI.
namespace UnityEngine
{
	public sealed class GUISkin : Object
	{
		public GUIStyle label { get; } = new GUIStyle();
	}
}
