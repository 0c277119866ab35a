using UnityEngine;

/// <summary>
/// The screen commander of the out-game UI, reached through CFunc.GetUICM(). It is a component on
/// the "UI" root (the NGUI root that CFunc.UIChildAttach parents every screen under). It keeps
/// what the screens select (dungeon, chapter, hero, shop tab) and the last command with its mode.
/// </summary>
public class UIManager : MonoBehaviour
{
	/// <summary>
	/// What a screen asks the UI to do next.
	/// </summary>
	public enum UICommand
	{
		DailyDungeonBattleReady,
		CardLevelup,
		CardCompose,
		CardEvolution,
		CardTranscendence,
		ItemList,
		MasterSelect,
		Shop
	}

	public int SelectDungeon;
	public int SelectChapter;
	public UserManager.HeroInfo SelectInfo;
	public EUtil.ShopTab SelectShopTab = EUtil.ShopTab.None;

	public UICommand Command;
	public EUtil.MainUIMode MainUIMode = EUtil.MainUIMode.None;

	/// <summary>
	/// Keeps the command and mode (the screens read them), then opens the screen of the command
	/// where the project has one.
	/// </summary>
	public void SetUICommand(UICommand command, EUtil.MainUIMode mode)
	{
		Command = command;
		MainUIMode = mode;

		switch (command)
		{
		case UICommand.MasterSelect:
			UIMasterSelect.SetActive(true);
			break;
		case UICommand.ItemList:
			UIItemList.SetActive(true);
			break;
		}
	}
}
