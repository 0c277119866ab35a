using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestKit;

// Game start (Managers as Unity's first scene creates it) and SceneFade.
public class StartTests : IDisposable
{
	public StartTests()
	{
		SingletonMono<Managers>.ReleaseInstance();
		Engine.Reset();
		GameServer.Reset();
		CFunc.isPause = false;
		CFunc.BeforeTimeScale = 1f;
		CFunc.eGameMode = EUtil.GameMode.None;
	}

	public void Dispose()
	{
		SingletonMono<Managers>.ReleaseInstance();
	}

	// The managers that Managers' getters hand out (the socket and analytics are components it keeps).
	static Component[] Managed(Managers m)
	{
		return typeof(Managers).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
			.Where(p => typeof(Component).IsAssignableFrom(p.PropertyType) && p.Name != "Socket" && p.Name != "Analytics")
			.Select(p => (Component)p.GetValue(m)).ToArray();
	}

	// A click on a popup's button as its prefab wires it: the button runs the popup's OnBtnClick.
	static void Click(MonoBehaviour popup, string button)
	{
		GameObject go = popup.transform.FindChild(button).gameObject;
		UIButton b = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		b.onClick.Add(new EventDelegate(popup, "OnBtnClick"));
		Engine.Click(go);
	}

	static List<Body> Enemies(Managers m)
	{
		return (List<Body>)typeof(MobManager).GetField("enemies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Mob);
	}

	[Fact]
	public void GameStartRunsEveryManagerAndExitReleasesThem()
	{
		PlayerPrefs.SetInt("version", 0);
		PlayerPrefs.SetString("LastLogin", "someone");
		GameServer.I.OverhaulState = (int)EUtil.OverhaulState.Temporary;

		Managers m = SingletonMono<Managers>.I;

		foreach (RequireComponent r in typeof(Managers).GetCustomAttributes<RequireComponent>())
			Assert.NotNull(m.GetComponent(r.m_Type0));
		Assert.All(Managed(m), c => Assert.True(c != null));
		Assert.Equal("0", m.Stage.BGImg);
		// the update check: an older stored version clears the data, then the new one is kept
		Assert.False(PlayerPrefs.HasKey("LastLogin"));
		Assert.Equal(1, PlayerPrefs.GetInt("version"));
		Assert.True(m.ReadData.LoadedStep1 && m.ReadData.Text_0 && m.ReadData.Text_1 && m.ReadData.Text_Error && m.ReadData.Text_UI);
		Assert.NotEqual("Tip_0", LangData.Get("Tip_0"));
		Assert.Equal("badword", DData.CheckContain("a badword here"));

		// the step-1 poll ends at its first look (0.5 s), the server status comes back and is kept
		Engine.Run(120);
		Assert.Single(Engine.Log, "Step1Loaded!!!!!");
		Assert.Equal(EUtil.OverhaulState.Temporary, m.Loader.ServerState);
		Assert.Contains("ServerStatus => Temporary", Engine.Log);

		// each frame's update drops the enemies that died
		GameObject zone = new GameObject("Zone");
		new GameObject("Trigger1").transform.parent = zone.transform;
		Body[] bodies = new Body[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject body = new GameObject("Enemy" + i);
			body.transform.parent = zone.transform;
			new GameObject("Model").AddComponent<Animator>().transform.parent = body.transform;
			bodies[i] = body.AddComponent<Body>();
			bodies[i].Stat.HP = 100;
		}
		m.Mob.AddEnemyRigidbody("Trigger1");
		bodies[0].Stat.HP = 0;
		Engine.Run(1);
		Assert.Equal(new[] { bodies[1] }, Enemies(m));

		// Escape asks the HUD to quit; "yes" quits
		Engine.Key(KeyCode.Escape, true);
		Engine.Run(1);
		PopupManager quit = Find<PopupManager>();
		Assert.Equal(EUtil.PopupID.Exit, quit.ID);
		Assert.Equal(LangData.Get("Text_Exit"), quit.transform.FindChild("Message").GetComponent<UILabel>().text);
		Click(quit, "yes");
		Assert.True(Engine.QuitRequested);

		Engine.Focus(false);
		Assert.False(CFunc.isfocus);

		// a pause outside the village freezes time; the resume restores the saved scale and asks for action time
		Engine.Level("Dungeon");
		Time.timeScale = 2f;
		Engine.Pause(true);
		float frozenAt = Time.time;
		Engine.Run(30);
		Assert.Equal(frozenAt, Time.time);
		Assert.True(CFunc.isPause);
		GameServer.I.CurrentActionPoint = 17;
		Engine.Pause(false);
		Engine.Run(1);
		Assert.Equal(2f, Time.timeScale);
		Assert.False(CFunc.isPause);
		Assert.Equal(17, m.UserInfo.CurrentActionPoint);

		m.Exit();
		Assert.All(Managed(m), c => Assert.Null(c));
		Assert.Equal("Tip_0", LangData.Get("Tip_0"));
		Assert.Null(DData.Words);
		Engine.Run(1);
	}

	[Fact]
	public void WebLoadHandsTheTextToTheTableOfItsType()
	{
		Managers m = SingletonMono<Managers>.I;
		GameServer.I.Tables["SkillTable"] = "<Table><Row><Index>Index</Index><AttackType>AttackType</AttackType><SkillName>SkillName</SkillName><SkillContent>SkillContent</SkillContent></Row>"
			+ "<Row><Index>7</Index><AttackType>1</AttackType><SkillName>Skill_7</SkillName><SkillContent>Desc_7</SkillContent></Row></Table>";
		m.Loader.WebLoad(EUtil.DataType.Skill, "SkillTable", EUtil.FileData.force, 0);
		m.Loader.WebLoad(EUtil.DataType.Skill, "NoSuchTable", EUtil.FileData.force, 0);
		Engine.Run(1);

		SkillData.Delete();
		Assert.Equal("Skill_7", SkillData.I.GetSkill(7).Value.SkillName);
		SkillData.Delete();
		Assert.Equal(EUtil.PopupID.NetworkError, Find<PopupManager>().ID);
	}

	[Fact]
	public void StoredVersionNotOlderKeepsTheData()
	{
		PlayerPrefs.SetInt("version", int.Parse(NetUtil.szBundleVersion));
		PlayerPrefs.SetString("LastLogin", "someone");
		Managers m = SingletonMono<Managers>.I;
		Assert.Equal("someone", PlayerPrefs.GetString("LastLogin"));
	}

	[Fact]
	public void PauseWhileFrozenInVillageOrLobby()
	{
		Managers m = SingletonMono<Managers>.I;
		Engine.Run(1);

		// a second pause while frozen keeps the saved scale
		Engine.Level("Dungeon");
		Time.timeScale = 1.5f;
		Engine.Pause(true);
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.Equal(1.5f, Time.timeScale);

		// in the village time keeps running, and the resume also asks for the town state
		Engine.Level("Village");
		Engine.Pause(true);
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(CFunc.isPause);
		GameServer.I.Wallet["Gold"] = 4321;
		Engine.Pause(false);
		Engine.Run(1);
		Assert.Equal(4321, m.UserInfo.Gold);

		// the lobby scenes ignore pauses
		Engine.Level("LobbyLogin");
		Engine.Pause(true);
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(CFunc.isPause);
	}

	[Fact]
	public void ResumeInBattleOpensTheFocusPopup()
	{
		SingletonMono<Managers>.I.Stage.BGImg = "0";
		SceneFade fade = Camera.main.gameObject.AddComponent<SceneFade>();
		Engine.Run(1);
		Engine.Level("Dungeon");
		CFunc.eGameMode = EUtil.GameMode.Battle;
		Time.timeScale = 2f;

		Engine.Pause(true);
		Engine.Pause(false);
		Assert.True(UIFocusPopup.GetActive());
		Assert.False(fade.enabled);
		Assert.Equal(0f, Time.timeScale);
		UIFocusPopup popup = Find<UIFocusPopup>();
		// a second resume keeps the one popup
		Engine.Pause(false);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(UIFocusPopup)));

		Click(popup, "decide");
		Assert.False(UIFocusPopup.GetActive());
		Assert.True(fade.enabled);
		Assert.Equal(2f, Time.timeScale);
		Assert.False(CFunc.isPause);
	}

	[Fact]
	public void SceneFadeFadesOnUnscaledTimeAndShowsATipOverBackground3()
	{
		SingletonMono<Managers>.I.Stage.BGImg = "3";
		SceneFade fade = Camera.main.gameObject.AddComponent<SceneFade>();
		Engine.Run(1);
		// opaque until asked: the overlay (a clear texture over the background), the title, the tip heading and (no tip yet) an empty line
		Assert.Equal(new[] { "", "Loading", "Tip", "" }, Engine.Gui);
		// the tip lines span the screen's width, whatever its size
		Assert.Equal(new[] { (0f, (float)Screen.width), (0f, Screen.width) }, Engine.GuiRects.Skip(2).Select(r => (r.x, r.width)));

		Time.timeScale = 0f;
		fade.FadeIn(1f);
		Engine.Run(30);
		Assert.Equal(0.5f, GUI.color.a, 3);
		Engine.Run(31);
		Assert.Empty(Engine.Gui);

		fade.FadeOut();
		Engine.Run(30);
		Assert.Equal(0.5f, GUI.color.a, 3);
		Engine.Run(31);
		Assert.Equal(1f, GUI.color.a, 3);
		Assert.Contains(Engine.Gui[3], Enumerable.Range(0, 19).Select(i => LangData.Get("Tip_" + i)));
	}

	[Fact]
	public void SceneFadeClampsALongFrameKeepsTheTipAndShowsOtherBackgroundsPlain()
	{
		SingletonMono<Managers>.I.Stage.BGImg = "3";
		SceneFade fade = Camera.main.gameObject.AddComponent<SceneFade>();
		Engine.Run(1);
		fade.FadeOut();
		Engine.Run(1);
		string tip = Engine.Gui[3];

		// a frame longer than the fade stops at clear, then at opaque, with the same tip
		fade.FadeIn(0.5f);
		Engine.Run(1, 2f);
		Assert.Empty(Engine.Gui);
		fade.FadeOut(0.5f);
		Engine.Run(1, 2f);
		Assert.Equal(1f, GUI.color.a);
		Assert.Equal(tip, Engine.Gui[3]);

		fade.FadeBgTextureSetting("0");
		Engine.Run(1);
		Assert.Single(Engine.Gui);
	}
}
