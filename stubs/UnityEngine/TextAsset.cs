// Stand-in for Unity's UnityEngine.TextAsset: the text of a data file (Resources.Load reads it from
// Resources/ beside the build).
namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string m_text;

		public TextAsset(string text)
		{
			m_text = text;
		}

		public string text
		{
			get { return m_text; }
		}
	}
}
