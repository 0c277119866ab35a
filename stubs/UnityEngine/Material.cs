// Stand-in for Unity's UnityEngine.Material: a material asset (a blank placeholder).
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
