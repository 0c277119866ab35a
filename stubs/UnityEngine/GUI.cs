// Stand-in for Unity's UnityEngine.GUI (immediate-mode GUI): nothing is drawn; what OnGUI draws is
// recorded in Engine.Gui (label text, the name of a texture drawn as a label) and Engine.GuiRects
// (where on the screen, through GUI.matrix's scale and offset), reset each frame.
namespace UnityEngine
{
	public static class GUI
	{
		private static GUISkin s_skin;

		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static GUISkin skin
		{
			get
			{
				if (s_skin == null)
				{
					s_skin = new GUISkin();
				}
				return s_skin;
			}
		}

		public static void Label(Rect position, string text)
		{
			Record(text);
			Record(position);
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			Record(image);
			Record(position);
		}

		private static void Record(string text)
		{
			Engine.Gui.Add(text ?? "");
		}

		private static void Record(Rect position)
		{
			Engine.GuiRects.Add(new Rect(matrix.m00 * position.x + matrix.m03, matrix.m11 * position.y + matrix.m13,
				matrix.m00 * position.width, matrix.m11 * position.height));
		}

		private static void Record(Texture image)
		{
			Engine.Gui.Add(image != null ? image.name ?? "" : "");
		}

		/// <summary>Unity resets the GUI state before OnGUI runs each frame.</summary>
		internal static void BeginFrame()
		{
			color = Color.white;
			contentColor = Color.white;
			depth = 0;
			matrix = Matrix4x4.identity;
		}

		internal static void Reset()
		{
			BeginFrame();
			s_skin = null;
		}
	}
}
