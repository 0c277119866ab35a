// Stand-in for Unity's UnityEngine.LayerMask (only NameToLayer is called); layer names come from
// ProjectSettings/TagManager.asset (see TagManager.cs).
namespace UnityEngine
{
	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : TagManager.Layers.IndexOf(layerName);
		}
	}
}
