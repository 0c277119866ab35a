// Stand-ins for Unity's UnityEngine.Texture and Texture2D: images (blank placeholders of a size; nothing
// is drawn, so SetPixel keeps nothing).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void SetPixel(int x, int y, Color color)
		{
		}
	}
}
