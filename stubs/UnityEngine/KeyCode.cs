// Stand-in for Unity's UnityEngine.KeyCode (the keys the scripts and the host's part name; the mouse
// buttons follow Mouse0).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
		Mouse0
	}
}
