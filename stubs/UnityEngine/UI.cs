// Stand-in for Unity's UnityEngine.UI namespace (uGUI): the scripts import it (Managers.cs) but use none
// of its types; the namespace only has to exist.
namespace UnityEngine.UI
{
	internal static class Placeholder
	{
	}
}
