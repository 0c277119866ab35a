// Stand-in for Unity's UnityEngine.Font: a font asset (a blank placeholder).
namespace UnityEngine
{
	public sealed class Font : Object
	{
	}
}
