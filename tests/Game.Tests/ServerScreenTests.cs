/*
 * Drives three server-backed screens (the quick battle popup, the event popup and the sticker
 * list) through the engine loop, then asserts on their labels, sprites, scales and sounds, and on
 * what the GameServer object recorded. Each test gets a fresh engine, server and Managers
 * singleton from the constructor and releases them in Dispose, so static tables and the singleton
 * carry nothing into the next test. A test seeds CSV tables through szData, texts through LangData
 * and server state through the GameServer collections. It then opens a screen by activating it or
 * by issuing a UI command, and steps frames with Engine.Run or Wait. Input is simulated with
 * Click, Reply, Tap, Press and Drag, and the small readers below (Shown, Tex, Sprite, Has) look up
 * children by path; Label, PopupMsg and Table come in through the static TestKit import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using static TestKit;

// The screens that talk to the server, over the socket stand-in to the game-server stand-in.
public class ServerScreenTests : IDisposable
{
	/// <summary>
	/// Account ID given to the local user in the constructor and to the hero LoadStickers builds,
	/// so that hero belongs to this user.
	/// </summary>
	const int Me = 7;
	/// <summary>
	/// The Managers singleton for this test; Dispose releases it, so the next test's constructor
	/// gets a new instance.
	/// </summary>
	readonly Managers m;

	/// <summary>
	/// The order matters: engine and server are reset and leftover tables dropped before Managers
	/// is fetched, and the account ID is set before the single frame runs, so every test starts
	/// with managers that have already ticked once.
	/// </summary>
	public ServerScreenTests()
	{
		Engine.Reset();
		GameServer.Reset();
		CleanTables();
		m = SingletonMono<Managers>.I;
		m.UserInfo.AccountID = Me;
		Engine.Run();
	}

	/// <summary>
	/// Exit runs before the singleton is released. The tables are cleaned again afterwards because
	/// Exit leaves some of them loaded.
	/// </summary>
	public void Dispose()
	{
		m.Exit();
		SingletonMono<Managers>.ReleaseInstance();
		CleanTables();
	}

	// Tables Managers.Exit leaves loaded (no static Delete) are dropped through their private instance.
	static void CleanTables()
	{
		// These three have no static Delete, so their private static field "i" is nulled through
		// reflection. If that field is renamed, GetField returns null and the SetValue call
		// throws.
		foreach (Type t in new[] { typeof(DungeonData), typeof(ItemAbilityData), typeof(DailyEventRewardData) })
			t.GetField("i", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The remaining tables are cleared through their own static Delete.
		MobData.Delete();
		EtcData.Delete();
		EventNoticeData.Delete();
		TrainingProductionData.Delete();
	}

	/// <summary>
	/// Seeds the CSV tables the screens read; each Table call joins a header with its rows. The
	/// tests depend on several of these values: UseClearTicketCount 1 and ConsumeAPMonsterBattle 5
	/// make a quick clear cost one ticket and need five action points, so 4 points are refused and
	/// 5 pass; UnequipCost 10 takes Ohoo from 100 to 90; MonsterBasicMAXLevel 30 makes the level-30
	/// hero show as maxed.
	/// </summary>
	static void LoadTables()
	{
		MobData.szData = Table("Index,Name,Icon,Rating,Property,LeaderSkillIndex,PassiveSkill1,PassiveSkill2,PassiveSkill3,PassiveSkill4,Cost,HP,Attack,Defense,HPUp,AttackUp,DefenseUp,CriticalPercent,CriticalDamage,Avoid,Accuracy,EquipItemCount,Height",
			"11,Slime,slime,3,2,40,5,-1,6,-1,4,100,20,10,5,2,1,5,150,3.5,90,2,1.5",
			"12,Golem,golem,2,1,41,-1,-1,-1,9,6,300,10,30,9,1,3,0,100,1,80,3,3");
		EtcData.szData = Table("Name,Value", "UseClearTicketCount,1", "ConsumeAPMonsterBattle,5", "UnequipCost,10", "MonsterBasicMAXLevel,30");
		DungeonData.szData = Table("Chapter,Dungeon,DungeonName", "0,3,Mossy Cave", "1,3,Old Mine");
		TrainingProductionData.szData = Table("Index,PieceName", "5,Slime Piece", "6,Golem Piece");
	}

	/// <summary>
	/// Reads activeSelf, not activeInHierarchy, so a child under a hidden parent still counts as
	/// shown.
	/// </summary>
	static bool Shown(Transform t, string path)
	{
		return t.FindChild(path).gameObject.activeSelf;
	}

	/// <summary>
	/// Returns the texture's name, which the tests compare with resource names such as "Piece_5" or
	/// "40_0".
	/// </summary>
	static string Tex(Transform t, string path)
	{
		return t.FindChild(path).GetComponent<UITexture>().mainTexture.name;
	}

	static string Sprite(Transform t, string path)
	{
		return t.FindChild(path).GetComponent<UISprite>().spriteName;
	}

	// Whether t has that child (FindChild would make a missing one on a blank object).
	static bool Has(Transform t, string name)
	{
		return t.Cast<Transform>().Any(c => c.name == name);
	}

	// A button wired as its prefab's inspector would wire it (once), clicked, then one frame.
	static void Click(Transform btn, MonoBehaviour target, string method = "OnBtnClick")
	{
		UIButton b = btn.GetComponent<UIButton>();
		if (!b.onClick.Any(d => d.target == target && d.methodName == method))
			b.onClick.Add(new EventDelegate(target, method));
		Engine.Click(b.gameObject);
		Engine.Run();
	}

	// Answers the open message box.
	static void Reply(string btn)
	{
		PopupManager p = UnityEngine.Object.FindObjectOfType<PopupManager>();
		Click(p.transform.FindChild(btn), p);
	}

	/// <summary>
	/// Converts seconds to frames at 60 a second, rounds up and adds one frame of margin: 1 s asks
	/// Engine.Run for 61 frames and 1.5 s for 91.
	/// </summary>
	static void Wait(float seconds)
	{
		Engine.Run((int)Math.Ceiling(seconds * 60) + 1);
	}

	// ---- UIQuickBattlePopup ----------------------------------------------------------

	UIQuickBattlePopup OpenQuick(int chapter, int dungeon)
	{
		// The popup's stage label follows this selection, which must be set before activation:
		// chapter 0, dungeon 3 shows "1-3 Mossy Cave", because the chapter is displayed one-based.
		CFunc.GetUICM().SelectChapter = chapter;
		CFunc.GetUICM().SelectDungeon = dungeon;
		// One frame after activation lets the popup build its start view before the instance is
		// returned.
		UIQuickBattlePopup.SetActive(true);
		Engine.Run();
		return UIQuickBattlePopup.GetInst();
	}

	// From its start: start view, "yes" sends the clear, the answer fills the result
	// view; a level-up plays its effect and three rewards of different kinds appear one by one.
	[Fact]
	public void QuickBattleClears()
	{
		LoadTables();
		// Three client tickets and full action points, so neither refusal path is taken.
		m.UserInfo.ClearTicket = 3;
		(m.UserInfo.CurrentActionPoint, m.UserInfo.MaxActionPoint) = (30, 30);
		// Server dungeons are keyed "chapter-dungeon". The three rewards come back as a Slime card
		// (type 301 with mob 11), a "Slime Piece" with texture Piece_5, and a plain "+4" with
		// texture "202", as the assertions below check.
		GameServer.I.Dungeons["0-3"] = new ServerDungeon { Gold = 50, Exp = 120, Rewards = {
			new ServerReward { Type = 301, SubIndex = 11, Value = 1 },
			new ServerReward { Type = 401, SubIndex = 1005, Value = 2 },
			new ServerReward { Type = 202, Value = 4 } } };
		UIQuickBattlePopup p = OpenQuick(0, 3);
		Transform st = p.transform.FindChild("Start"), rs = p.transform.FindChild("Result");
		Assert.True(st.gameObject.activeSelf);
		Assert.False(rs.gameObject.activeSelf);
		Assert.Equal(("1-3 Mossy Cave", "Quick Battle", "Clear Tickets", "3"), (Label(st, "Stage/Label"), Label(st, "Title"), Label(st, "Ticket/Text"), Label(st, "Ticket/Count")));
		Assert.Equal(("Quick Clear", "1", "Close"), (Label(st, "yes/Label"), Label(st, "yes/Count"), Label(st, "no/Label")));
		// Opening the popup plays SFX_Popup.
		Assert.Contains("SFX_Popup", Engine.Sounds);

		// "yes" sends the clear in the same frame as the click. The result view shows 2 tickets
		// because the server, which starts with 3, spends one; UserLevel 2 and the level_up clone
		// come from the 120 experience.
		Click(st.FindChild("yes"), p);
		Assert.False(st.gameObject.activeSelf);
		Assert.True(rs.gameObject.activeSelf);
		Assert.Equal(("1-3 Mossy Cave", "2", "50", "120"), (Label(rs, "Stage/Label"), Label(rs, "Ticket/Count"), Label(rs, "Labelgold/gold"), Label(rs, "Labelexp/exp")));
		Assert.False(Shown(rs, "Labelgold/event") || Shown(rs, "Labelexp/event"));
		Assert.True(Has(p.transform, "level_up(Clone)"));
		// Both sides agree: the server wallet holds 2 tickets and the client's gold reached 1050.
		Assert.Equal((2, 2, 1050), (m.UserInfo.UserLevel, GameServer.I.Wallet["ClearTicket"], m.UserInfo.Gold));
		Assert.True(Has(rs, "win"));
		// The result's "yes" stays disabled and every slot has zero scale until the reward
		// animation finishes.
		UIButton yes = rs.FindChild("yes").GetComponent<UIButton>();
		Transform[] slot = Enumerable.Range(1, 3).Select(n => rs.FindChild("RewardItem/Reward" + n)).ToArray();
		Assert.False(yes.isEnabled);
		Assert.All(slot, s => Assert.Equal(Vector3.zero, s.localScale));

		// The first reward grows in after half a second, the others still wait.
		Wait(0.5f + 0.2f);
		// After 0.7 s only the first slot has grown to full scale.
		Assert.Equal(Vector3.one, slot[0].localScale);
		Assert.Equal(("Slime", "UIProperty_Fire", "Monslime"), (Label(slot[0], "Open/Label"), Sprite(slot[0], "Open/Card/main/Property"),
			Tex(slot[0], "Open/Card/main/Image")));
		// Slime's rating of 3 lights three of the four stars.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(n => Shown(slot[0], "Open/Card/main/Stars/" + n)));
		// A card reward shows its card and hides the plain texture.
		Assert.False(Shown(slot[0], "Open/Texture"));
		// The second slot is still growing at this point.
		Assert.True(slot[1].localScale.x < 1f);
		Assert.False(yes.isEnabled);

		// Another 0.4 s brings in the last two rewards. "yes" becomes enabled only after the
		// third, and each reward played one SFX_Reward_Effect and left one "effect" child.
		Wait(0.4f);
		Assert.Equal(("Slime Piece", "Piece_5"), (Label(slot[1], "Open/Label"), Tex(slot[1], "Open/Texture")));
		Assert.Equal(("+4", "202"), (Label(slot[2], "Open/Label"), Tex(slot[2], "Open/Texture")));
		Assert.False(Shown(slot[2], "Open/Card"));
		Assert.True(yes.isEnabled);
		Assert.Equal(3, Engine.Sounds.Count(s => s == "SFX_Reward_Effect"));
		Assert.Equal(3, rs.FindChild("RewardItem").Cast<Transform>().Count(t => t.name == "effect"));
	}

	// Too few action points closes the popup and offers the charge shop (its "yes" commands the
	// shop's charge tab); no tickets closes it with the notice; neither sends a request; "no" closes.
	[Fact]
	public void QuickBattleRefusals()
	{
		LoadTables();
		// Exp is low here; this test checks refusals, not rewards.
		GameServer.I.Dungeons["0-3"] = new ServerDungeon { Gold = 50, Exp = 10 };
		(m.UserInfo.ClearTicket, m.UserInfo.CurrentActionPoint) = (2, 4);
		UIQuickBattlePopup p = OpenQuick(0, 3);
		Click(p.transform.FindChild("Start/yes"), p);
		Assert.False(UIQuickBattlePopup.GetActive());
		// PopupMsg returns title and message joined by ": ".
		Assert.Equal("OK: Not enough action points. Charge them now?", PopupMsg());
		Reply("yes");
		UIManager ui = CFunc.GetUICM();
		// Accepting the offer sets the shop command in TopMenu mode on the Charge tab.
		Assert.Equal((UIManager.UICommand.Shop, EUtil.MainUIMode.TopMenu, EUtil.ShopTab.Charge), (ui.Command, ui.MainUIMode, ui.SelectShopTab));
		Assert.Null(PopupMsg());

		(m.UserInfo.ClearTicket, m.UserInfo.CurrentActionPoint) = (0, 5);
		p = OpenQuick(0, 3);
		Assert.Equal("0", Label(p.transform, "Start/Ticket/Count"));
		Click(p.transform.FindChild("Start/yes"), p);
		Assert.False(UIQuickBattlePopup.GetActive());
		Assert.Equal("Clear Ticket: You have no clear tickets.", PopupMsg());
		Reply("decide");
		// The server still holds its initial 3 tickets and 30 action points, so neither refusal
		// reached it.
		Assert.Equal((3, 30), (GameServer.I.Wallet["ClearTicket"], GameServer.I.CurrentActionPoint));

		// Chapter 1 shows as "2-3 Old Mine".
		p = OpenQuick(1, 3);
		Assert.Equal("2-3 Old Mine", Label(p.transform, "Start/Stage/Label"));
		Click(p.transform.FindChild("Start/no"), p);
		Assert.False(UIQuickBattlePopup.GetActive());
		// "no" destroys the popup rather than only hiding it.
		Assert.Null(UnityEngine.Object.FindObjectOfType<UIQuickBattlePopup>());
	}

	// With event bonuses, one reward (by mail) and no level-up, the empty slots show closed and
	// "yes" enabled at once after the first; "Again" sends another clear, which the server refuses (the
	// client counted a ticket the server no longer has): the error shows over the kept result.
	[Fact]
	public void QuickBattleFewRewardsAndAgain()
	{
		LoadTables();
		GameServer s = GameServer.I;
		(s.GoldEventPercent, s.ExpEventPercent) = (200, 100);
		// A reward sent by mail sets IsNewPost on the client.
		s.Dungeons["0-3"] = new ServerDungeon { Gold = 40, Exp = 30, Rewards = { new ServerReward { Type = 1, Value = 9, ByMail = true } } };
		(m.UserInfo.ClearTicket, m.UserInfo.CurrentActionPoint) = (5, 30);
		UIQuickBattlePopup p = OpenQuick(0, 3);
		Click(p.transform.FindChild("Start/yes"), p);
		Transform rs = p.transform.FindChild("Result");
		// The ticket count shown is 2, the server's 3 minus one, not the client's 5 minus one.
		Assert.Equal(("80", "30", "2"), (Label(rs, "Labelgold/gold"), Label(rs, "Labelexp/exp"), Label(rs, "Ticket/Count")));
		Assert.True(Shown(rs, "Labelgold/event"));
		Assert.False(Shown(rs, "Labelexp/event"));
		Assert.False(Has(p.transform, "level_up(Clone)"));
		Assert.True(m.UserInfo.IsNewPost);
		Transform r2 = rs.FindChild("RewardItem/Reward2"), r3 = rs.FindChild("RewardItem/Reward3");
		// With one reward, slots 2 and 3 show their closed texts instead of an Open view.
		Assert.Equal(("Better luck", "Empty", "No reward"), (Label(r2, "Close/Label"), Label(r3, "Close/Label"), Label(r3, "Close/Label2")));
		Assert.False(r2.GetComponent<UIButton>().isEnabled || Shown(r2, "Open") || Shown(r3, "Open"));
		// A closed slot is at full scale at once and does not take part in the grow-in.
		Assert.Equal(Vector3.one, r3.localScale);

		// After 0.8 s the single reward is shown and "yes" ("Again") is enabled.
		Wait(0.8f);
		Assert.Equal(("+9", "1"), (Label(rs, "RewardItem/Reward1/Open/Label"), Tex(rs, "RewardItem/Reward1/Open/Texture")));
		Assert.True(rs.FindChild("yes").GetComponent<UIButton>().isEnabled);

		// Emptying the server wallet makes it refuse the second clear, even though the client
		// believes it still has 2 tickets.
		s.Wallet["ClearTicket"] = 0;
		Click(rs.FindChild("yes"), p);
		// An extra frame lets the refusal arrive and open its notice.
		Engine.Run();
		Assert.Equal("Notice: Not enough clear tickets.", PopupMsg());
		Assert.True(rs.gameObject.activeSelf && UIQuickBattlePopup.GetActive());
		// The client's tickets and experience are those of the first clear, so the refused one
		// changed nothing.
		Assert.Equal((2, 30), (m.UserInfo.ClearTicket, m.UserInfo.Exp));
	}

	// ---- UIEventPopup ----------------------------------------------------------------

	static string D(DateTime t)
	{
		return t.ToString("yyyy-MM-dd/HH:mm:ss");
	}

	/// <summary>
	/// An overload of Shown that formats a date the way the popup displays it.
	/// </summary>
	static string Shown(DateTime t)
	{
		return t.ToString("yyyy-MM-dd HH:mm:ss");
	}

	// Notices 10 (started, new), 11 (upcoming), 12 (disabled), 13 (no end, no longer new), 14 (ended);
	// a 28-day calendar of gold, Ohoo and ticket days. Returns the moment the dates count from.
	static DateTime LoadEvents()
	{
		// The time is cut to the whole hour, so the second-resolution strings written by D read
		// back as exactly the dates the assertions format.
		DateTime now = DateTime.Now.Date.AddHours(DateTime.Now.Hour);
		string cols = "Index,Enable,Title,Contents,StartDate,EndDate,NewDate";
		EventNoticeData.szData = Table(cols,
			string.Join(",", "10", "1", "Spring Sale", "Event_10", D(now.AddDays(-2)), D(now.AddDays(5)), D(now.AddDays(1))),
			string.Join(",", "11", "1", "Boss Week", "Event_11", D(now.AddDays(3)), "-1", D(now.AddDays(4))),
			string.Join(",", "12", "0", "Hidden", "Event_12", D(now.AddDays(-2)), "-1", D(now.AddDays(-1))),
			string.Join(",", "13", "1", "Welcome", "Event_13", D(now.AddDays(-30)), "-1", D(now.AddDays(-29))),
			string.Join(",", "14", "1", "Old Cup", "Event_14", D(now.AddDays(-9)), D(now.AddDays(-3)), D(now.AddDays(-8))));
		// "\\n" puts a backslash and an n into the text; the popup splits on it, giving the three
		// lines asserted in EventNotices.
		LangData.Set(EUtil.CSVType.Text_0, "Event_10", "Half price gold.\\nFrom the shop.\\nThis week only.");
		LangData.Set(EUtil.CSVType.Text_0, "Event_11", "A boss every day.");
		LangData.Set(EUtil.CSVType.Text_0, "Reward_Gold", "Gold");
		LangData.Set(EUtil.CSVType.Text_0, "Reward_Ohoo", "Ohoo");
		LangData.Set(EUtil.CSVType.Text_0, "Reward_ClearTicket", "Clear Ticket");
		DailyEventRewardData.szData = Table("Index,Prize_Type,Prize_SubIndex,Prize_Values,Prize_ReceiveType",
			Enumerable.Range(0, 28).Select(n => n + "," + (n % 7 == 6 ? 1 : n % 7 == 3 ? 105 : 0) + ",0," + (n % 7 == 6 ? 10 : n % 7 == 3 ? 2 : 100 * (n + 1)) + ",1").ToArray());
		return now;
	}

	UIEventPopup OpenEvents(UIEventPopup.NoticeEventType mode)
	{
		UIEventPopup.SetActive(true, mode);
		Engine.Run();
		return UIEventPopup.GetInst();
	}

	// From its start: the enabled notices listed with their state from the dates, the
	// first selected with its detail in lines; clicking another shows that one; the selected again, nothing.
	[Fact]
	public void EventNotices()
	{
		DateTime now = LoadEvents();
		GameObject prefab = (GameObject)Resources.Load("UI/UIEventPopup", typeof(GameObject));
		// The grid and scroll view are added to the loaded prefab, so the instance the popup makes
		// lays its rows out vertically, 90 units apart.
		UIGrid grid = prefab.GetComponent<UIEventPopup>().pPanel.gameObject.AddComponent<UIGrid>();
		(grid.arrangement, grid.cellHeight) = (UIGrid.Arrangement.Vertical, 90f);
		grid.gameObject.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
		UIEventPopup p = OpenEvents(UIEventPopup.NoticeEventType.Main);
		// A second frame lets the grid reposition its children.
		Engine.Run();
		Transform[] items = p.pPanel.transform.Cast<Transform>().ToArray();
		// Notice 12 is disabled and gets no row; the rest keep table order.
		Assert.Equal(new[] { "10", "11", "13", "14" }, items.Select(t => t.name));
		Assert.Equal(new[] { 0f, -90f, -180f, -270f }, items.Select(t => t.localPosition.y));
		// The selected row uses event_list_02, the upcoming one event_list_00, and all others
		// event_list_01.
		Assert.Equal(new[] { "event_list_02", "event_list_00", "event_list_01", "event_list_01" }, items.Select(t => Sprite(t, "bg")));
		Assert.Equal(new[] { "Spring Sale", "Boss Week", "Welcome", "Old Cup" }, items.Select(t => Label(t, "title")));
		// A started notice shows its end, an upcoming one its start, an open-ended one nothing;
		// the ended notice 14 still lists its end.
		Assert.Equal(new[] { Shown(now.AddDays(5)) + " ends", Shown(now.AddDays(3)) + " starts", "", Shown(now.AddDays(-3)) + " ends" }, items.Select(t => Label(t, "Label1")));
		// Notice 10 is "New" because its NewDate lies a day ahead; notice 13's NewDate is in the
		// past, so it reads "On".
		Assert.Equal(new[] { "New", "Coming", "On", "On" }, items.Select(t => Label(t, "Label2")));
		Assert.Equal(new[] { Color.green, new Color(1f, 90 / 255f, 0), Color.white }, items.Take(3).Select(t => t.FindChild("Label2").GetComponent<UILabel>().color));
		// The tab currently shown is the disabled one.
		Assert.True(p.NoticeTab.GetComponent<UIButton>().isEnabled == false && p.DailyTab.isEnabled);
		Assert.True(p.tNotice.gameObject.activeSelf && !p.tDaily.gameObject.activeSelf);
		Assert.Equal(("Spring Sale", Shown(now.AddDays(5)) + " ends"), (Label(p.tNotice, "title"), Label(p.tNotice, "date")));
		Assert.Equal(new[] { "Half price gold.", "From the shop.", "This week only." }, p.tNotice.FindChild("Texts").GetComponent<UITextList>().lines);
		Assert.Equal(("Notices", "Daily Event", "OK"), (Label(p.NoticeTab.transform, "Label"), Label(p.DailyTab.transform, "Label"), Label(p.transform, "CloseBtn/Label")));

		// Dragging by (5, 40) moves the panel only vertically, because the scroll view allows
		// vertical movement only.
		Engine.Drag(items[3].gameObject, new Vector2(5, 40));
		Assert.Equal(new Vector3(0, 40, 0), p.pPanel.transform.localPosition);
		p.scrollbar.value = 0.6f;
		// Selecting a different notice resets the detail scrollbar to 0.
		Engine.Click(items[1].gameObject);
		Assert.Equal(("Boss Week", Shown(now.AddDays(3)) + " starts", 0f), (Label(p.tNotice, "title"), Label(p.tNotice, "date"), p.scrollbar.value));
		Assert.Equal(new[] { "A boss every day." }, p.tNotice.FindChild("Texts").GetComponent<UITextList>().lines);
		Assert.Equal(new[] { "event_list_01", "event_list_02", "event_list_01", "event_list_01" }, items.Select(t => Sprite(t, "bg")));

		Engine.Click(items[2].gameObject);
		Assert.Equal(("Welcome", ""), (Label(p.tNotice, "title"), Label(p.tNotice, "date")));
		p.scrollbar.value = 0.6f;
		// Clicking the already selected notice does nothing, so the scrollbar keeps 0.6.
		Engine.Click(items[2].gameObject);
		Assert.Equal(0.6f, p.scrollbar.value);
	}

	// The calendar with today's new gift: past days checked, today's check waits for the stamp,
	// which ends in the check; values and tips per day; both tabs; closing clears the gift flag, so the
	// next opening checks up to today at once.
	[Fact]
	public void EventCalendar()
	{
		LoadEvents();
		// Gives the type-1 reward icon a width of 64; day 13, which uses it, is drawn at 0.9 scale
		// while gold day 5 stays at 1.
		Resources.Load<Texture>("Image/RewardIcon/1").width = 64;
		(m.UserInfo.DailyEventDay, m.UserInfo.RecvDailyEventGift) = (9, true);
		UIEventPopup p = OpenEvents(UIEventPopup.NoticeEventType.Daily);
		Transform d = p.tDaily;
		// Day n lives at Week(n / 7)/Reward(n % 7): day 10 is Week1/Reward3.
		Func<int, Transform> day = n => d.FindChild("Week" + n / 7 + "/Reward" + n % 7);
		Assert.True(d.gameObject.activeSelf && !p.tNotice.gameObject.activeSelf && !p.DailyTab.isEnabled && p.NoticeTab.isEnabled);
		// Week rows are labelled one-based, so Week1 reads "Week 2".
		Assert.Equal(("Daily Event", "Log in every day to receive a gift.", "Week 2"), (Label(p.transform, "DailyEventTitle"), Label(d, "Label1"), Label(d, "Week1/Label")));
		// Days 0 to 8 are checked at once; day 9's check waits for the stamp.
		Assert.Equal(Enumerable.Range(0, 28).Select(n => n < 9), Enumerable.Range(0, 28).Select(n => Shown(day(n), "Check")));
		// Gold shows as a bare number and tickets as "x2".
		Assert.Equal(("100", "x2", "10", "Received"), (Label(day(0), "Value"), Label(day(3), "Value"), Label(day(6), "Value"), Label(day(9), "Check/Label")));
		Assert.Equal(("0", "105"), (Tex(day(0), "Texture"), Tex(day(3), "Texture")));
		Assert.Equal((Vector3.one, new Vector3(0.9f, 0.9f, 0.9f)), (day(5).FindChild("Texture").localScale, day(13).FindChild("Texture").localScale));
		UIInfoListener[] tips = { day(7).GetComponent<UIInfoListener>(), day(10).GetComponent<UIInfoListener>(), day(13).GetComponent<UIInfoListener>() };
		Assert.Equal(new[] { "Gold x 800", "Clear Ticket x 2", "Ohoo x 10" }, tips.Select(t => t.name));
		// Days in columns 0 and 3 put their tip on the left, and the day in column 6 on the right.
		Assert.Equal(new[] { UIInfoListener.Pos.Left, UIInfoListener.Pos.Left, UIInfoListener.Pos.Right }, tips.Select(t => t.pos));
		Assert.Equal("Reward3", tips[1].gameObject.name);
		// Holding the press opens a UIDescPopup titled with the tip text; releasing it ends the
		// press.
		Engine.Press(tips[2].gameObject, true);
		Assert.Equal("Ohoo x 10", Label(UnityEngine.Object.FindObjectOfType<UIDescPopup>().transform, "Title"));
		Engine.Press(tips[2].gameObject, false);

		// Shortly after opening, the stamp clone sits on day 9 while its check is still hidden.
		Wait(0.3f);
		Transform ani = day(9).FindChild("EventCheckAni(Clone)");
		Assert.True(Has(day(9), "EventCheckAni(Clone)") && !Shown(day(9), "Check"));
		Wait(1f);
		Assert.True(Shown(day(9), "Check"));
		// Unity's bool conversion reads false for a destroyed object, so the stamp clone is gone
		// once the check shows.
		Assert.False(ani);

		Click(p.NoticeTab.transform, p);
		Assert.True(p.tNotice.gameObject.activeSelf && !d.gameObject.activeSelf && p.DailyTab.isEnabled);
		Assert.Equal("Spring Sale", Label(p.tNotice, "title"));
		Click(p.transform.FindChild("CloseBtn"), p);
		// Closing clears RecvDailyEventGift, so the next opening plays no stamp.
		Assert.False(UIEventPopup.GetActive() || m.UserInfo.RecvDailyEventGift);

		p = OpenEvents(UIEventPopup.NoticeEventType.Daily);
		Wait(1.5f);
		// On reopening, days 0 to 9 are checked and day 10 (Week1/Reward2 in the check below) gets
		// no stamp.
		Assert.Equal(Enumerable.Range(0, 28).Select(n => n <= 9), Enumerable.Range(0, 28).Select(n => Shown(p.tDaily.FindChild("Week" + n / 7 + "/Reward" + n % 7), "Check")));
		Assert.False(Has(p.tDaily.FindChild("Week1/Reward2"), "EventCheckAni(Clone)"));
		Click(p.transform.FindChild("CloseBtn"), p);

		// with no enabled notice the calendar still fills
		EventNoticeData.Delete();
		// With only a disabled notice left, the notice list is empty but the calendar must still
		// fill.
		EventNoticeData.szData = Table("Index,Enable,Title,Contents,StartDate,EndDate,NewDate", "12,0,Hidden,Event_12,2020-01-01/00:00:00,-1,2020-01-02/00:00:00");
		p = OpenEvents(UIEventPopup.NoticeEventType.Daily);
		Assert.Equal(("Week 2", "x2"), (Label(p.tDaily, "Week1/Label"), Label(p.tDaily, "Week0/Reward3/Value")));
	}

	// ---- UIItemList ------------------------------------------------------------------

	static ItemAbilityData.AbilityInfo A(EUtil.ItemAbility stat, EUtil.ItemAddType type, float value, int rarity)
	{
		return new ItemAbilityData.AbilityInfo { StatCategory = stat, AddType = type, AddValue = value, Rarity = rarity };
	}

	// Hero 500 (mob 11: two slots) wears 901 in slot 0 (and 904 in slot 1 when asked); five more
	// stickers lie in the bag. The server holds the same.
	UserManager.HeroInfo LoadStickers(bool secondSlot = false)
	{
		LoadTables();
		LangData.Set(EUtil.CSVType.Text_0, "ItemAbility_Attack", "ATK");
		LangData.Set(EUtil.CSVType.Text_0, "ItemAbility_Avoid", "AVD");
		LangData.Set(EUtil.CSVType.Text_0, "ItemAbility_Defence", "DEF");
		EUtil.ItemAddType plus = EUtil.ItemAddType.Plus, pct = EUtil.ItemAddType.PercentInc;
		Item[] items = {
			new Item { ItemAccountID = 901, Index = 40, Category = EUtil.ItemCategory.AttackRune, Rating = EUtil.ItemRating.Rare, Name = "Fang", IsEquip = 1,
				AbilitySets = { A(EUtil.ItemAbility.Attack, pct, 10, 2) }, PassiveAbilitySets = { A(EUtil.ItemAbility.CriPercent, plus, 2.5f, 1) } },
			new Item { ItemAccountID = 902, Index = 41, Category = EUtil.ItemCategory.HPRune, Rating = EUtil.ItemRating.Normal, Name = "Leaf", AbilitySets = { A(EUtil.ItemAbility.HP, plus, 50, 0) } },
			new Item { ItemAccountID = 903, Index = 42, Category = EUtil.ItemCategory.AttackRune, Rating = EUtil.ItemRating.Legend, Name = "Dragon",
				AbilitySets = { A(EUtil.ItemAbility.Attack, plus, 30, 3) }, PassiveAbilitySets = { A(EUtil.ItemAbility.Avoid, plus, 1.5f, 1), A(EUtil.ItemAbility.Defence, plus, 5, 0) } },
			new Item { ItemAccountID = 904, Index = 43, Category = EUtil.ItemCategory.DefenceRune, Rating = EUtil.ItemRating.Magic, Name = "Shell", AbilitySets = { A(EUtil.ItemAbility.Defence, pct, 20, 1) } },
			new Item { ItemAccountID = 905, Index = 44, Category = EUtil.ItemCategory.CriRune, Rating = EUtil.ItemRating.Rare, Name = "Eye", AbilitySets = { A(EUtil.ItemAbility.CriDamage, plus, 12, 2) } },
			new Item { ItemAccountID = 906, Index = 45, Category = EUtil.ItemCategory.AttackRune, Rating = EUtil.ItemRating.Normal, Name = "Claw", AbilitySets = { A(EUtil.ItemAbility.Attack, plus, 8, 0) } } };
		UserManager.HeroInfo hero = new UserManager.HeroInfo { MobAccountID = 500, AccountID = Me, MobIndex = 11, MobLevel = 30, EquipItem0 = 901,
			Hp = 1000, Attack = 200, Defense = 100, CriticalPercent = 5, CriticalDamage = 150, CriticalResist = 2, Avoid = 3.5f, Accuracy = 90 };
		// The tuple sets the hero's slot and the item's worn flag together, so hero and bag agree.
		if (secondSlot)
			(hero.EquipItem1, items[3].IsEquip) = (904, 1);
		m.UserInfo.Inventory.AddRange(items);
		m.UserInfo.AddHeros(hero, false);
		(m.UserInfo.Gold, m.UserInfo.Ohoo) = (1000, 100);
		// The server's equip array always has three entries, with -1 for the third.
		// hero.EquipItem1 is read after the optional step, so the server records 904 only when
		// secondSlot is set.
		GameServer.I.Heroes.Add(new ServerHero { MobAccountID = 500, MobIndex = 11, Equip = new[] { 901, hero.EquipItem1, -1 } });
		// The client's int IsEquip becomes the server's bool.
		GameServer.I.Items.AddRange(items.Select(i => new ServerItem { Serial = i.ItemAccountID, Index = i.Index, Rating = (int)i.Rating, IsEquip = i.IsEquip == 1 }));
		return hero;
	}

	// The prefabs as the assets hold them: the slots named Equip0..2, the filter buttons under Bottom and
	// the unequip button under Top, each wired to its handler; a row's three cards side by side, each
	// with a collider tagged listItemChild on the UI layer, which an orthographic UI camera sees
	// one pixel a unit (screen = world + (640, 360)).
	UIItemList OpenStickers(UserManager.HeroInfo hero)
	{
		GameObject ui = GameObject.Find("UI");
		ui.layer = LayerMask.NameToLayer("UI");
		Camera cam = new GameObject("UICamera").AddComponent<Camera>();
		cam.transform.parent = ui.transform;
		cam.transform.localPosition = new Vector3(0, 0, -100);
		(cam.orthographic, cam.orthographicSize, cam.cullingMask) = (true, 360, 1 << ui.layer);

		UIItemList l = ((GameObject)Resources.Load("UI/UIItemList", typeof(GameObject))).GetComponent<UIItemList>();
		for (int i = 0; i < 3; i++)
		{
			l.items[i].name = "Equip" + i;
			l.items[i].onClick.Add(new EventDelegate(l, "OnEquipSlotClick"));
		}
		// Filter buttons go in the order all, Attack, Defence, Hp, Cri; the button of the active
		// filter is the disabled one.
		l.BottonBtns = new[] { "allB", "AttackB", "DefenceB", "HpB", "CriB" }.Select(n => l.transform.FindChild("Bottom/" + n).gameObject).ToArray();
		foreach (GameObject b in l.BottonBtns)
			b.GetComponent<UIButton>().onClick.Add(new EventDelegate(l, "OnSortBtnClick"));
		l.UnEquipBtn = l.transform.FindChild("Top/UnEquipBtn");
		l.UnEquipBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(l, "OnBtnClick"));
		l.transform.FindChild("tipBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(l, "OnBtnClick"));
		l.transform.FindChild("Bottom/ratingBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(l, "OnRatingBtn"));
		Transform[] cards = ((GameObject)Resources.Load("UI/UIItem3", typeof(GameObject))).GetComponent<UIItem3>().ChildTrans;
		// The row prefab's three cards are placed at x = -200, 0 and 200 and given 180 × 150
		// colliders, so a tap at a card's center hits only that card.
		for (int k = 0; k < 3; k++)
		{
			cards[k].localPosition = new Vector3(k * 200 - 200, 0, 0);
			cards[k].gameObject.AddComponent<BoxCollider>().size = new Vector3(180, 150, 1);
			(cards[k].gameObject.tag, cards[k].gameObject.layer) = ("listItemChild", ui.layer);
		}

		// The hero must be selected before the command, since the list reads it when it opens.
		CFunc.GetUICM().SelectInfo = hero;
		CFunc.GetUICM().SetUICommand(UIManager.UICommand.ItemList, EUtil.MainUIMode.TopMenu);
		Engine.Run();
		return UIItemList.GetInst();
	}

	// The list's rows as packed, and the cards drawn, each by its sticker (an empty cell is named -1).
	static string Rows(UIItemList l)
	{
		string packed = string.Join(" ", l.TItems.Select(t => t.IndexOne + "," + t.IndexTwo + "," + t.IndexThree));
		string drawn = string.Join(" ", l.pPanel.transform.Cast<Transform>().Where(t => t.name == "UIItem3").Select(t => string.Join(",", t.GetComponent<UIItem3>().ChildTrans.Select(c => c.name))));
		return packed + " | " + drawn;
	}

	/// <summary>
	/// The eight stat labels read HP, attack, defense, crit percent, crit damage, crit resist,
	/// avoid and accuracy.
	/// </summary>
	static string Stats(UIItemList l)
	{
		return string.Join(" ", new[] { "000", "111", "222", "333", "444", "555", "666", "777" }.Select(n => Label(l.transform, "Top/heroInfo/" + n)));
	}

	/// <summary>
	/// Takes the first drawn card named with the ID; First throws if that sticker is not drawn.
	/// </summary>
	static Transform Card(UIItemList l, int itemAccountID)
	{
		return l.pPanel.transform.Cast<Transform>().SelectMany(t => t.GetComponent<UIItem3>().ChildTrans).First(c => c.name == itemAccountID.ToString());
	}

	// A finger down on the card and up again (moved by `slide` pixels).
	static void Tap(Transform card, float slide = 0)
	{
		Vector2 at = new Vector2(card.position.x + 640, card.position.y + 360);
		Engine.Touches(new Touch { phase = TouchPhase.Began, position = at });
		Engine.Run();
		// A nonzero slide moves the release point away from the press; StickersPreviewAndReplace
		// shows that 30 pixels no longer counts as a tap.
		Engine.Touches(new Touch { phase = TouchPhase.Ended, position = at + new Vector2(slide, 0) });
		Engine.Run();
	}

	// From its start: the hero's stats with its sticker's bonus, its two slots, the bag in
	// rows of three by rating; Equip on a card, then the empty slot, "yes": the answer equips it.
	[Fact]
	public void StickersEquip()
	{
		UserManager.HeroInfo hero = LoadStickers();
		UIItemList l = OpenStickers(hero);
		Transform top = l.transform.FindChild("Top");
		// 901 raises attack 200 by 10% to 220 and crit 5 by 2.5 to 7.5%.
		Assert.Equal("1000 220 100 7.5% 150% 2% 3.5% 90%", Stats(l));
		Assert.Equal(("Lv.30 Slime", "Stickers", "HP"), (Label(top, "name"), Label(top, "topname"), Label(top, "heroInfo/0")));
		// Level 30 equals MonsterBasicMAXLevel, which shows the Max mark and a red level label.
		Assert.True(Shown(top, "UICardItem/main/Max"));
		Assert.Equal(Color.red, top.FindChild("UICardItem/main/Level/Label").GetComponent<UILabel>().color);
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(n => Shown(top, "UICardItem/main/Stars/" + n)));
		// The slot icon comes from the item Index (40 gives "40_0").
		Assert.Equal(("40_0", "star_14"), (Tex(l.items[0].transform, "info/icon"), Sprite(l.items[0].transform, "info/Star")));
		Assert.Equal(("Sticker", false), (Label(l.items[1].transform, "Label"), Shown(l.items[1].transform, "info")));
		Assert.Equal(new[] { true, true, false }, l.items.Select(b => b.gameObject.activeSelf));
		// item_Slot01 marks the selected slot; slot 0 starts selected.
		Assert.Equal(("item_Slot01", "item_Slot00"), (l.items[0].normalSprite, l.items[1].normalSprite));
		Assert.True(l.UnEquipBtn.GetComponent<UIButton>().isEnabled);
		Assert.Equal(new[] { false, true, true, true, true }, l.BottonBtns.Select(b => b.GetComponent<UIButton>().isEnabled));
		// The bag is sorted by rating, highest first: 903 Legend, 905 Rare, 904 Magic, then the
		// two Normals 902 and 906. The worn 901 is left out.
		Assert.Equal("903,905,904 902,906,-1 | 903,905,904 902,906,-1", Rows(l));
		Transform dragon = Card(l, 903);
		Assert.Equal(("Dragon", "star_08", "item_box"), (Label(dragon, "Name"), Sprite(dragon, "Star"), Sprite(dragon, "Bg0")));
		// The line color follows the ability rarity (3 orange, 1 blue, 0 white), and AVD shows a
		// percent sign even though it adds flat.
		Assert.Equal(new[] { "[ff8c00]ATK +30", "[4fa8ff]AVD +1.5%", "[ffffff]DEF +5" }, new[] { "0", "2", "3" }.Select(n => Label(dragon, n)));
		Transform empty = l.pPanel.transform.Cast<Transform>().Last(t => t.name == "UIItem3").GetComponent<UIItem3>().ChildTrans[2];
		Assert.Equal(("item_box_02", false, false), (Sprite(empty, "Bg0"), Shown(empty, "Name"), Shown(empty, "Star")));

		Click(dragon.FindChild("EquipBtn"), l);
		// Equip mode shows arrows on the hero's two usable slots only.
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(n => Shown(l.Arrwos.transform, n.ToString())));
		// Slot 1 is empty, so the prompt asks to equip rather than replace.
		Click(l.items[1].transform, l, "OnEquipSlotClick");
		Assert.Equal("Sticker: Equip this sticker?", PopupMsg());
		Reply("yes");
		Engine.Run();
		Assert.Equal((903, 1), (hero.EquipItem1, m.UserInfo.GetItem(903).IsEquip));
		Assert.Equal(903, GameServer.I.Heroes[0].Equip[1]);
		Assert.False(l.Arrwos.activeSelf);
		// Attack 200 + 20 + 30 = 250, defense 100 + 5 = 105 and avoid 3.5 + 1.5 = 5.
		Assert.Equal("1000 250 105 7.5% 150% 2% 5% 90%", Stats(l));
		Assert.Equal(("42_0", "star_08"), (Tex(l.items[1].transform, "info/icon"), Sprite(l.items[1].transform, "info/Star")));
		Assert.Equal("905,904,902 906,-1,-1 | 905,904,902 906,-1,-1", Rows(l));
		// Worn stickers leave the bag rows but stay in the inventory, which still holds six.
		Assert.Equal(6, m.UserInfo.Inventory.Count);
	}

	// A row filled again, as a scrolling list reuses it, shows only what its new stickers hold and
	// keeps one handler on its buttons.
	[Fact]
	public void StickersRowRefilled()
	{
		UIItemList l = OpenStickers(LoadStickers());
		Transform row = Card(l, 903).parent;
		Transform[] cards = row.GetComponent<UIItem3>().ChildTrans;
		// Refills the row that shows 903 with the second row's data (902, 906, -1), the way a
		// scrolling list reuses it.
		l.ItemSetting(l.TItems[1], row);
		// "ItemAbility_HP" has no text entry, so the raw key is shown.
		Assert.Equal(("902", "[ffffff]ItemAbility_HP +50"), (cards[0].name, Label(cards[0], "0")));
		Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(n => Shown(cards[0], n.ToString())));
		l.ItemSetting(l.TItems[0], row);
		// Card 2 was hidden as empty (-1); filling it again must show its name, star and image.
		Assert.True(Shown(cards[2], "Name") && Shown(cards[2], "Star") && Shown(cards[2], "Image"));
		Assert.Equal("Shell", Label(cards[2], "Name"));
		// Two fills still leave a single click handler on the sell button.
		Assert.Single(cards[0].FindChild("SellBtn").GetComponent<UIButton>().onClick);
	}

	// A filter keeps its category and marks its button; the rating button turns the order
	// both ways; the tip button shows tip 9.
	[Fact]
	public void StickersFilterAndOrder()
	{
		UIItemList l = OpenStickers(LoadStickers());
		Transform bottom = l.transform.FindChild("Bottom"), rating = bottom.FindChild("ratingBtn");
		Click(bottom.FindChild("AttackB"), l, "OnSortBtnClick");
		// The Attack filter keeps 903 and 906; 901 is worn and not listed.
		Assert.Equal("903,906,-1 | 903,906,-1", Rows(l));
		Assert.Equal(new[] { true, false, true, true, true }, l.BottonBtns.Select(b => b.GetComponent<UIButton>().isEnabled));

		// The rating button reverses the order and turns its arrow by 180°.
		Click(rating, l, "OnRatingBtn");
		Assert.Equal("906,903,-1 | 906,903,-1", Rows(l));
		Assert.Equal(180f, rating.FindChild("arrow").localRotation.eulerAngles.z, 3);
		Click(bottom.FindChild("allB"), l, "OnSortBtnClick");
		// The reversed order survives a filter change: lowest rating first, with 903 Legend last.
		Assert.Equal("902,906,904 905,903,-1 | 902,906,904 905,903,-1", Rows(l));
		Click(bottom.FindChild("CriB"), l, "OnSortBtnClick");
		Assert.Equal("905,-1,-1 | 905,-1,-1", Rows(l));
		// A second press restores highest-first and resets the arrow to 0°.
		Click(rating, l, "OnRatingBtn");
		Assert.Equal(0f, rating.FindChild("arrow").localRotation.eulerAngles.z, 3);
		Click(bottom.FindChild("HpB"), l, "OnSortBtnClick");
		Assert.Equal("902,-1,-1 | 902,-1,-1", Rows(l));
		Click(bottom.FindChild("DefenceB"), l, "OnSortBtnClick");
		Assert.Equal("904,-1,-1 | 904,-1,-1", Rows(l));

		Click(l.transform.FindChild("tipBtn"), l);
		// The tip shows the raw key Text_TutorialDesc_9, which has no text entry.
		Assert.Equal("Text_TutorialDesc_9", Label(UnityEngine.Object.FindObjectOfType<UITutorialDescPopup>().transform, "Desc"));
	}

	// A tap on a card selects it and previews what it adds; a slide is no tap; "no" to an equip
	// drops equip mode; equipping into the used slot replaces its sticker, which the answer removes.
	[Fact]
	public void StickersPreviewAndReplace()
	{
		UserManager.HeroInfo hero = LoadStickers();
		UIItemList l = OpenStickers(hero);
		Transform info = l.transform.FindChild("Top/heroInfo");
		// The preview labels 00 to 77 mirror the eight stat labels, each showing what the tapped
		// sticker would add.
		Func<string> preview = () => string.Join(" ", new[] { "00", "11", "22", "33", "44", "55", "66", "77" }.Select(n => Label(info, n)));
		Tap(Card(l, 903));
		// 903 adds ATK +30, DEF +5 and AVD +1.5%; every other stat stays blank.
		Assert.Equal(" +30 +5    +1.5% ", preview());
		// The selected card uses item_box_01.
		Assert.Equal(new[] { "item_box_01", "item_box", "item_box", "item_box", "item_box" }, new[] { 903, 905, 904, 902, 906 }.Select(n => Sprite(Card(l, n), "Bg0")));
		// Only the selected card shows its sell button.
		Assert.True(Shown(Card(l, 903), "EquipBtn") && Shown(Card(l, 903), "SellBtn") && !Shown(Card(l, 905), "SellBtn"));
		Tap(Card(l, 904), 30);
		Assert.Equal(" +30 +5    +1.5% ", preview());
		Tap(Card(l, 904));
		// 904's DEF +20% of 100 previews as +20.
		Assert.Equal("  +20     ", preview());
		Assert.False(Shown(Card(l, 903), "EquipBtn"));

		Tap(Card(l, 903));
		Click(Card(l, 903).FindChild("EquipBtn"), l);
		Click(l.items[0].transform, l, "OnEquipSlotClick");
		// "no" ends equip mode, so the next slot click opens no prompt.
		Reply("no");
		Assert.False(l.Arrwos.activeSelf);
		Click(l.items[0].transform, l, "OnEquipSlotClick");
		Assert.Null(PopupMsg());

		Click(Card(l, 903).FindChild("EquipBtn"), l);
		Click(l.items[0].transform, l, "OnEquipSlotClick");
		// Slot 0 already holds 901, so the prompt asks to replace.
		Assert.Equal("Sticker: Replace the sticker in this slot?", PopupMsg());
		Reply("yes");
		Engine.Run();
		Assert.Equal((903, -1), (hero.EquipItem0, hero.EquipItem1));
		// The replaced sticker is removed on both client and server, not returned to the bag.
		Assert.Null(m.UserInfo.GetItem(901));
		Assert.DoesNotContain(GameServer.I.Items, i => i.Serial == 901);
		// Attack 200 + 30 = 230; crit drops back to 5% because 901's passive is gone.
		Assert.Equal("1000 230 105 5% 150% 2% 5% 90%", Stats(l));
		Assert.Equal("42_0", Tex(l.items[0].transform, "info/icon"));
		Assert.Equal("905,904,902 906,-1,-1 | 905,904,902 906,-1,-1", Rows(l));
	}

	// A worn sticker's slot shows its details (again: hides them); unequipping it costs Ohoo and
	// returns it to the bag; unequip with no slot chosen only tells so; selling a card's sticker pays gold.
	[Fact]
	public void StickersUnequipAndSell()
	{
		UserManager.HeroInfo hero = LoadStickers(true);
		UIItemList l = OpenStickers(hero);
		// With 904 worn as well, defense is 100 + 20% = 120.
		Assert.Equal("1000 220 120 7.5% 150% 2% 3.5% 90%", Stats(l));
		Click(l.items[0].transform, l, "OnEquipSlotClick");
		Assert.True(l.popupItemInfo.gameObject.activeSelf);
		// Rarity 2 colors the line [ffd800]; the passive follows on its own line.
		Assert.Equal(("Fang", "[ffd800]ATK +10%\n[4fa8ff]ItemAbility_CriPercent +2.5%"), (Label(l.popupItemInfo, "Label"), Label(l.popupItemInfo, "Label1")));
		Assert.True(UnityEngine.Object.FindObjectOfType<UIItemDescPopup>());
		Click(l.items[1].transform, l, "OnEquipSlotClick");
		// Selecting slot 1 and then clicking it again hides the info and leaves slot 1 marked as
		// selected.
		Click(l.items[1].transform, l, "OnEquipSlotClick");
		Assert.False(l.popupItemInfo.gameObject.activeSelf);
		Assert.Equal(("item_Slot00", "item_Slot01"), (l.items[0].normalSprite, l.items[1].normalSprite));

		Click(l.items[0].transform, l, "OnEquipSlotClick");
		Click(l.UnEquipBtn, l);
		PopupManager pm = UnityEngine.Object.FindObjectOfType<PopupManager>();
		// The unequip prompt shows the cost of 10 Ohoo.
		Assert.Equal(("Sticker: Unequip this sticker?", "10", "icon_ohoo"), (PopupMsg(), Label(pm.transform, "Price/Label"), Sprite(pm.transform, "Price/Icon")));
		Reply("yes");
		Engine.Run();
		// Unequipping costs 10 Ohoo (100 → 90) and returns 901 to the bag, not worn.
		Assert.Equal((-1, 904, 0, 90), (hero.EquipItem0, hero.EquipItem1, m.UserInfo.GetItem(901).IsEquip, m.UserInfo.Ohoo));
		Assert.Equal("90", Label(CFunc.GetHUDC().TopInfos.transform, "ohoobtn/Label"));
		// Without 901, attack is back to 200 and crit to 5%.
		Assert.Equal("1000 200 120 5% 150% 2% 3.5% 90%", Stats(l));
		Assert.Equal(("Sticker", "item_Slot00", "item_Slot00"), (Label(l.items[0].transform, "Label"), l.items[0].normalSprite, l.items[1].normalSprite));
		// 901 is Rare, so it returns to the bag between 903 and 905.
		Assert.Equal("903,901,905 902,906,-1 | 903,901,905 902,906,-1", Rows(l));
		Assert.True(l.UnEquipBtn.GetComponent<UIButton>().isEnabled);
		// No slot is selected after unequipping, so the button only tells so and sends nothing.
		Click(l.UnEquipBtn, l);
		Assert.Equal("Sticker: Select an equipped slot first.", PopupMsg());
		Reply("decide");
		Assert.Equal(-1, GameServer.I.Heroes[0].Equip[0]);
		Assert.Equal(904, GameServer.I.Heroes[0].Equip[1]);

		Tap(Card(l, 905));
		Click(Card(l, 905).FindChild("SellBtn"), l);
		Assert.Equal("Sticker: Sell this sticker?", PopupMsg());
		Reply("yes");
		Engine.Run();
		Assert.Equal("Sticker: Sold for 1000 gold.", PopupMsg());
		// The sale adds 1000 gold (1000 → 2000), and the HUD shows it with a thousands separator.
		Assert.Equal((2000, "2,000"), (m.UserInfo.Gold, Label(CFunc.GetHUDC().TopInfos.transform, "goldbtn/Label")));
		Assert.Null(m.UserInfo.GetItem(905));
		Assert.Equal("903,901,902 906,-1,-1 | 903,901,902 906,-1,-1", Rows(l));
	}
}
