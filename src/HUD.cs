using UnityEngine;

/// <summary>
/// The head-up display: a component on the "HUD" object under the "UI" root, reached through
/// CFunc.GetHUDC(). It holds the top bar (TopInfos: level, money, action points), the village menu
/// buttons, and the battle parts (battle UI, skill panel, battle-info button, mini zone map,
/// gold and card effects).
/// </summary>
public class HUD : MonoBehaviour
{
	public HUDTopInfos TopInfos;

	public GameObject BattleUI;
	public GameObject Battleinfobtn;
	public Transform BattleSkill;

	/// <summary>
	/// Menu button i opens with the content flag of level i + 1 (UserManager.IsContent[i]).
	/// </summary>
	public GameObject[] VillageMenuBtns;

	/// <summary>
	/// One sprite a fight zone of the map, in zone order.
	/// </summary>
	public UISprite[] MiniZones;

	public GameObject GoldEffect;
	public GameObject CardEffect;

	/// <summary>
	/// The coin flying to the top bar, if any.
	/// </summary>
	public GameObject gMoneyObject;

	public void LevelCheckVillageHideMenuBtns()
	{
		for (int i = 0; i < VillageMenuBtns.Length; i++)
		{
			VillageMenuBtns[i].SetActive(Managers.I.UserInfo.IsContent[i]);
		}
	}

	/// <summary>
	/// A battle is under way, so a resume opens the focus popup instead of running on.
	/// </summary>
	public bool IsCanBattleFocusAtive()
	{
		return CFunc.eGameMode == EUtil.GameMode.Battle || CFunc.eGameMode == EUtil.GameMode.BattleReady;
	}

	/// <summary>
	/// true asks whether to quit (Escape); "yes" quits the application.
	/// </summary>
	public void SetQuit(bool bQuit)
	{
		if (bQuit)
		{
			PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.Exit, LangData.Get("Text_38"), LangData.Get("Text_Exit"), result =>
			{
				if (result)
				{
					Application.Quit();
				}
			});
		}
	}

	public void BattleUIVisible(bool bVisible)
	{
		BattleUI.SetActive(bVisible);
	}

	/// <summary>
	/// Marks the fight zone as fought on the mini zone map.
	/// </summary>
	public void MiniZoneEnd(int nZone)
	{
		MiniZones[nZone].spriteName = "minizone_end";
	}

	/// <summary>
	/// The top bar's position in the space of the "UI" root, where the flying coins and cards are.
	/// </summary>
	public Vector3 GetTopHUDPos()
	{
		return transform.localPosition + TopInfos.transform.localPosition;
	}

	/// <summary>
	/// A button of the top bar by name ("goldbtn", "ohoobtn", "apbtn").
	/// </summary>
	public GameObject GetTopHUD(string szName)
	{
		return TopInfos.transform.FindChild(szName).gameObject;
	}

	/// <summary>
	/// Restarts the effect: an effect object plays from its start when it is enabled.
	/// </summary>
	public void GoldEffectStart()
	{
		GoldEffect.SetActive(false);
		GoldEffect.SetActive(true);
	}

	public void CardEffectStart()
	{
		CardEffect.SetActive(false);
		CardEffect.SetActive(true);
	}

	/// <summary>
	/// The top bar in a battle zone shows the gold won in this battle.
	/// </summary>
	public void SettingBattleZoneUI()
	{
		GetTopHUD("goldbtn").transform.FindChild("Label").GetComponent<UILabel>().text = CFunc.T(Managers.I.Battle.PlayGold);
	}
}
