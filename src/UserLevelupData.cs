/// <summary>
/// The user level-up table. Only its text (szData, set by DataTableLoader) is kept: no line reads its
/// rows yet. Delete drops it, as Managers does on exit.
/// </summary>
public class UserLevelupData
{
	public static string szData = string.Empty;

	public static void Delete() {
		szData = string.Empty;
	}
}
