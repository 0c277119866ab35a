// Stand-in for Unity's UnityEngine.LayerMask: a bit mask of layers; layer names come from
// ProjectSettings/TagManager.asset (see TagManager.cs).
namespace UnityEngine
{
	public struct LayerMask
	{
		private int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m = new LayerMask();
			m.m_Mask = intVal;
			return m;
		}

		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : TagManager.Layers.IndexOf(layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < TagManager.Layers.Count ? TagManager.Layers[layer] : "";
		}
	}
}
