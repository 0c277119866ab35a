// Stand-ins for Unity's UnityEngine.Texture and Texture2D: images (blank placeholders; Texture2D keeps
// its pixels so SetPixel/GetPixel work).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		private Color[] m_pixels;

		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_pixels != null && x >= 0 && y >= 0 && x < width && y < height)
			{
				m_pixels[y * width + x] = color;
			}
		}
	}
}
