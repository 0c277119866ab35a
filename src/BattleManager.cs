using UnityEngine;

/// <summary>
/// The battle being played: its kind, the dungeon kind, whether it is a quest battle and the gold
/// picked up so far.
/// </summary>
public class BattleManager : MonoBehaviour
{
	public EUtil.BattleType MainBattleType;
	public EUtil.DungeonType DungeonType;
	public bool IsQuest;
	public int PlayGold;

	public void Initialize()
	{
		MainBattleType = EUtil.BattleType.None;
		DungeonType = EUtil.DungeonType.None;
		IsQuest = false;
		PlayGold = 0;
	}

	public void Delete()
	{
	}

	/// <summary>
	/// Called by Managers every frame. The turn handling of a battle is not among these scripts,
	/// so there is nothing to advance here yet.
	/// </summary>
	public void cUpdate()
	{
	}
}
