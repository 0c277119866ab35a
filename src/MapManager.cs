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

	// The battle trigger that started the current battle.
	GameObject battleTrigger;

	public void Initialize()
	{
		NowFightZoneIndx = 0;
		MapFightZoneSettingIndex = 0;
		strNowground = string.Empty;
		CurrentMapName = string.Empty;
		IsBossMap = false;
		battleTrigger = null;
	}

	public void Delete()
	{
		battleTrigger = null;
	}

	/// <summary>
	/// Sets up the enemies of fight zone zoneIndex: they become active. A zone past the last one
	/// does nothing.
	/// </summary>
	public void EnemyMonsterSetting(int zoneIndex)
	{
		Transform ground = GameObject.Find(CurrentMapName).transform;
		if (zoneIndex < 0 || zoneIndex >= ground.childCount)
			return;
		foreach (Body b in ground.GetChild(zoneIndex).GetComponentsInChildren<Body>(true))
			b.gameObject.SetActive(true);
	}

	/// <summary>
	/// Keeps the trigger that started the battle and switches it off, so the party standing in it
	/// does not start the same battle again.
	/// </summary>
	public void SettingBattleTrigger(GameObject trigger)
	{
		battleTrigger = trigger;
		battleTrigger.SetActive(false);
	}
}
