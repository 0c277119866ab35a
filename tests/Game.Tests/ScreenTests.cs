using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using static TestKit;

// The screens on blank prefabs, with tables made here.
public class ScreenTests : IDisposable
{
	Managers m;

	public ScreenTests()
	{
		SingletonMono<Managers>.ReleaseInstance();
		Engine.Reset();
		GameServer.Reset();
	}

	public void Dispose()
	{
		if (m)
			m.Exit();
		SingletonMono<Managers>.ReleaseInstance();
		MobData.Delete();
		MasterData.Delete();
		SkillData.Delete();
		BuffData.Delete();
		EtcData.Delete();
		TrainingEvolutionData.Delete();
		LangData.Delete();
	}

	// The game as the first scene starts it, with the tables these screens read and a user with
	// cards and masters.
	void Start()
	{
		m = SingletonMono<Managers>.I;
		Engine.Run();
		EtcData.szData = Table("Name,Value", "MonsterBasicMAXLevel,20", "TranscendenceMAXLevel,30", "MAXMasterRefUserLevel,30");
		MobData.szData = Table("Index,Name,Icon,Rating,Property,EquipItemCount,HP,Attack,Defense,HPUp,AttackUp,DefenseUp,CriticalPercent,CriticalDamage,LeaderSkillIndex,PassiveSkill1,PassiveSkill2,PassiveSkill3,PassiveSkill4,Cost,Avoid,Accuracy,Height",
			"11,Slime,slime,3,2,2,100,20,10,5,2,1,5,150", "12,Golem,golem,5,1,0,300,10,30,9,1,3,0,100", "13,Titan,titan,6,1,3,500,40,50,10,2,2,10,200");
		SkillData.szData = Table("Index,AttackType,SkillName,SkillContent", "101,0,Slash,Cuts one foe", "102,3,Rally,Cheers the team", "103,1,Volley,Hits every foe");
		BuffData.szData = Table("Index,Name,Desc,BuffType,EffectKind,EffectType,Condition1_Property,Condition1_MainType,Condition1_SubType,Condition1_Count,Condition2_Property,Condition2_MainType,Condition2_SubType,Condition2_Count,Target1_Property,Target1_MainType,Target1_SubType,Target2_Property,Target2_MainType,Targe2t_SubType,AddType1,AttributeType1,AddValue1,AddType2,AttributeType2,AddValue2,TurnCheckType,TurnCnt,ImageIndex,Icon",
			"1,Buff_1,BuffDesc_1", "2,Buff_2,BuffDesc_2");
		MasterData.szData = Table("Index,Name,Desc,Resources,Texture,ActiveSkillIndex1,ActiveSkillIndex2,ActiveSkillIcon1,ActiveSkillIcon2,Buff1,Buff2,Buff3,Buff4",
			"1,Arthur,The king,Knight,knight_a,101,102,s101,s102,1,2,-1,-1", "2,Merlin,The wizard,Wizard,wizard_a,-1,103,,s103,2,-1,-1,-1",
			"3,Morgan,The witch,Witch,witch_a,103,-1,s103,,-1,-1,-1,1", "4,Nimue,The lady,Lady,lady_a,998,999,s998,s999,-1,-1,-1,-1");
		TrainingEvolutionData.szData = Table("Index,MobIndex1,MobIndex2,MobIndex3,MobIndex4", "1,-1,11,12,13");
		TrainingEvolutionData.szConfigData = Table("Index,Property,Material1_Type,Material1_Quantity", "3,2,201,5", "4,1,202,8", "3,1,203,99");
		UserManager u = m.UserInfo;
		u.UserLevel = 42;
		u.AddHeros(new UserManager.HeroInfo { MobAccountID = 1001, MobIndex = 11, MobLevel = 20, MaxLevel = 20, Rating = 3 }, false);
		u.AddHeros(new UserManager.HeroInfo { MobAccountID = 1002, MobIndex = 12, MobLevel = 30, MaxLevel = 30, Rating = 5 }, false);
		u.MasterIndexs.AddRange(new[] { 1, 2, 3 });
		u.SelectMasterIndex = 2;
		GameServer.I.Masters.AddRange(new[] { 1, 2, 3 });
	}

	static string Text(Component c, string path)
	{
		return c.transform.FindChild(path).GetComponent<UILabel>().text;
	}

	static bool Shown(Component c, string path)
	{
		return c.transform.FindChild(path).gameObject.activeSelf;
	}

	// A click on a screen's button as its prefab wires it: the button runs the screen's handler.
	static void Click(MonoBehaviour screen, string button, string handler = "OnBtnClick")
	{
		UIButton b = screen.transform.FindChild(button).GetComponent<UIButton>();
		if (b.onClick.Count == 0)
			b.onClick.Add(new EventDelegate(screen, handler));
		Engine.Click(b.gameObject);
		Engine.Run();
	}

	// Holding the month button shows the pass's remaining time; letting go hides it.
	[Fact]
	public void MonthListener()
	{
		Start();
		UIMonthListener l = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/UIMonthListener", typeof(GameObject)))).GetComponent<UIMonthListener>();
		l.infobox.SetActive(false);
		Engine.Run();
		m.UserInfo.MonthRemainTime = 93784.9f;
		Engine.Press(l.gameObject, true);
		Assert.True(l.infobox.activeSelf);
		Assert.Equal("Monthly Pass", Text(l.infobox.transform, "Label0"));
		Assert.Equal("Time left: 1d 02:03:04", Text(l.infobox.transform, "Label1"));
		Engine.Press(l.gameObject, false);
		Assert.False(l.infobox.activeSelf);

		// the time is cut to whole seconds, as it runs down
		m.UserInfo.MonthRemainTime = 59.99f;
		Engine.Press(l.gameObject, true);
		Assert.Equal("Time left: 0d 00:00:59", Text(l.infobox.transform, "Label1"));
	}

	// The one-line message shows its text under the UI; (false) removes it.
	[Fact]
	public void MsgLabel()
	{
		UIMsgLabel.SetActive(true, "Saved!");
		Engine.Run();
		UIMsgLabel label = Find<UIMsgLabel>();
		Assert.Equal("UI", label.transform.parent.name);
		Assert.Equal(new Vector3(0, 0, -100), label.transform.localPosition);
		Assert.Equal("Saved!", Text(label, "Label"));
		UIMsgLabel.SetActive(false, null);
		Engine.Run();
		Assert.Null(Find<UIMsgLabel>());

		// a second message before the first has started reuses the one label; a close with none open does nothing
		UIMsgLabel.SetActive(true, "One");
		UIMsgLabel.SetActive(true, "Two");
		Engine.Run();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UIMsgLabel>());
		Assert.Equal("Two", Text(Find<UIMsgLabel>(), "Label"));
		// once it has started, a new message shows at once
		UIMsgLabel.SetActive(true, "Three");
		Assert.Equal("Three", Text(Find<UIMsgLabel>(), "Label"));
		UIMsgLabel.SetActive(false, null);
		UIMsgLabel.SetActive(false, null);
		Engine.Run();
		Assert.Null(Find<UIMsgLabel>());
	}

	// The Ohoo popup shows its texts; "decide" closes it.
	[Fact]
	public void GetOhooPopup()
	{
		Start();
		UIGetOhooPopup.SetActive(true, "Gift", "For you", 11, 300, "Enjoy", "Take");
		Engine.Run();
		UIGetOhooPopup p = UIGetOhooPopup.GetInst();
		Assert.True(UIGetOhooPopup.GetActive());
		Assert.Equal(new[] { "Gift", "For you", "Ohoo x 300", "Enjoy", "Take" },
			new[] { Text(p, "Label1"), Text(p, "Label2"), Text(p, "Label3"), Text(p, "Desc"), Text(p.gDecide.transform, "Label") });
		Click(p, "gDecide");
		Assert.True(UIGetOhooPopup.GetActive());
		p.gDecide.name = "decide";
		Click(p, "decide");
		Assert.False(UIGetOhooPopup.GetActive());
		Assert.Null(Find<UIGetOhooPopup>());

		// the decide label defaults to "OK"; SetActive(false) closes it, and again with none open does nothing
		UIGetOhooPopup.SetActive(true, "Gift", "Again", 11, 5, "More");
		Assert.Equal("OK", Text(UIGetOhooPopup.GetInst().gDecide.transform, "Label"));
		Assert.Equal("Ohoo x 5", Text(UIGetOhooPopup.GetInst(), "Label3"));
		UIGetOhooPopup.SetActive(false, null, null, 0, 0, null);
		UIGetOhooPopup.SetActive(false, null, null, 0, 0, null);
		Engine.Run();
		Assert.Null(Find<UIGetOhooPopup>());
	}

	// The five training buttons of a card: on or off from its level, rating and slots.
	static bool[] Buttons(UICardEnchantMenu menu)
	{
		return new[] { "LevelupBtn", "Combine", "EvolutionBtn", "TranscendenceBtn", "EquipItemBtn" }
			.Select(b => menu.transform.FindChild(b).GetComponent<UIButton>().isEnabled).ToArray();
	}

	static UICardEnchantMenu OpenEnchant(UserManager.HeroInfo card)
	{
		UICardEnchantMenu.SetActive(false);
		Engine.Run();
		CFunc.GetUICM().SelectInfo = card;
		UICardEnchantMenu.SetActive(true);
		Engine.Run();
		return UICardEnchantMenu.GetInst();
	}

	// The card training menu's buttons follow the selected card and send their commands.
	[Fact]
	public void CardEnchantMenu()
	{
		Start();
		UIManager ui = CFunc.GetUICM();
		UICardEnchantMenu menu = OpenEnchant(new UserManager.HeroInfo { MobIndex = 11, MobLevel = 12, MaxLevel = 20, Rating = 3 });
		Assert.Equal("Card Training", Text(menu, "DetailTop/topname"));
		Assert.Equal(new[] { true, false, false, true, true }, Buttons(menu));
		UITutorialPopup tip = Find<UITutorialPopup>();
		Assert.Equal(EUtil.TutorialIndex.Traning, tip.Tutorial);
		Assert.Equal(LangData.Get("Text_87"), Text(tip, "Desc"));
		Click(menu, "LevelupBtn", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.CardLevelup, ui.Command);
		Assert.Equal(EUtil.MainUIMode.TopMenu, ui.MainUIMode);
		Click(menu, "HelpBtn", "OnButtonClick");
		Assert.NotNull(Find<UIQuestionPopup>());
	}

	// The branches: level below max, rating and level cap, transcendence cap, slots; each
	// command; a disabled button sends nothing; no tip once tutorial 4 is cleared.
	[Fact]
	public void CardEnchantMenuButtons()
	{
		Start();
		PlayerPrefs.SetInt("Tutorial_4", 1);
		UIManager ui = CFunc.GetUICM();
		UICardEnchantMenu menu = OpenEnchant(m.UserInfo.GetHero(1001));
		Assert.Null(Find<UITutorialPopup>());
		Assert.Equal(new[] { false, true, true, true, true }, Buttons(menu));
		Click(menu, "Combine", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.CardCompose, ui.Command);
		Click(menu, "EvolutionBtn", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.CardEvolution, ui.Command);
		Click(menu, "TranscendenceBtn", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.CardTranscendence, ui.Command);
		Click(menu, "LevelupBtn", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.CardTranscendence, ui.Command);
		Click(menu, "EquipItemBtn", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.ItemList, ui.Command);
		Assert.True(UIItemList.GetActive());

		menu = OpenEnchant(m.UserInfo.GetHero(1002));
		Assert.Equal(new[] { false, false, false, false, false }, Buttons(menu));
	}

	static string[] Stats(UIMaxLevelPopup p, string column)
	{
		return Enumerable.Range(0, 5).Select(n => Text(p, "bg3/" + column + "/Label" + n)).ToArray();
	}

	// A card at max level shows its card, stars and stats before and after; closing with
	// the first-20 flag opens the Ohoo popup.
	[Fact]
	public void MaxLevelPopup()
	{
		Start();
		UIMaxLevelPopup.SetActive(true, 1001, 15, 1, 50);
		Engine.Run();
		UIMaxLevelPopup p = UIMaxLevelPopup.GetInst();
		Transform card = p.transform.FindChild("UICardItem/main");
		Assert.Equal("Monslime", card.FindChild("Image").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(CFunc.GetUIMobPropertyTexture(EUtil.MobProperty.Fire), card.FindChild("Property").GetComponent<UISprite>().spriteName);
		Assert.Equal("LV.20", Text(card, "Level/Label"));
		Assert.Equal(Color.red, card.FindChild("Level/Label").GetComponent<UILabel>().color);
		Assert.Equal(new[] { true, true, true, false, false, false, false }, Enumerable.Range(0, 7).Select(n => Shown(card, "Stars/" + n)).ToArray());
		Assert.Equal("Lv.20 Slime", Text(p, "Name"));
		Assert.Equal(new[] { "170", "48", "24", "5%", "150%" }, Stats(p, "info0"));
		Assert.Equal(new[] { "195", "58", "29", "5%", "150%" }, Stats(p, "info1"));
		Assert.Equal("Critical Rate", Text(p, "bg3/info0/3"));
		Assert.Contains("SFX_MaxLevel", Engine.Sounds);
		Click(p, "ConfirmBtn");
		Assert.False(UIMaxLevelPopup.GetActive());
		UIGetOhooPopup o = UIGetOhooPopup.GetInst();
		Assert.Equal(new[] { "Congratulations!", "Ohoo x 50", "OK" }, new[] { Text(o, "Label1"), Text(o, "Label3"), Text(o.gDecide.transform, "Label") });
	}

	// The branches: red only at the basic cap, no Ohoo popup without the flag,
	// the effect hidden under the assignment popup; an unknown card leaves the popup blank.
	[Fact]
	public void MaxLevelPopupCases()
	{
		Start();
		m.UserInfo.AddHeros(new UserManager.HeroInfo { MobAccountID = 1003, MobIndex = 13, MobLevel = 18, MaxLevel = 18 }, false);
		UIMaxLevelPopup.SetActive(true, 1002, 29, 0, 0);
		Engine.Run();
		UIMaxLevelPopup p = UIMaxLevelPopup.GetInst();
		GameObject assignment = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/UIAssignmentPopup", typeof(GameObject)));
		Engine.Run();
		Assert.False(Shown(p, "ui_newscap_ef"));
		UnityEngine.Object.Destroy(assignment);
		Engine.Run(2);
		Assert.True(Shown(p, "ui_newscap_ef"));
		p.OnEscapeKey();
		Engine.Run();
		Assert.False(UIMaxLevelPopup.GetActive());
		Assert.False(UIGetOhooPopup.GetActive());

		UIMaxLevelPopup.SetActive(true, 1003, 17, 0, 0);
		Engine.Run();
		Assert.Equal("LV.18", Text(UIMaxLevelPopup.GetInst(), "UICardItem/main/Level/Label"));
		Assert.NotEqual(Color.red, UIMaxLevelPopup.GetInst().transform.FindChild("UICardItem/main/Level/Label").GetComponent<UILabel>().color);
		UIMaxLevelPopup.SetActive(false, 0, 0, 0, 0);
		Engine.Run();

		Engine.Sounds.Clear();
		UIMaxLevelPopup.SetActive(true, 999, 1, 0, 0);
		Engine.Run(2);
		Assert.Empty(Engine.Sounds);
		Assert.Equal("", Text(UIMaxLevelPopup.GetInst(), "Name"));
		Click(UIMaxLevelPopup.GetInst(), "ConfirmBtn");
		Assert.False(UIMaxLevelPopup.GetActive());
	}

	static Transform Point()
	{
		return CFunc.GetUI3DPoint();
	}

	// The selected master's name, model, skills (level or hidden) and passives; a skill box
	// shows its description; ChangeMasterBtn commands the master select screen.
	[Fact]
	public void MasterInfo()
	{
		Start();
		m.UserInfo.SelectMasterIndex = 1;
		UIMasterInfo.SetActive(true);
		UIMasterInfo info = UIMasterInfo.GetInst();
		info.Open();
		Engine.Run();
		Assert.Equal("Arthur", Text(info, "Middle/MasterBack/Name"));
		Player model = Point().GetComponentInChildren<Player>();
		Assert.Equal(new[] { "Knight", "knight_a", "Stand" }, new[] { model.szResources, model.szTexture, model.szAni });
		Assert.True(GameObject.Find("UI3D").transform.FindChild("Light0").gameObject.activeSelf);
		Assert.Equal("Lv.30", Text(info, "Middle/Skills/SkillBox1/Label"));
		Assert.Equal("s101", info.transform.FindChild("Middle/Skills/SkillBox1/Texture").GetComponent<UITexture>().mainTexture.name);
		Assert.False(Shown(info, "Middle/Skills/SkillBox2/Label"));
		Assert.True(Shown(info, "Middle/Skills/SkillBox2/Texture"));
		Assert.Equal(new[] { "Attack up", "Defense up", "", "" }, Enumerable.Range(1, 4).Select(n => Text(info, "Middle/Skills/Panel/Skill" + n)).ToArray());
		Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(1, 4).Select(n => Shown(info, "Middle/Skills/One" + n)).ToArray());
		Transform desc = info.transform.FindChild("Middle/DescPopup");
		Assert.False(desc.gameObject.activeSelf);

		Click(info, "Middle/Skills/SkillBox1", "OnButtonClick");
		Assert.True(desc.gameObject.activeSelf);
		Assert.Equal(new[] { "Slash", "Cuts one foe" }, new[] { Text(desc, "Title"), Text(desc, "Desc") });
		Assert.Equal(-50f, desc.localPosition.x);
		Click(info, "Middle/DescPopup", "OnButtonClick");
		Assert.False(desc.gameObject.activeSelf);
		Click(info, "Middle/ChangeMasterBtn", "OnButtonClick");
		Assert.Equal(UIManager.UICommand.MasterSelect, CFunc.GetUICM().Command);
		Assert.True(UIMasterSelect.GetActive());
	}

	// The branches: an empty skill slot hides its box and its tap does nothing, the level is the
	// user's below the cap, the second box's popup stands right, a refresh keeps one model and
	// closing removes it.
	[Fact]
	public void MasterInfoCases()
	{
		Start();
		m.UserInfo.UserLevel = 12;
		UIMasterInfo.SetActive(true);
		Engine.Run();
		UIMasterInfo info = UIMasterInfo.GetInst();
		info.Open();
		info.Open();
		Assert.Equal("Merlin", Text(info, "Middle/MasterBack/Name"));
		Assert.Single(Point().GetComponentsInChildren<Player>());
		Assert.False(Shown(info, "Middle/Skills/SkillBox1/Texture"));
		Assert.False(Shown(info, "Middle/Skills/SkillBox1/Label"));
		Assert.Equal("Lv.12", Text(info, "Middle/Skills/SkillBox2/Label"));
		Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(n => Shown(info, "Middle/Skills/One" + n)).ToArray());
		Assert.Equal("Defense up", Text(info, "Middle/Skills/Panel/Skill1"));

		Transform desc = info.transform.FindChild("Middle/DescPopup");
		Click(info, "Middle/Skills/SkillBox1", "OnButtonClick");
		Assert.False(desc.gameObject.activeSelf);
		Click(info, "Middle/Skills/SkillBox2", "OnButtonClick");
		Assert.Equal(new[] { "Volley", "Hits every foe" }, new[] { Text(desc, "Title"), Text(desc, "Desc") });
		Assert.Equal(30f, desc.localPosition.x);

		UIMasterInfo.SetActive(false);
		Assert.False(desc.gameObject.activeSelf);
		Engine.Run();
		Assert.Empty(Point().GetComponentsInChildren<Player>());
		Assert.False(UIMasterInfo.GetActive());
	}

	// A master whose skills the skill table lacks still fills both screens, with no level.
	[Fact]
	public void MasterSkillsMissingFromTheTable()
	{
		Start();
		m.UserInfo.MasterIndexs.Add(4);
		m.UserInfo.SelectMasterIndex = 4;
		UIMasterSelect.SetActive(true);
		Engine.Run();
		UIMasterSelect s = UIMasterSelect.GetInst();
		Assert.Equal(("Nimue", "", ""), (Text(s, "Name"), Text(s, "Active/SkillBox1/Label"), Text(s, "Active/SkillBox2/Label")));
		UIMasterSelect.SetActive(false);
		UIMasterInfo.SetActive(true);
		UIMasterInfo info = UIMasterInfo.GetInst();
		info.Open();
		Assert.Equal("Nimue", Text(info, "Middle/MasterBack/Name"));
		Assert.False(Shown(info, "Middle/Skills/SkillBox1/Label") || Shown(info, "Middle/Skills/SkillBox2/Label"));
	}

	static Player[] Models()
	{
		return Point().GetComponentsInChildren<Player>();
	}

	// Arrows shown (left, right), the point's x once its tween ended, the name shown.
	static string Carousel(UIMasterSelect s)
	{
		Engine.Run(40);
		return Shown(s, "LeftSlotBtn") + " " + Shown(s, "RightSlotBtn") + " " + Point().localPosition.x + " " + Text(s, "Name");
	}

	// The carousel of owned masters; arrows move it and the panels follow; SelectBtn sends
	// the choice and the server's answer becomes the selected master.
	[Fact]
	public void MasterSelect()
	{
		Start();
		UIMasterSelect.SetActive(true);
		Engine.Run();
		UIMasterSelect s = UIMasterSelect.GetInst();
		Player[] models = Models();
		Assert.Equal(new[] { "Knight", "Wizard", "Witch" }, models.Select(p => p.szResources).ToArray());
		Assert.Equal(new Vector3(2, -0.5f, -1), models[1].transform.localPosition);
		Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), models[1].transform.localScale);
		Assert.Equal(new Vector3(4, 0, -1), models[2].transform.localPosition);
		Assert.Equal(new Vector3(-4, 4, -1), Point().localPosition);
		Assert.Equal("True True -4 Merlin", Carousel(s));
		Assert.Equal("The wizard", Text(s, "Desc/Desc"));
		Assert.Equal(new[] { "", "Volley", "Lv.30" }, new[] { Text(s, "Active/SkillName1"), Text(s, "Active/SkillName2"), Text(s, "Active/SkillBox2/Label") });
		Assert.False(Shown(s, "Active/SkillSprite1"));
		Assert.Equal("Raises the team's defense by 10%.", Text(s, "Passive/Panel/Skill1"));
		Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(1, 4).Select(n => Shown(s, "Passive/One" + n)).ToArray());

		Click(s, "RightSlotBtn");
		Assert.Equal("True False -8 Morgan", Carousel(s));
		Assert.True(Shown(s, "Active/SkillSprite1") && Shown(s, "Active/SkillBox1/Label"));
		Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), models[2].transform.localScale);
		Assert.Equal(Vector3.one, models[1].transform.localScale);
		Click(s, "SelectBtn");
		Assert.Equal("Win", models[2].szAni);
		Assert.Equal(3, m.UserInfo.SelectMasterIndex);
		Assert.Equal(3, GameServer.I.SelectMaster);
	}

	// The branches: drags step once past MoveNext (a drag end drops a partial one), arrows and
	// drags stop at both ends, skill boxes toggle the description popup on their side, a master
	// the server does not know shows its error and keeps the selection, closing removes the models.
	[Fact]
	public void MasterSelectMoves()
	{
		Start();
		UIMasterSelect.SetActive(true);
		Engine.Run();
		UIMasterSelect s = UIMasterSelect.GetInst();
		Engine.Drag(s.gameObject, new Vector2(60, 0));
		s.OnDragEnd();
		Engine.Drag(s.gameObject, new Vector2(60, 0));
		Assert.Equal("True True -4 Merlin", Carousel(s));
		Engine.Drag(s.gameObject, new Vector2(60, 0));
		Assert.Equal("False True 0 Arthur", Carousel(s));
		Engine.Drag(s.gameObject, new Vector2(150, 0));
		Assert.Equal("False True 0 Arthur", Carousel(s));
		Engine.Drag(s.gameObject, new Vector2(-120, 0));
		Engine.Drag(s.gameObject, new Vector2(-120, 0));
		Engine.Drag(s.gameObject, new Vector2(-120, 0));
		Assert.Equal("True False -8 Morgan", Carousel(s));

		GameObject box = s.transform.FindChild("Active/SkillBox1").gameObject;
		Click(s, "Active/SkillBox1");
		UIDescPopup desc = Find<UIDescPopup>();
		Assert.Equal(new[] { "Volley", "Hits every foe", "" }, new[] { Text(desc, "Title"), Text(desc, "Desc"), Text(desc, "Sub") });
		Assert.True(desc.transform.position.x > box.transform.position.x);
		Click(s, "Active/SkillBox1");
		Assert.False(UIDescPopup.GetActive());
		Click(s, "LeftSlotBtn");
		Assert.True(Shown(s, "Active/SkillSprite2") && Shown(s, "Active/SkillBox2/Label"));
		Click(s, "Active/SkillBox2");
		Assert.Equal("Volley", Text(Find<UIDescPopup>(), "Title"));
		Assert.True(Find<UIDescPopup>().transform.position.x < s.transform.FindChild("Active/SkillBox2").position.x);
		Click(s, "RightSlotBtn");
		Assert.False(UIDescPopup.GetActive());

		GameServer.I.Masters.Remove(3);
		Click(s, "SelectBtn");
		Assert.Equal(2, m.UserInfo.SelectMasterIndex);
		PopupManager err = Find<PopupManager>();
		Assert.Equal("You do not have that master.", Text(err, "Message"));

		UIMasterSelect.SetActive(false);
		Engine.Run();
		Assert.Empty(Models());
		Assert.False(UIMasterSelect.GetActive());
	}

	// Arrows shown (left, right), the info strip's and the model point's x once the tweens ended.
	static string Stages(UIEvolutionInfo e)
	{
		Engine.Run(40);
		return Shown(e, "LeftSlotBtn") + " " + Shown(e, "RightSlotBtn") + " " + e.transform.FindChild("EvolutionScroll").position.x + " " + Point().position.x;
	}

	// A mob's evolution stages with names, stars and material costs, the missing first
	// stage skipped; arrows and drags move between the reachable stages.
	[Fact]
	public void EvolutionInfo()
	{
		Start();
		UIEvolutionInfo.SetActive(true, 12);
		Engine.Run();
		UIEvolutionInfo e = UIEvolutionInfo.GetInst();
		Assert.Equal("Evolution", Text(e, "DetailTop/topname"));
		Assert.False(Shown(e, "EvolutionScroll/Info0"));
		Assert.Equal(new[] { "Slime", "Golem", "Titan" }, Enumerable.Range(1, 3).Select(n => Text(e, "EvolutionScroll/Info" + n + "/Name")).ToArray());
		Assert.Equal(new[] { "Rating_3", "Rating_5", "Rating_6" }, Enumerable.Range(1, 3).Select(n => e.transform.FindChild("EvolutionScroll/Info" + n + "/star").GetComponent<UISprite>().spriteName).ToArray());
		Assert.Equal(new[] { "5", "8" }, new[] { Text(e, "EvolutionScroll/Info1/Label"), Text(e, "EvolutionScroll/Info2/Label") });
		Assert.Equal("202", e.transform.FindChild("EvolutionScroll/Info2/Texture").GetComponent<UITexture>().mainTexture.name);
		Assert.False(Shown(e, "EvolutionScroll/Info3/Label") || Shown(e, "EvolutionScroll/Info3/Texture") || Shown(e, "EvolutionScroll/Info3/Sprite"));
		Assert.Equal(new[] { "11", "12", "13" }, Point().Cast<Transform>().Select(t => t.name).ToArray());
		Assert.Equal(new[] { 4f, 8f, 12f }, Point().Cast<Transform>().Select(t => t.localPosition.x).ToArray());
		Assert.Equal("True True -1.5 -16", Stages(e));

		Click(e, "LeftSlotBtn");
		Assert.Equal("False True -0.75 -8", Stages(e));
		Engine.Drag(e.gameObject, new Vector2(-80, 0));
		Engine.Drag(e.gameObject, new Vector2(-80, 0));
		Assert.Equal("True True -1.5 -16", Stages(e));
		Click(e, "RightSlotBtn");
		Assert.Equal("True False -2.25 -24", Stages(e));
	}

	// The branches: drags stop at both ends and a drag end drops a partial one; a mob on no
	// evolution line shows no stage; closing removes the models.
	[Fact]
	public void EvolutionInfoEnds()
	{
		Start();
		UIEvolutionInfo.SetActive(true, 13);
		Engine.Run();
		UIEvolutionInfo e = UIEvolutionInfo.GetInst();
		Assert.Equal("True False -2.25 -24", Stages(e));
		Engine.Drag(e.gameObject, new Vector2(-160, 0));
		Assert.Equal("True False -2.25 -24", Stages(e));
		Engine.Drag(e.gameObject, new Vector2(100, 0));
		e.OnDragEnd();
		Engine.Drag(e.gameObject, new Vector2(100, 0));
		Assert.Equal("True False -2.25 -24", Stages(e));
		Engine.Drag(e.gameObject, new Vector2(100, 0));
		Engine.Drag(e.gameObject, new Vector2(160, 0));
		Assert.Equal("False True -0.75 -8", Stages(e));
		Engine.Drag(e.gameObject, new Vector2(160, 0));
		Assert.Equal("False True -0.75 -8", Stages(e));
		UIEvolutionInfo.SetActive(false, 0);
		Engine.Run();
		Assert.Equal(0, Point().childCount);

		UIEvolutionInfo.SetActive(true, 99);
		Engine.Run();
		Assert.Equal(0, Point().childCount);
		Assert.Equal("", Text(UIEvolutionInfo.GetInst(), "EvolutionScroll/Info1/Name"));
	}
}
