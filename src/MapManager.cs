using UnityEngine;

/// <summary>
/// The map being played. Its ground object is named CurrentMapName ("ground_00".."ground_10")
/// and holds the fight zones as children in order; each zone holds its BattleTrigger and its
/// enemies, which wait inactive until the zone is set up.
/// </summary>
public class MapManager : MonoBehaviour
{
	// Fight zones passed in this map.
	public int NowFightZoneIndx;
	// The zone whose enemies were set up last.
	public int MapFightZoneSettingIndex;
	// The ground the current battle takes place on.
	public string strNowground;
	public string CurrentMapName;
	public bool IsBossMap;

	public void Initialize()
	{
		NowFightZoneIndx = 0;
		MapFightZoneSettingIndex = 0;
		strNowground = string.Empty;
		CurrentMapName = string.Empty;
		IsBossMap = false;
	}

	public void Delete()
	{
	}

	/// <summary>
	/// Sets up the enemies of fight zone zoneIndex: they become active.
	/// </summary>
	public void EnemyMonsterSetting(int zoneIndex)
	{
		Transform ground = GameObject.Find(CurrentMapName).transform;
		foreach (Body b in ground.GetChild(zoneIndex).GetComponentsInChildren<Body>(true))
			b.gameObject.SetActive(true);
	}

	/// <summary>
	/// Switches off the trigger that started the battle, so the party standing in it does not start
	/// the same battle again.
	/// </summary>
	public void SettingBattleTrigger(GameObject trigger)
	{
		trigger.SetActive(false);
	}
}
