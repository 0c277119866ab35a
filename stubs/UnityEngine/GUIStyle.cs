// Stand-ins for Unity's UnityEngine.GUIStyle (how GUI draws text) and GUIStyleState (its per-state
// background).
namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
		public FontStyle fontStyle { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
	}
}
