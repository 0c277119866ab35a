/*
 * Tests WebManager's handling of server replies, each followed through to UserManager state, HUD
 * labels, popups and the loading overlay. A test either emits a request or calls a Send method,
 * and Engine.Run then carries the exchange with GameServer through. ChangeExp and GetRewardItems
 * are called directly on parsed JSON instead. The constructor resets Engine, GameServer and static
 * table data, fixes the server clock and sets the account ID before the first Engine.Run. Dispose
 * exits and releases the Managers singleton, so the next test gets a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using SocketIO;
using UnityEngine;
using Xunit;
using static TestKit;

// WebManager's server messages over the socket stand-in to the game-server stand-in.
public class ServerTests : IDisposable
{
	/// <summary>
	/// Kick compares against this account ID, and rewarded heroes are expected to carry it.
	/// </summary>
	const int Me = 7;
	readonly Managers m;

	public ServerTests()
	{
		Engine.Reset();
		GameServer.Reset();
		MobData.Delete();
		// Sets ItemAbilityData's private static field i to null, so a test does not start with
		// whatever an earlier test left there.
		typeof(ItemAbilityData).GetField("i", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameServer.I.Now = new DateTime(2024, 1, 1);   // a Monday
		m = SingletonMono<Managers>.I;
		m.UserInfo.AccountID = Me;
		// Runs once so that each test starts after the initial pending work has been processed.
		Engine.Run();
	}

	public void Dispose()
	{
		// Exit comes before ReleaseInstance so that the next constructor's
		// SingletonMono<Managers>.I builds a new instance.
		m.Exit();
		SingletonMono<Managers>.ReleaseInstance();
	}

	// What arrives from the server: the JSON text read by the socket stand-in.
	static SocketJSONObject J(string json)
	{
		// Parse is non-public and static, so it is invoked by reflection. Single quotes become
		// double quotes so that test JSON needs no escaping; for example {'Gold':5} is parsed as
		// {"Gold":5}.
		return (SocketJSONObject)typeof(SocketJSONObject).GetMethod("Parse", BindingFlags.NonPublic | BindingFlags.Static)
			.Invoke(null, new object[] { json.Replace('\'', '"') });
	}

	static string Top(string btn)
	{
		// Reads the label at "<btn>/Label" under TopInfos; for example, Top("levelbtn") reads
		// "levelbtn/Label".
		return Label(CFunc.GetHUDC().TopInfos.transform, btn + "/Label");
	}

	// "decide", whose onClick the prefab wires to the popup's OnBtnClick.
	static void ClosePopup()
	{
		PopupManager p = UnityEngine.Object.FindObjectOfType<PopupManager>();
		UIButton b = p.transform.FindChild("decide").GetComponent<UIButton>();
		// The handler is added in code before the click so that the click reaches OnBtnClick; the
		// following Run lets the close take effect before the next assertion.
		b.onClick.Add(new EventDelegate(p, "OnBtnClick"));
		Engine.Click(b.gameObject);
		Engine.Run();
	}

	static bool LoadingShown()
	{
		// The Loading child of the UI object is active while an answer is awaited, which
		// FacebookLogin checks before and after Engine.Run.
		return GameObject.Find("UI").transform.FindChild("Loading").gameObject.activeSelf;
	}

	static void LoadTables()
	{
		// Golem's row supplies the values RewardItemsEveryKind expects: Rating 2, LeaderSkillIndex
		// 41, Cost 6, Avoid 1, Accuracy 80, and PassiveSkill4 = 9 as the hero's first skill.
		MobData.szData = Table("Index,Name,Icon,Rating,Property,LeaderSkillIndex,PassiveSkill1,PassiveSkill2,PassiveSkill3,PassiveSkill4,Cost,HP,Attack,Defense,HPUp,AttackUp,DefenseUp,CriticalPercent,CriticalDamage,Avoid,Accuracy,EquipItemCount,Height",
			"11,Slime,slime,3,2,40,5,-1,6,-1,4,100,20,10,5,2,1,5,150,3.5,90,2,1.5",
			"12,Golem,golem,2,1,41,-1,-1,-1,9,6,300,10,30,9,1,3,0,100,1,80,3,3");
		// Row 1 gives the item's one stat ability (AddValue 10); rows 2 and 3 give its passive
		// abilities (5 and 7), and row 2's AddType 1 is expected as PercentInc.
		ItemAbilityData.szData = Table("Index,Rarity,AddType,StatCategory,AddValue", "1,0,0,0,10", "2,1,1,1,5", "3,2,0,2,7");
	}

	static SocketJSONObject Request(string name, params int[] args)
	{
		// Builds the message shape emitted on "fromclient"; for example,
		// Request("getdailydungeonindex", 7) gives {"pN":"getdailydungeonindex","arg":[7]}.
		SocketJSONObject data = new SocketJSONObject(SocketJSONObject.Type.OBJECT);
		data.AddField("pN", name);
		SocketJSONObject arg = new SocketJSONObject(SocketJSONObject.Type.ARRAY);
		data.AddField("arg", arg);
		foreach (int a in args)
			arg.Add(a);
		return data;
	}

	// The answer sets SelectDungeon and commands the battle-ready screen; a closed day shows the error.
	[Fact]
	public void DailyDungeonIndex()
	{
		// Indexes are keyed by DayOfWeek; Wednesday is left unset, which produces the closed-day
		// error below.
		GameServer.I.DailyDungeonIndexes[(int)DayOfWeek.Monday] = 3;
		GameServer.I.DailyDungeonIndexes[(int)DayOfWeek.Tuesday] = 5;
		m.Web.Emit("fromclient", Request("getdailydungeonindex", Me));
		Engine.Run();
		UIManager ui = CFunc.GetUICM();
		Assert.Equal(3, ui.SelectDungeon);
		Assert.Equal(UIManager.UICommand.DailyDungeonBattleReady, ui.Command);
		Assert.Equal(EUtil.MainUIMode.TopMenu, ui.MainUIMode);

		// One day later is Tuesday, so Tuesday's index 5 is selected.
		GameServer.I.Now = GameServer.I.Now.AddDays(1);
		m.Web.Emit("fromclient", Request("getdailydungeonindex", Me));
		Engine.Run();
		Assert.Equal(5, ui.SelectDungeon);
		Assert.Null(PopupMsg());

		// Wednesday has none: the error popup, nothing selected.
		ui.Command = UIManager.UICommand.Shop;
		// Command was set to Shop first so that the assertion below proves the error reply leaves
		// Command alone.
		GameServer.I.Now = GameServer.I.Now.AddDays(1);
		m.Web.Emit("fromclient", Request("getdailydungeonindex", Me));
		Engine.Run();
		Assert.Equal("Notice: The dungeon is not open today.", PopupMsg());
		Assert.Equal(5, ui.SelectDungeon);
		Assert.Equal(UIManager.UICommand.Shop, ui.Command);
		// The loading overlay is hidden on the error path as well.
		Assert.False(LoadingShown());
	}

	// A free id links and reloads the open friend list; one linked elsewhere shows the notice.
	[Fact]
	public void FacebookLogin()
	{
		// fb-other is already linked to account 99, so linking it from Me gets the already-linked
		// answer.
		GameServer.I.FacebookAccounts["fb-other"] = 99;
		UIFriendList list = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/UIFriendList", typeof(GameObject)))).GetComponent<UIFriendList>();
		GameObject btn = list.transform.FindChild("FacebookBtn").gameObject, fbList = list.transform.FindChild("FacebookList").gameObject;
		// The list starts hidden so that the reply's activation of it can be observed.
		fbList.SetActive(false);

		m.Web.SendFacebooklogin("fb-mine");
		// The overlay shows as soon as the request is sent, before Engine.Run delivers the answer.
		Assert.True(LoadingShown());
		Engine.Run();
		Assert.False(LoadingShown());
		Assert.False(btn.activeSelf);
		Assert.True(fbList.activeSelf);
		Assert.Equal(Me, GameServer.I.FacebookAccounts["fb-mine"]);
		Assert.Null(PopupMsg());

		// With the list closed nothing is reloaded.
		btn.SetActive(true);
		// With the whole list inactive, the button staying active shows that no reload happened.
		list.gameObject.SetActive(false);
		m.Web.SendFacebooklogin("fb-mine");
		Engine.Run();
		Assert.True(btn.activeSelf);
		Assert.Null(PopupMsg());

		m.Web.SendFacebooklogin("fb-other");
		Engine.Run();
		Assert.Equal("Notice: This Facebook account is already linked to another account.", PopupMsg());
		// The existing link to 99 is not overwritten.
		Assert.Equal(99, GameServer.I.FacebookAccounts["fb-other"]);
		// Closed before the next request so that the popup checked afterwards comes from that
		// request.
		ClosePopup();

		// No id: the server's error under the Facebook title.
		m.Web.SendFacebooklogin("");
		Engine.Run();
		Assert.Equal("Facebook: The request was not valid.", PopupMsg());
	}

	// Each coupon is taken once; a reused or unknown one shows its error.
	[Fact]
	public void Coupon()
	{
		GameServer.I.Coupons.Add("SPRING");
		GameServer.I.Coupons.Add("SUMMER");
		// SPRING and SUMMER are each accepted once; the second argument is 1 in every call.
		m.Web.SendCoupon("SPRING", 1);
		Engine.Run();
		Assert.Equal("Notice: The coupon has been used. Check your mailbox for the reward.", PopupMsg());
		ClosePopup();
		m.Web.SendCoupon("SUMMER", 1);
		Engine.Run();
		Assert.Equal("Notice: The coupon has been used. Check your mailbox for the reward.", PopupMsg());
		ClosePopup();

		// SPRING is now consumed and gets the used-already notice; WINTER was never added and is
		// invalid.
		m.Web.SendCoupon("SPRING", 1);
		Engine.Run();
		Assert.Equal("Notice: The coupon has been used already.", PopupMsg());
		ClosePopup();
		m.Web.SendCoupon("WINTER", 1);
		Engine.Run();
		Assert.Equal("Notice: The coupon is not valid.", PopupMsg());
		Assert.False(LoadingShown());
	}

	// Only a kick naming this account opens the popup, with its reason.
	[Fact]
	public void Kick()
	{
		// Account "99" differs from Me, so no UIKickPopup appears; reason "2" below selects the
		// other-device text.
		GameServer.I.Kick("99", "1");
		Engine.Run();
		Assert.Null(UnityEngine.Object.FindObjectOfType<UIKickPopup>());

		GameServer.I.Kick(Me.ToString(), "2");
		Engine.Run();
		UIKickPopup popup = UnityEngine.Object.FindObjectOfType<UIKickPopup>();
		Assert.Equal("This account has signed in on another device.", Label(popup.transform, "Desc"));
	}

	// ChangeExp with and without ChangeExp, level-up content flags, LevelUpInfo present or absent.
	[Fact]
	public void ChangeExpBranches()
	{
		UserManager u = m.UserInfo;
		(u.UserLevel, u.Exp, u.CurrentActionPoint, u.MaxActionPoint, u.TeamCost) = (2, 150, 12, 30, 10);
		int add;
		bool up;
		// With no ChangeExp key the call returns false, the outs are 0 and false, and level and
		// exp stay as they were.
		Assert.False(m.Web.ChangeExp(J("{'ClearGold':5}"), out add, out up));
		Assert.Equal((0, false, 2, 150), (add, up, u.UserLevel, u.Exp));

		// IsLevelUp 0 updates level and exp, but up stays false and no content flag is set.
		Assert.True(m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':2,'Exp':200,'IsLevelUp':0,'AddExp':50}]}"), out add, out up));
		Assert.Equal((50, false, 2, 200), (add, up, u.UserLevel, u.Exp));
		Assert.Equal("Lv.2", Top("levelbtn"));
		Assert.False(u.IsContent[1]);

		GameObject[] menu = CFunc.GetHUDC().VillageMenuBtns;
		// RemainSec 3725 is 3600 + 120 + 5 and is shown as 1:02:05. Reaching level 3 sets
		// IsContent[2] and activates the third village menu button.
		Assert.True(m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':3,'Exp':320,'IsLevelUp':1,'AddExp':120}],"
			+ "'LevelUpInfo':[{'CurrentActionPoint':31,'MaxActionPoint':31,'RemainSec':3725,'TeamCost':12}]}"), out add, out up));
		Assert.Equal((120, true, 3, 320), (add, up, u.UserLevel, u.Exp));
		Assert.Equal((31, 31, 3725, 12), (u.CurrentActionPoint, u.MaxActionPoint, u.ActionPointRemainTime, u.TeamCost));
		Assert.Equal(new[] { false, false, true }, u.IsContent.Take(3));
		Assert.Equal(new[] { false, false, true }, menu.Select(b => b.activeSelf));
		Assert.Equal(("31/31", "1:02:05", "Lv.3"), (Top("apbtn"), Label(CFunc.GetHUDC().TopInfos.transform, "apbtn/Time"), Top("levelbtn")));

		// Without LevelUpInfo the action points and team cost stay; past level 12 no content flag is set.
		m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':13,'Exp':9000,'IsLevelUp':1,'AddExp':8680}]}"), out add, out up);
		// With no LevelUpInfo, the values from the previous call (31 action points, team cost 12)
		// remain.
		Assert.Equal((13, 31, 12), (u.UserLevel, u.CurrentActionPoint, u.TeamCost));
		// The single true flag is the one set at level 3.
		Assert.Equal(1, u.IsContent.Count(c => c));
	}

	// The review flag on every fifth level reached by a level-up, unless the player opted out.
	[Fact]
	public void ReviewOnFifthLevel()
	{
		int add;
		bool up;
		// Level 4 is not a fifth level, and level 5 comes with IsLevelUp 0, so only the level-10
		// level-up sets IsShowReview.
		m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':4,'Exp':1,'IsLevelUp':1,'AddExp':1}]}"), out add, out up);
		Assert.False(m.Stage.IsShowReview);
		m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':5,'Exp':1,'IsLevelUp':0,'AddExp':1}]}"), out add, out up);
		Assert.False(m.Stage.IsShowReview);
		m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':10,'Exp':1,'IsLevelUp':1,'AddExp':1}]}"), out add, out up);
		Assert.True(m.Stage.IsShowReview);

		m.Stage.IsShowReview = false;
		// With the DontOpenReview preference at 1, level 15 does not set the flag.
		PlayerPrefs.SetInt("DontOpenReview", 1);
		m.Web.ChangeExp(J("{'ChangeExp':[{'UserLevel':15,'Exp':1,'IsLevelUp':1,'AddExp':1}]}"), out add, out up);
		Assert.False(m.Stage.IsShowReview);
	}

	// Every ChangeList kind is applied as a total; an unknown kind is skipped; mail rewards flag the post.
	[Fact]
	public void RewardItemsEveryKind()
	{
		// The card (301) and sticker (501) kinds read the mob and ability tables.
		LoadTables();
		UserManager u = m.UserInfo;
		// The existing count of 1 for mob 12 ends as 8, not 9, so the piece count is replaced as a
		// total.
		u.heroBookPiece.Add(new UserManager.HeroBookPiece { MobIndex = 12, Count = 1 });
		// Each entry gets "{'Type':" prepended and "}" appended; for example, "0,'Gold':1500"
		// becomes {'Type':0,'Gold':1500}.
		string kinds = string.Join(",", new[] { "0,'Gold':1500", "1,'Ohoo':77", "102,'CurrentActionPoint':20,'MaxActionPoint':32,'RemainSec':95",
			"103,'FriendShipPoint':40", "104,'ReputationPoint':1234", "107,'DuelScore':9", "105,'ClearTicket':6", "106,'DuelCoin':11", "108,'RaidCoin':12",
			"201,'EvolutionStoneBlue':1", "202,'EvolutionStoneRed':2", "203,'EvolutionStoneOrange':3", "204,'EvolutionStoneGreen':4", "205,'EvolutionStoneGray':5",
			"301,'MobAccountID':500,'MobLevel':3,'MaxLevel':40,'MobExp':25,'MobIndex':12,'PassiveSkillA':3,'PassiveSkillB':-1,'PassiveSkillC':4,'PassiveSkillD':5",
			"401,'MobIndex':11,'Count':3", "401,'MobIndex':12,'Count':8",
			"501,'SerialNumber':900,'ItemIndex':40,'Category':1,'Rating':2,'Name':'Star','StatAbilitySetIndex1':1,'StatAbilitySetIndex2':-1,"
				+ "'PassiveAbilitySetIndex1':2,'PassiveAbilitySetIndex2':3,'PassiveAbilitySetIndex3':-1",
			"601,'MasterIndex':4" }.Select(k => "{'Type':" + k + "}"));
		// RewardList describes what to show the player; ChangeList carries the new totals that are
		// applied.
		List<UserManager.RewardItem> rewards = m.Web.GetRewardItems(J("{'RewardList':[{'Type':0,'SubIndex':0,'Value':500,'ReceiveType':0},"
			+ "{'Type':501,'SubIndex':40,'Value':1,'ReceiveType':1}],'ChangeList':[" + kinds + "]}"));

		// A reward with ReceiveType 1 is expected as Mail, which also sets IsNewPost.
		Assert.Equal(new[] { "Gold 0 500 None", "Sticker 40 1 Mail" }, rewards.Select(r => r.rType + " " + r.SubIndex + " " + r.Value + " " + r.ReceiveType));
		Assert.True(u.IsNewPost);
		Assert.Equal((1500, 77, 20, 32, 95), (u.Gold, u.Ohoo, u.CurrentActionPoint, u.MaxActionPoint, u.ActionPointRemainTime));
		Assert.Equal((40, 1234, 6, 11, 12), (u.FriendShipPoint, u.ReputationPoint, u.ClearTicket, u.DuelCoin, u.RaidCoin));
		Assert.Equal((1, 2, 3, 4, 5), (u.EvolutionStoneBlue, u.EvolutionStoneRed, u.EvolutionStoneOrange, u.EvolutionStoneGreen, u.EvolutionStoneGray));
		Assert.Contains("no type", Engine.Log);
		// HUD labels group thousands ("1,500") and show action points as current/max.
		Assert.Equal(("1,500", "77", "20/32", "1,234"), (Top("goldbtn"), Top("ohoobtn"), Top("apbtn"), Top("reputationbtn")));
		Assert.Equal(new[] { 4 }, u.MasterIndexs);
		Assert.Equal((3, 8), (u.GetBookHeroPiece(11).Count, u.GetBookHeroPiece(12).Count));

		// The mob's one skill, then the card's three, in the four slots; stats from the mob table.
		UserManager.HeroInfo h = u.GetHero(500);
		// Golem's table skill 9 comes first, then the card's skills A, C and D; B is -1 and is
		// left out.
		Assert.Equal(new[] { 9, 3, 4, 5 }, h.PassvieSkillIndexs);
		Assert.Equal((Me, 12, 3, 40, 25, true), (h.AccountID, h.MobIndex, h.MobLevel, h.MaxLevel, h.MobExp, h.IsNew));
		Assert.Equal((2, EUtil.MobProperty.Water, 41, 6, 1f, 80f), (h.Rating, h.eProperty, h.LeaderSkillIndex, h.Cost, h.Avoid, h.Accuracy));
		// A new hero has no equipment, so every slot is -1.
		Assert.Equal((-1, -1, -1), (h.EquipItem0, h.EquipItem1, h.EquipItem2));

		Item it = u.GetItem(900);
		Assert.Equal((40, EUtil.ItemCategory.DefenceRune, EUtil.ItemRating.Rare, "Star", 0), (it.Index, it.Category, it.Rating, it.Name, it.IsEquip));
		// StatAbilitySetIndex2 is -1, so only one stat ability is built.
		Assert.Equal(new[] { 10f }, it.AbilitySets.Select(a => a.AddValue));
		Assert.Equal(new[] { 5f, 7f }, it.PassiveAbilitySets.Select(a => a.AddValue));
		Assert.Equal(EUtil.ItemAddType.PercentInc, it.PassiveAbilitySets[0].AddType);
	}

	// Without both lists nothing is applied and the answer is null.
	[Fact]
	public void RewardItemsMissingList()
	{
		// Each list alone is not enough; neither call applies the gold, and each returns null.
		Assert.Null(m.Web.GetRewardItems(J("{'RewardList':[{'Type':0,'SubIndex':0,'Value':5,'ReceiveType':1}]}")));
		Assert.Null(m.Web.GetRewardItems(J("{'ChangeList':[{'Type':0,'Gold':5}]}")));
		Assert.Equal((0, false), (m.UserInfo.Gold, m.UserInfo.IsNewPost));
		Assert.Contains("Not Find RewardList, ChangeList", Engine.Log);
	}

	// A card whose mob is not in the local table is skipped and the later changes still apply.
	[Fact]
	public void RewardItemsUnknownMobCard()
	{
		LoadTables();
		// MobIndex 99 has no table row, so no hero 501 exists, yet the later Gold change of 300 is
		// still applied.
		List<UserManager.RewardItem> rewards = m.Web.GetRewardItems(J("{'RewardList':[],'ChangeList':[{'Type':301,'MobAccountID':501,'MobLevel':1,"
			+ "'MaxLevel':40,'MobExp':0,'MobIndex':99,'PassiveSkillA':-1,'PassiveSkillB':-1,'PassiveSkillC':-1,'PassiveSkillD':-1},{'Type':0,'Gold':300}]}"));
		Assert.Empty(rewards);
		Assert.Equal(300, m.UserInfo.Gold);
		Assert.Null(m.UserInfo.GetHero(501));
	}
}
