/*
 * Checks the battle HUD, the fight-zone triggers and the orbit camera against a small scene built
 * in code, advancing time with Engine.Run in frames of 1/60 s, as the rate checks below assume.
 * The constructor resets the Managers singleton, Engine, GameServer and the static CFunc flags, so
 * no test sees another's state; Dispose clears the singleton and flags again. It then builds the
 * tagged world camera with its clips, blur, grayscale and MCamera, and a UI root with an
 * orthographic camera and the HUD fields the game reads. BattleMap and Zone add party, player and
 * fight zones when a test needs them. Over and Near compare positions across cameras or within a
 * tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using P = EUtil.MobProperty;

// The battle and world objects in the scene a battle holds.
public class BattleTests : IDisposable
{
	/// <summary>
	/// The world camera renders every layer but UI and the UI camera only UI; fighters sit on
	/// EnemyMob and the sticker scene on Effect. Cards also get EnemyMob as their layer argument.
	/// </summary>
	const int UI = 5, EnemyMob = 9, Effect = 10;

	Managers m;
	Camera world, gui;
	MCamera mc;
	MotionBlur blur;
	GrayscaleEffect gray;
	HUD hud;
	UILabel gold;
	/// <summary>
	/// Counters on the HUD's GoldEffect and CardEffect objects; the coin and card tests read how
	/// many arrivals switched each effect on.
	/// </summary>
	Counter goldFx, cardFx;
	PNode pnode;
	Transform ground;

	// Counts how often an effect object was switched on (an effect plays from its start when enabled).
	public class Counter : MonoBehaviour
	{
		public int n;
		/// <summary>
		/// Each OnEnable adds one, so switching an effect off and on again counts a second time.
		/// </summary>
		void OnEnable() { n++; }
	}

	public BattleTests()
	{
		// Released before and after each test so that m is a fresh Managers; the CFunc flags are
		// reset too because they are static and outlive a test.
		SingletonMono<Managers>.ReleaseInstance();
		Engine.Reset();
		GameServer.Reset();
		CFunc.isPause = false;
		CFunc.isCameraAni = false;
		CFunc.eGameMode = EUtil.GameMode.None;
		m = SingletonMono<Managers>.I;

		// the world camera (MainCamera: its clips, the orbit camera and its image effects)
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		world = cam.AddComponent<Camera>();
		// ~(1 << 5) sets every bit but bit 5, so this camera skips the UI layer.
		world.cullingMask = ~(1 << UI);
		// Six up and twelve back, looking at the origin; every Over check against this camera
		// depends on this pose.
		cam.transform.position = new Vector3(0, 6, -12);
		cam.transform.LookAt(Vector3.zero, Vector3.up);
		Animation clips = cam.AddComponent<Animation>();
		// The lengths drive the boss test's timing: 1.5 s for the start clip and 1 s for the end
		// clip. The third clip is the one a dungeon trigger plays.
		foreach ((string name, float length) in new[] { ("boss_emergence_start", 1.5f), ("boss_emergence_end", 1f), ("daesa_camera_start_enemy", 2f) })
			clips.AddClip(new AnimationClip { name = name, length = length }, name);
		blur = cam.AddComponent<MotionBlur>();
		gray = cam.AddComponent<GrayscaleEffect>();
		// Starts off so the tests can see the game switch it on.
		gray.enabled = false;
		mc = cam.AddComponent<MCamera>();

		// the NGUI root with its camera and the HUD
		GameObject ui = new GameObject("UI");
		ui.layer = UI;
		ui.AddComponent<UIManager>();
		// The UI camera stands 100 back on the root's axis; with orthographicSize 360 its view is
		// 720 units tall, the scale of HUD positions such as (-500, 320).
		gui = Child(ui.transform, "Camera", new Vector3(0, 0, -100)).AddComponent<Camera>();
		gui.orthographic = true;
		gui.orthographicSize = 360;
		gui.cullingMask = 1 << UI;
		hud = Child(ui.transform, "HUD").AddComponent<HUD>();
		// Coins head for TopInfos' local position plus (20, -20), that is (-480, 300, 0); cards
		// for plus (140, -20), that is (-360, 300, 0).
		hud.TopInfos = Child(hud.transform, "TopInfos", new Vector3(-500, 320, 0)).AddComponent<HUDTopInfos>();
		gold = Child(Child(hud.TopInfos.transform, "goldbtn").transform, "Label").AddComponent<UILabel>();
		hud.BattleUI = Child(hud.transform, "BattleUI");
		hud.Battleinfobtn = Child(hud.transform, "Battleinfobtn");
		hud.Battleinfobtn.AddComponent<UIButton>();
		hud.BattleSkill = Child(hud.transform, "BattleSkill").transform;
		// One sprite per fight zone; entering a zone's trigger marks its sprite "minizone_end".
		hud.MiniZones = Enumerable.Range(0, 3).Select(i => Child(hud.transform, "MiniZone" + i).AddComponent<UISprite>()).ToArray();
		goldFx = Child(hud.transform, "GoldEffect").AddComponent<Counter>();
		cardFx = Child(hud.transform, "CardEffect").AddComponent<Counter>();
		hud.GoldEffect = goldFx.gameObject;
		hud.CardEffect = cardFx.gameObject;
		// Cleared after setup so the counts hold only the enables the tests cause.
		goldFx.n = cardFx.n = 0;
		// Empty holder; the mob-info test looks for the UIMobInfo beneath it.
		Child(hud.transform, "TopBattleMobInfo");
		// One frame so the components added above have started before a test body runs.
		Engine.Run(1);
	}

	public void Dispose()
	{
		SingletonMono<Managers>.ReleaseInstance();
		CFunc.isPause = false;
		CFunc.isCameraAni = false;
		CFunc.eGameMode = EUtil.GameMode.None;
	}

	/// <summary>
	/// Parents first and sets localPosition afterwards, so pos is always relative to the parent. A
	/// null parent fails Unity's implicit bool test, leaving the object at the root on layer 0.
	/// </summary>
	static GameObject Child(Transform parent, string name, Vector3 pos = default)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.layer = parent ? parent.gameObject.layer : 0;
		go.transform.localPosition = pos;
		return go;
	}

	// A fighter: a Body over its animated model.
	static Body Fighter(Transform parent, string name, Vector3 pos, int index, P property, float hp = 1000)
	{
		// Every fighter, hero or mob, goes on the EnemyMob layer.
		GameObject go = Child(parent, name, pos);
		go.layer = EnemyMob;
		Child(go.transform, "Model").AddComponent<Animator>();
		Body b = go.AddComponent<Body>();
		b.Stat.HP = hp;
		b.Stat.MaxHP = 1000;
		// Values the tests read back: index 4 gives level 11 ("Lv.11"), icon "04" and rating 2 + 4
		// % 3 = 3. MaxHP is always 1000, so HP 600 fills 0.6 of a bar.
		b.Stat.Level = 7 + index;
		b.Stat.MyData = new MobData.MobInfo { Index = index, Name = name, Icon = "0" + index, Rating = 2 + index % 3, eProperty = property, Height = 1.5f };
		return b;
	}

	static State.BuffState Buff(EUtil.BuffEffectKind kind, EUtil.BuffTurnCheckType turn = EUtil.BuffTurnCheckType.Turn,
		EUtil.BuffType type = EUtil.BuffType.ActiveBuff, EUtil.BuffEffect effect = default)
	{
		// Fills only buffData; the default arguments give an active buff checked by turn.
		return new State.BuffState { buffData = new BuffData.BuffInfo { BuffEffectKind = kind, TurnCheck = turn, BuffType = type, BuffEffect = effect } };
	}

	// Two counted buffs and one counted debuff; an untimed buff and a passive debuff are not counted.
	static void Buffs(Body b)
	{
		b.Stat.BuffStates.AddRange(new[] { Buff(EUtil.BuffEffectKind.Buff), Buff(EUtil.BuffEffectKind.Buff, EUtil.BuffTurnCheckType.Immediately),
			Buff(EUtil.BuffEffectKind.Debuff), Buff(EUtil.BuffEffectKind.Buff, EUtil.BuffTurnCheckType.None),
			Buff(EUtil.BuffEffectKind.Debuff, type: EUtil.BuffType.PassvieBuff) });
	}

	// The battle map: the party node (a physics body with the heroes under it in slot order and its "Center"), the
	// master's model, and the ground named after the map that holds the fight zones in order.
	void BattleMap(params P[] heroes)
	{
		// Heroes stand at x = i - 1.5 (with two heroes, -1.5 and -0.5) and take mob indices from
		// 1. Center, one unit up, is the point the camera tests aim at.
		GameObject party = new GameObject("PNode");
		party.AddComponent<Rigidbody>();
		party.AddComponent<BoxCollider>();
		pnode = party.AddComponent<PNode>();
		for (int i = 0; i < heroes.Length; i++)
			Fighter(party.transform, "Hero" + i, new Vector3(i - 1.5f, 0, 0), i + 1, heroes[i]);
		Child(party.transform, "Center", new Vector3(0, 1, 0));
		GameObject player = new GameObject("Player");
		Child(player.transform, "Model").AddComponent<Animator>();
		m.Mob.MyPlayer = player.AddComponent<Player>();
		// The map name matches the ground object created below.
		m.Map.CurrentMapName = "ground_01";
		ground = new GameObject("ground_01").transform;
		Engine.Run(1);
	}

	// The next fight zone, 10 further on: its BattleTrigger and its enemies (inactive until the zone is set up).
	Body[] Zone(bool active, params int[] mobs)
	{
		// The zone number is ground's child count, so zones must be made before any other ground
		// child such as Rock or a Spawn; otherwise numbering and Trigger's GetChild lookup
		// disagree. Zone i stands at z = 10 (i + 1): Zone0 at 10, Zone1 at 20.
		int i = ground.childCount;
		Transform zone = Child(ground, "Zone" + i, new Vector3(0, 0, 10 * (i + 1))).transform;
		GameObject trigger = Child(zone, "BattleTrigger" + i);
		trigger.tag = "BattleTrigger";
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		// Enemies stand 3 ahead of the zone at x = 2k and all start as Fire; the elemental-edge
		// test overwrites that.
		Body[] b = mobs.Select((index, k) => Fighter(zone, "Mob" + index, new Vector3(2 * k, 0, 3), index, P.Fire)).ToArray();
		foreach (Body e in b)
			e.gameObject.SetActive(active);
		return b;
	}

	GameObject Trigger(int zone)
	{
		// Relies on zone i being ground's i-th child, which Zone's numbering gives.
		return ground.GetChild(zone).FindChild("BattleTrigger" + zone).gameObject;
	}

	void Enter(GameObject trigger)
	{
		// Moves the party node onto the trigger, then runs two frames before the caller checks
		// what entering did.
		pnode.transform.position = trigger.transform.position;
		Engine.Run(2);
	}

	static T Make<T>(Transform parent) where T : Component
	{
		// Loads the prefab named after the component type from Resources/UI, parents it and copies
		// the parent's layer so the UI camera draws it.
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load("UI/" + typeof(T).Name, typeof(GameObject))) as GameObject;
		go.transform.parent = parent;
		go.layer = parent.gameObject.layer;
		return go.GetComponent<T>();
	}

	static UILabel Label(Component c, string path) { return c.transform.FindChild(path).GetComponent<UILabel>(); }
	static UISprite Sprite(Component c, string path) { return c.transform.FindChild(path).GetComponent<UISprite>(); }
	static bool Shown(Component c, string path) { return c.transform.FindChild(path).gameObject.activeSelf; }

	// The UI point shows over the world point: the same spot of the screen through each camera.
	static void Over(Camera uiCam, Vector3 uiPos, Camera worldCam, Vector3 worldPos)
	{
		// Viewport coordinates put both cameras on the same 0..1 screen scale, so an orthographic
		// UI point and a perspective world point compare within 1e-4.
		Vector3 a = uiCam.WorldToViewportPoint(uiPos), b = worldCam.WorldToViewportPoint(worldPos);
		Assert.True(Mathf.Abs(a.x - b.x) < 1e-4f && Mathf.Abs(a.y - b.y) < 1e-4f, a + " != " + b);
		// The UI element must also lie on the root's z = 0 plane.
		Assert.Equal(0f, uiPos.z);
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Distance check, 0.01 world units unless a tolerance is given.
		Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual);
	}

	// ---- coin and card ------------------------------------------------------------------

	[Fact]
	public void CoinRisesFliesToTheGoldButtonAndActsOnceOnArrival()
	{
		// 12345 must show as "12,345" once a coin lands.
		m.Battle.PlayGold = 12345;
		Vector3[] spots = { new Vector3(1, 0, 2), new Vector3(-2, 0, 0), new Vector3(0, 0, 1) };
		UIMoney[] coins = spots.Select(p => Make<UIMoney>(hud.transform.parent)).ToArray();
		hud.gMoneyObject = coins[0].gameObject;
		for (int i = 0; i < 3; i++)
			coins[i].Setup(spots[i], new Vector3(0, 2, 0), 1.5f, 0);
		Over(gui, coins[0].transform.position, world, spots[0] + new Vector3(0, 3, 0));
		Vector3 start = coins[0].transform.position;
		// the third coin is let go: it stays where it stands
		coins[2].Delete();
		Vector3 held = coins[2].transform.position;

		// 15 frames of the rise: the coin must be higher than where it started.
		Engine.Run(15);
		Assert.True(coins[0].transform.position.y > start.y);
		Vector3 end = hud.TopInfos.transform.localPosition + new Vector3(20, -20, 0);
		float before = (end - coins[0].transform.position).magnitude;
		// 40 more frames of flight toward the gold button; no gold effect has played yet.
		Engine.Run(40);
		Assert.True((end - coins[0].transform.position).magnitude < before);
		Assert.Equal(0, goldFx.n);

		// After 200 more frames both live coins have landed and been destroyed. The effect was
		// enabled once per landing coin, 2 in all, the deleted coin neither counted nor moved, and
		// gMoneyObject, which held a landed coin, is cleared.
		Engine.Run(200);
		Assert.True(coins[0] == null && coins[1] == null);
		Assert.Equal("12,345", gold.text);
		Assert.Equal(2, goldFx.n);
		Assert.Null(hud.gMoneyObject);
		Assert.Equal(held, coins[2].transform.position);
	}

	[Fact]
	public void CardFliesToTheHudThenStartsTheBattleZoneUiAndCardEffectOnce()
	{
		// Cards also refresh the gold label, here to "2,500".
		m.Battle.PlayGold = 2500;
		UICard[] cards = { Make<UICard>(hud.transform.parent), Make<UICard>(hud.transform.parent), Make<UICard>(hud.transform.parent) };
		for (int i = 0; i < 3; i++)
			cards[i].Setup(new Vector3(i, 0, 1), new Vector3(0, 1, 0), 2f, EnemyMob);
		Over(gui, cards[1].transform.position, world, new Vector3(1, 2, 1));
		Vector3 start = cards[1].transform.position;
		cards[2].Delete();

		Engine.Run(15);
		Assert.True(cards[1].transform.position.y > start.y);
		// Cards aim 120 units further right than coins: TopInfos plus (140, -20).
		Vector3 end = hud.TopInfos.transform.localPosition + new Vector3(140, -20, 0);
		float before = (end - cards[1].transform.position).magnitude;
		Engine.Run(40);
		Assert.True((end - cards[1].transform.position).magnitude < before);
		Assert.Equal(0, cardFx.n);

		Engine.Run(200);
		Assert.True(cards[0] == null && cards[1] == null);
		Assert.Equal("2,500", gold.text);
		// Two arriving cards give two card effects and no gold effect; the deleted card is never
		// destroyed.
		Assert.Equal(2, cardFx.n);
		Assert.Equal(0, goldFx.n);
		Assert.True(cards[2] != null);
	}

	// Without a layer the main camera places coin and card over the point; under a scaled panel they rise from there.
	[Fact]
	public void CoinAndCardWithoutALayerUnderAScaledPanel()
	{
		Transform panel = Child(hud.transform.parent, "Panel").transform;
		// A 0.5 panel scale must not shift where coin and card appear; the Over checks hold only
		// if placement accounts for it.
		panel.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		UIMoney coin = Make<UIMoney>(panel);
		UICard card = Make<UICard>(panel);
		// -1 as the layer argument is the "without a layer" case.
		coin.Setup(new Vector3(1, 0, 2), new Vector3(0, 2, 0), 1.5f, -1);
		card.Setup(new Vector3(-1, 0, 1), new Vector3(0, 1, 0), 2f, -1);
		Over(gui, coin.transform.position, world, new Vector3(1, 3, 2));
		Over(gui, card.transform.position, world, new Vector3(-1, 2, 1));
		Vector3[] start = { coin.transform.position, card.transform.position };
		Engine.Run(15);
		// After 15 frames each has risen, yet moved less than 0.2 world units.
		foreach ((Vector3 from, Vector3 now) in new[] { (start[0], coin.transform.position), (start[1], card.transform.position) })
			Assert.True(now.y > from.y && (now - from).magnitude < 0.2f, from + " -> " + now);
	}

	// ---- the targeted enemy's panel -----------------------------------------------------------

	[Fact]
	public void MobInfoShowsTheTargetWithItsFallingBarAndHidesAfterItsTime()
	{
		// A dungeon puts the panel at y = -30; a tournament, in the next test, at -90.
		m.Battle.MainBattleType = EUtil.BattleType.Dungeon;
		Body a = Fighter(null, "Slime", new Vector3(0, 0, 3), 4, P.Water);
		Body b = Fighter(null, "Golem", new Vector3(2, 0, 3), 5, P.Earth, 500);
		Buffs(a);

		// Damage 0: the bar starts and stays at 1000 / 1000 = 1.
		UIMobInfo.Visible(a, 0f);
		Engine.Run(1);
		UIMobInfo info = hud.transform.FindChild("TopBattleMobInfo").GetComponentInChildren<UIMobInfo>();
		UISlider bar = info.transform.FindChild("HPBar").GetComponent<UISlider>();
		Assert.Equal(new Vector3(116, -30, 0), info.transform.localPosition);
		Assert.Equal("Lv.11 Slime", Label(info, "name").text);
		Assert.Equal("3", Label(info, "Rating").text);
		Assert.Equal("Property_Water", Sprite(info, "property").spriteName);
		Assert.Equal("Mon04", info.transform.FindChild("img").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(1f, bar.value);
		Assert.Equal("monter_info_HP01", Sprite(info, "HPBar/Foreground").spriteName);
		Assert.True(info.buff.activeSelf && info.debuff.activeSelf);
		Assert.Equal("2", info.buffText.text);
		Assert.Equal("1", info.debuffText.text);

		// another body: the bar starts at its HP and falls to (HP - damage) / MaxHP
		Engine.Run(60);
		// Golem has HP 500 and takes 300 damage, so its bar starts at 0.5 and falls 1.1 per second
		// toward 0.2. After 6 frames it reads 0.5 - 0.11 = 0.39, and it arrives within 17 frames.
		UIMobInfo.Visible(b, 300f);
		Assert.Equal(0.5f, bar.value);
		Engine.Run(6);
		Assert.Equal(0.5f - 6 * 1.1f / 60, bar.value, 4);
		// Sprite bands seen here: 1 gives HP01, 0.39 HP02, 0.2 the plain HP sprite.
		Assert.Equal("monter_info_HP02", Sprite(info, "HPBar/Foreground").spriteName);
		Assert.Equal("Lv.12 Golem", Label(info, "name").text);
		Assert.False(info.buff.activeSelf || info.debuff.activeSelf);
		Engine.Run(30);
		Assert.Equal(0.2f, bar.value, 4);
		Assert.Equal("monter_info_HP", Sprite(info, "HPBar/Foreground").spriteName);

		// the same body again only moves the target: its time still runs from when it was shown
		Engine.Run(54);
		// Damage 400 on the same body: the bar goes from 0.2 to 0.1 and the name is unchanged.
		UIMobInfo.Visible(b, 400f);
		Engine.Run(10);
		Assert.Equal(0.1f, bar.value, 4);
		Assert.Equal("Lv.12 Golem", Label(info, "name").text);
		// Golem was shown 100 frames (about 1.67 s) earlier and the panel is still up; at 125
		// frames (about 2.08 s) it is destroyed, so its display time lies between the two.
		Engine.Run(25);
		Assert.True(info == null);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(UIMobInfo)));
	}

	[Fact]
	public void MobInfoWithoutTimerStaysUntilTheBarEmptiesAndSitsLowerInTournaments()
	{
		m.Battle.MainBattleType = EUtil.BattleType.Tournament;
		Body a = Fighter(null, "Imp", Vector3.zero, 1, P.Fire);
		// closing with no panel open does nothing
		UIMobInfo.AtiveFalse();

		// false means no display timer. 500 damage on 1000 HP takes the bar from 1 to 0.5, and the
		// panel stays through 240 frames.
		UIMobInfo.Visible(a, 500f, false);
		Engine.Run(1);
		UIMobInfo info = (UIMobInfo)UnityEngine.Object.FindObjectOfType(typeof(UIMobInfo));
		Assert.Equal(new Vector3(116, -90, 0), info.transform.localPosition);
		Engine.Run(240);
		Assert.True(info != null);
		// Same body with 1000 damage: the target drops to 0, and the bar, falling 1.1 per second
		// from 0.5, empties after about 27 frames, so the panel exists at 20 and is gone by 30.
		UIMobInfo.Visible(a, 1000f);
		Engine.Run(20);
		Assert.True(info != null);
		Engine.Run(10);
		Assert.True(info == null);

		// An untimed panel is closed by AtiveFalse instead.
		UIMobInfo.Visible(a, 0f, false);
		Engine.Run(1);
		UIMobInfo.AtiveFalse();
		Engine.Run(1);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(UIMobInfo)));
	}

	// ---- HP bars over the enemies ---------------------------------------------------------------

	[Fact]
	public void GaugebarTracksItsEnemyHpBuffsAndPropertyUntilHpZero()
	{
		// A Water hero; the zone's mobs are indices 1 and 2, both Fire.
		BattleMap(P.Water);
		Body[] mobs = Zone(true, 1, 2);
		// HP 600 of 1000: the bar falls from 1 toward 0.6.
		mobs[0].Stat.HP = 600;
		Buffs(mobs[0]);
		// With effect_dummy_top 2 above its model, bars[0] is checked 4 above its mob; bars[1],
		// with no such point, 2 above.
		Child(mobs[0].transform.FindChild("Model"), "effect_dummy_top", new Vector3(0, 2, 0));
		m.Mob.AddEnemyRigidbody("BattleTrigger0");
		m.Mob.AddEnemyGaugeBar();
		UIGaugebar[] bars = hud.GetComponentsInChildren<UIGaugebar>();
		Assert.Equal(mobs.Select(b => b.gameObject), bars.Select(g => g.target));

		Engine.Run(1);
		UISlider s0 = bars[0].GetComponent<UISlider>(), s1 = bars[1].GetComponent<UISlider>();
		// The bar moves 2 per second: one frame gives 1 - 2/60, and 13 frames cover the 0.4 drop
		// (0.433), so it rests at 0.6 after 12 more.
		Assert.Equal(1f - 2f / 60, s0.value, 4);
		Assert.Equal(new[] { "600/1000", "1000/1000" }, bars.Select(g => Label(g, "Hp").text));
		// Sprite bands: 0.6 gives HP02 and 1 gives HP01; HP 250 later gives HP.
		Assert.Equal(new[] { "HP02", "HP01" }, bars.Select(g => Sprite(g, "Foreground").spriteName));
		Assert.Equal(new[] { "3", "4" }, bars.Select(g => Label(g, "Rating").text));
		Assert.Equal("GaugeProperty_Fire", Sprite(bars[0], "Background").spriteName);
		Assert.True(Shown(bars[0], "buff") && Shown(bars[0], "debuff"));
		Assert.Equal(new[] { "2", "1" }, new[] { Label(bars[0], "buff/Label").text, Label(bars[0], "debuff/Label").text });
		Assert.False(Shown(bars[1], "buff") || Shown(bars[1], "debuff"));
		Over(gui, bars[0].transform.position, world, mobs[0].transform.position + new Vector3(0, 4, 0));
		Over(gui, bars[1].transform.position, world, mobs[1].transform.position + new Vector3(0, 2, 0));

		Engine.Run(12);
		Assert.Equal(0.6f, s0.value, 4);
		Assert.Equal(1f, s1.value);
		// healed it climbs back; low it turns to the last sprite; an element buff changes the property shown
		mobs[0].Stat.HP = 900;
		Engine.Run(4);
		// Healing to 900 climbs at the same 2 per second, 0.6 + 4 x 2/60, and the 30 frames that
		// follow reach 0.9.
		Assert.Equal(0.6f + 4 * 2f / 60, s0.value, 4);
		mobs[1].Stat.HP = 250;
		// An untimed water-property buff makes the background show Water instead of the mob's
		// Fire.
		mobs[1].Stat.BuffStates.Add(Buff(EUtil.BuffEffectKind.Buff, EUtil.BuffTurnCheckType.None, effect: EUtil.BuffEffect.GetWaterProperty));
		mobs[1].transform.position += new Vector3(1, 0, 1);
		Engine.Run(30);
		Assert.Equal(0.9f, s0.value, 4);
		Assert.Equal("250/1000", Label(bars[1], "Hp").text);
		Assert.Equal("HP", Sprite(bars[1], "Foreground").spriteName);
		Assert.Equal("GaugeProperty_Water", Sprite(bars[1], "Background").spriteName);
		Over(gui, bars[1].transform.position, world, mobs[1].transform.position + new Vector3(0, 2, 0));

		// HP 0 removes that bar within a frame while the other one stays.
		mobs[1].Stat.HP = 0;
		Engine.Run(1);
		Assert.True(bars[1] == null && bars[0] != null);
	}

	// Water beats Fire, Fire beats Earth, Earth beats Wind, Wind beats Water: 1 the hero's edge, -1 the target's.
	static int Edge(P hero, P target)
	{
		P[] cycle = { P.Water, P.Fire, P.Earth, P.Wind };
		int h = Array.IndexOf(cycle, hero), t = Array.IndexOf(cycle, target);
		// Worked: Water against Fire gives h = 0 and t = 1, (0 + 1) % 4 == 1, so 1; Fire against
		// Water gives -1 through the second test; Water against Earth gives 0.
		return (h + 1) % 4 == t ? 1 : (t + 1) % 4 == h ? -1 : 0;
	}

	[Fact]
	public void GaugebarShowsTheSelectedHerosElementalEdgeForEachPair()
	{
		// Heroes and mobs share this list, so across the four slots all 16 hero-mob pairs are
		// checked.
		P[] elements = { P.Water, P.Fire, P.Wind, P.Earth };
		BattleMap(elements);
		Body[] mobs = Zone(true, 1, 2, 3, 4);
		for (int k = 0; k < 4; k++)
			mobs[k].Stat.MyData.eProperty = elements[k];
		m.Mob.AddEnemyRigidbody("BattleTrigger0");
		m.Mob.AddEnemyGaugeBar();
		UIGaugebar[] bars = hud.GetComponentsInChildren<UIGaugebar>();
		// Each bar's icons in the order Up, BText, Down, GText.
		Func<UIGaugebar, bool[]> icons = g => new[] { "Up", "BText", "Down", "GText" }.Select(n => Shown(g, n)).ToArray();

		for (int slot = 0; slot < 4; slot++)
		{
			m.Mob.SelectSlotNum = slot;
			Engine.Run(1);
			for (int k = 0; k < 4; k++)
			{
				int edge = Edge(elements[slot], elements[k]);
				// The target's edge shows Up and BText, the hero's edge Down and GText, and a
				// neutral pair shows none.
				Assert.Equal(new[] { edge < 0, edge < 0, edge > 0, edge > 0 }, icons(bars[k]));
			}
		}
		// a slot without a hero leaves the icons as they were
		bool[][] last = bars.Select(icons).ToArray();
		// Slot 6 has no hero; four heroes fill slots 0 to 3.
		m.Mob.SelectSlotNum = 6;
		Engine.Run(1);
		Assert.Equal(last, bars.Select(icons).ToArray());
		// with the skill panel closed no edge is shown
		hud.BattleSkill.gameObject.SetActive(false);
		Engine.Run(1);
		Assert.All(bars, g => Assert.DoesNotContain(true, icons(g)));
	}

	// ---- name labels over the sticker scene ---------------------------------------------------

	[Fact]
	public void RandomInfoLabelFollowsItsTargetThroughTheCameras()
	{
		GameObject sticker = new GameObject("StickerEffect");
		sticker.layer = Effect;
		// The label camera is nested two levels under the sticker root at world (50, 2, -8), looks
		// along +z and renders only the Effect layer.
		Camera cam = Child(Child(sticker.transform, "GameObject").transform, "Main Camera", new Vector3(50, 2, -8)).AddComponent<Camera>();
		cam.cullingMask = 1 << Effect;
		Transform[] targets = { Child(sticker.transform, "A", new Vector3(49, 1, 0)).transform, Child(sticker.transform, "B", new Vector3(52, 3, 2)).transform };
		UIRandomInfo[] labels = { Make<UIRandomInfo>(hud.transform), Make<UIRandomInfo>(hud.transform), Make<UIRandomInfo>(hud.transform) };
		labels[0].Init(targets[0].gameObject, "Aria", 10);
		// The true flag prefixes the name with a red "Confirmed" in NGUI colour codes and a line
		// break.
		labels[1].Init(targets[1].gameObject, "Bran", 20, true);
		Engine.Run(1);
		// a label given its target only after it started stays where it is
		labels[2].Init(targets[0].gameObject, "Late", 5);

		Assert.Equal("Aria", Label(labels[0], "Label").text);
		Assert.Equal("[FF0000]Confirmed[FFFFFF]\nBran", Label(labels[1], "Label").text);
		for (int i = 0; i < 2; i++)
			Over(gui, labels[i].transform.position, cam, targets[i].position + new Vector3(0, -1, 0));
		targets[1].position += new Vector3(-2, 1, 3);
		Engine.Run(1);
		Over(gui, labels[1].transform.position, cam, targets[1].position + new Vector3(0, -1, 0));
		// The late label never left its local origin.
		Assert.Equal(Vector3.zero, labels[2].transform.localPosition);
	}

	// ---- the fight zone ------------------------------------------------------------------------

	[Fact]
	public void ZoneTurnsWhileRunningAndTheBattleInfoButtonIsLockedMeanwhile()
	{
		UIButton info = hud.Battleinfobtn.GetComponent<UIButton>();
		// Two bare zones with different speeds show that the turn rate belongs to each zone.
		ZoneSetting[] zones = { new GameObject("Zone0").AddComponent<ZoneSetting>(), new GameObject("Zone1").AddComponent<ZoneSetting>() };
		zones[0].moveSpeed = 30;
		zones[1].moveSpeed = 60;
		// Opened so the test can see entering Run close it.
		UIBattleInfo.SetActive(true);
		Assert.True(UIBattleInfo.GetActive());

		CFunc.eGameMode = EUtil.GameMode.Run;
		Engine.Run(60);
		Assert.False(UIBattleInfo.GetActive());
		Assert.False(info.isEnabled);
		for (int i = 0; i < 2; i++)
			Assert.True(Mathf.Abs(Quaternion.Dot(zones[i].transform.rotation, Quaternion.AngleAxis(-zones[i].moveSpeed, Vector3.right))) > 0.9999f);

		// getting ready to run: still locked (nothing open to close), the zone stands
		CFunc.eGameMode = EUtil.GameMode.RunReady;
		Quaternion q = zones[0].transform.rotation;
		Engine.Run(30);
		Assert.Equal(q, zones[0].transform.rotation);
		Assert.False(info.isEnabled);

		// in battle it unlocks; a tool move still turns the zone
		CFunc.eGameMode = EUtil.GameMode.Battle;
		zones[0].isToolMove = true;
		Engine.Run(30);
		Assert.True(info.isEnabled);
		// Zone0 enters Battle at -30 and turns 30 degrees per second for 30 frames (0.5 s),
		// reaching -45; zone1, with no tool move, holds at -60.
		Assert.True(Mathf.Abs(Quaternion.Dot(zones[0].transform.rotation, Quaternion.AngleAxis(-45, Vector3.right))) > 0.9999f);
		Assert.True(Mathf.Abs(Quaternion.Dot(zones[1].transform.rotation, Quaternion.AngleAxis(-60, Vector3.right))) > 0.9999f);
	}

	// ---- the party entering triggers ----------------------------------------------------------

	[Fact]
	public void BattleTriggerStartsTheBattleOfTheZoneAndMovesToTheNext()
	{
		// An AI battle starts without a camera clip.
		m.Battle.MainBattleType = EUtil.BattleType.AI;
		CFunc.eGameMode = EUtil.GameMode.Run;
		BattleMap(P.Water, P.Fire);
		Body[][] zones = { Zone(true, 1, 2), Zone(true, 3) };
		// a collider that is no trigger of the game is passed by
		GameObject rock = Child(ground, "Rock", new Vector3(0, 0, 5));
		// Not tagged BattleTrigger, unlike the zones' triggers.
		rock.AddComponent<BoxCollider>().isTrigger = true;
		Enter(rock);
		Assert.Equal(EUtil.GameMode.Run, CFunc.eGameMode);
		Assert.DoesNotContain("BGM_03_BATTLE_THEME", Engine.Sounds);

		Enter(Trigger(0));
		Assert.Equal("minizone_end", hud.MiniZones[0].spriteName);
		Assert.Contains("BGM_03_BATTLE_THEME", Engine.Sounds);
		Assert.Equal(EUtil.GameMode.BattleReady, CFunc.eGameMode);
		Assert.Equal("Stand", m.Mob.MyPlayer.szAni);
		// the zone's enemies go under physics and start moving
		Assert.All(zones[0], b => Assert.True(b.GetComponent<Rigidbody>() != null && b.AnimCtrl.Order == EUtil.EOrderType.Move));
		// Only the entered zone's enemies get a Rigidbody.
		Assert.True(zones[1][0].GetComponent<Rigidbody>() == null);
		Assert.Equal(zones[0].Select(b => b.gameObject), hud.GetComponentsInChildren<UIGaugebar>().Select(g => g.target));
		// The fight-zone index moves on to the next zone and the used trigger is switched off.
		Assert.Equal(1, m.Map.NowFightZoneIndx);
		Assert.False(Trigger(0).activeSelf);
		Assert.Equal("ground_01", m.Map.strNowground);
		Assert.False(CFunc.isCameraAni);

		// the zone fought, the next one
		foreach (Body b in zones[0])
			b.Stat.HP = 0;
		// Zone 0 is dead and the mode is back to Run, as after a won fight.
		CFunc.eGameMode = EUtil.GameMode.Run;
		Enter(Trigger(1));
		Assert.Equal("minizone_end", hud.MiniZones[1].spriteName);
		Assert.Equal(2, m.Map.NowFightZoneIndx);
		// The bars now list only zone 1's mob; zone 0's bars went when its HP hit 0.
		Assert.Equal(new[] { zones[1][0].gameObject }, hud.GetComponentsInChildren<UIGaugebar>().Select(g => g.target));
	}

	[Fact]
	public void DungeonAndTournamentTriggersRunTheCameraClipAndADungeonSetsUpTheNextZone()
	{
		BattleMap(P.Water);
		// Only zone 0's enemies start active.
		Body[][] zones = { Zone(true, 1), Zone(false, 2), Zone(false, 3) };
		Animation clips = world.GetComponent<Animation>();
		GameObject[] spawns = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// The spawns stand at z 15 and 25, between the zones at 10, 20 and 30.
			spawns[i] = Child(ground, "Spawn" + i, new Vector3(0, 0, 10 * i + 15));
			spawns[i].tag = "SpawnSettingTrigger";
			spawns[i].AddComponent<BoxCollider>().isTrigger = true;
		}

		m.Battle.MainBattleType = EUtil.BattleType.Dungeon;
		Enter(Trigger(0));
		// A dungeon trigger plays the camera clip and hides the battle UI instead of readying the
		// fight: no Rigidbody, no bars, index still 0.
		Assert.True(CFunc.isCameraAni);
		Assert.False(hud.BattleUI.activeSelf);
		Assert.Equal(new[] { "daesa_camera_start_enemy" }, clips.played);
		Assert.False(Trigger(0).activeSelf);
		Assert.Equal("ground_01", m.Map.strNowground);
		Assert.Equal(EUtil.GameMode.BattleReady, CFunc.eGameMode);
		Assert.True(zones[0][0].GetComponent<Rigidbody>() == null);
		Assert.Empty(hud.GetComponentsInChildren<UIGaugebar>());
		Assert.Equal(0, m.Map.NowFightZoneIndx);
		// past the zone the next zone's enemies are set up
		Enter(spawns[0]);
		// The setting index moves to 1 and only zone 1's enemies are switched on.
		Assert.Equal(1, m.Map.MapFightZoneSettingIndex);
		Assert.True(zones[1][0].gameObject.activeSelf);
		Assert.False(zones[2][0].gameObject.activeSelf);

		m.Battle.MainBattleType = EUtil.BattleType.Tournament;
		// Undoes what the dungeon entry changed, so the tournament entry must change both again.
		hud.BattleUI.SetActive(true);
		CFunc.isCameraAni = false;
		Enter(Trigger(1));
		Assert.True(CFunc.isCameraAni);
		Assert.False(hud.BattleUI.activeSelf);
		// A second clip has been played.
		Assert.Equal(2, clips.played.Count);
		Assert.False(Trigger(1).activeSelf);
		// outside a dungeon the spawn trigger is passed by
		Enter(spawns[1]);
		Assert.Equal(1, m.Map.MapFightZoneSettingIndex);
		Assert.False(zones[2][0].gameObject.activeSelf);
	}

	[Fact]
	public void BossZoneRunsTheEntranceBeforeTheBattleIsReadied()
	{
		m.Battle.MainBattleType = EUtil.BattleType.AI;
		BattleMap(P.Water);
		// Index 10001 is the boss here; its win pose lasts WinTime = 1 s.
		Body[] mobs = Zone(true, 5, 10001);
		Body boss = mobs[1];
		boss.AnimCtrl.WinTime = 1f;
		Animation clips = world.GetComponent<Animation>();

		Enter(Trigger(0));
		// The boss entry replaces the usual readying: battle UI hidden and the start clip playing.
		Assert.False(hud.BattleUI.activeSelf);
		Assert.True(CFunc.isCameraAni);
		Assert.Equal(new[] { "boss_emergence_start" }, clips.played);
		Assert.Equal(EUtil.GameMode.BattleReady, CFunc.eGameMode);
		Animator bossAni = boss.GetComponentInChildren<Animator>();

		// the start clip (1.5 s) and half a second: blur and the boss's win pose at 0.7
		Engine.Run(100);
		Assert.False(blur.enabled);
		Engine.Run(25);
		Assert.True(blur.enabled);
		Assert.Equal(1f, blur.blurAmount);
		Assert.Equal("Win", bossAni.playing);
		Assert.Equal(0.7f, bossAni.speed);
		Assert.False(gray.enabled);
		// its win time later: gray scale, frozen, its name shown for two seconds
		Engine.Run(60);
		Assert.True(gray.enabled);
		Assert.Equal(0f, bossAni.speed);
		UIBossInfo name = (UIBossInfo)UnityEngine.Object.FindObjectOfType(typeof(UIBossInfo));
		Assert.Equal("Mob10001", Label(name, "Name").text);
		Assert.Empty(hud.GetComponentsInChildren<UIGaugebar>());
		Assert.Equal("", m.Mob.MyPlayer.szAni);

		// 120 frames, the 2 s the name shows; afterwards the effects are off, the end clip has
		// started and the battle UI is back, but the zone is not yet readied.
		Engine.Run(120);
		Assert.True(name == null);
		Assert.False(blur.enabled || gray.enabled);
		Assert.Equal(1f, blur.blurAmount);
		Assert.Equal(1f, bossAni.speed);
		Assert.Equal(new[] { "boss_emergence_start", "boss_emergence_end" }, clips.played);
		Assert.True(hud.BattleUI.activeSelf);
		Assert.Equal(0, m.Map.NowFightZoneIndx);
		// the end clip (1 s) over, the battle is readied
		Engine.Run(70);
		Assert.Equal("Stand", m.Mob.MyPlayer.szAni);
		Assert.Equal(mobs.Select(b => b.gameObject), hud.GetComponentsInChildren<UIGaugebar>().Select(g => g.target));
		Assert.Equal(1, m.Map.NowFightZoneIndx);
		Assert.False(Trigger(0).activeSelf);
	}

	// ---- the orbit camera -------------------------------------------------------------------------

	// Where the camera settles: behind the focal point (target + its rotation * offset) along (yaw, pitch) at the distance.
	static Vector3 Settled(Transform target, Vector3 preset, Vector3 offset)
	{
		// Worked: preset (0, 0, 5) with zero offset puts the camera 5 behind the target along -z.
		// Euler takes pitch from preset.y and yaw from preset.x, and the distance is clamped to
		// 1..20.
		return target.position + target.rotation * offset - Quaternion.Euler(preset.y, preset.x, 0) * Vector3.forward * Mathf.Clamp(preset.z, 1, 20);
	}

	[Fact]
	public void CameraFollowsItsTargetWithTheRunPreset()
	{
		BattleMap(P.Water, P.Fire);
		Transform center = pnode.transform.FindChild("Center");
		mc.target = center;
		CFunc.eGameMode = EUtil.GameMode.Run;
		// 300 frames (5 s) to settle from the constructor's pose.
		Engine.Run(300);
		Near(Settled(center, mc.RunPos, mc.RunTargetOffSet), world.transform.position);
		Vector3 look = center.position + mc.RunTargetOffSet - world.transform.position;
		// The camera must also face the focal point, to a dot of 0.9999.
		Assert.True(Vector3.Dot(world.transform.rotation * Vector3.forward, look.normalized) > 0.9999f);

		pnode.transform.position += new Vector3(0, 0, 5);
		// After a 5-unit move the camera must be at the new settled point within one frame.
		Engine.Run(1);
		Near(Settled(center, mc.RunPos, mc.RunTargetOffSet), world.transform.position);
		// paused, it holds
		CFunc.isPause = true;
		Vector3 held = world.transform.position;
		pnode.transform.position += new Vector3(0, 0, 5);
		// 30 paused frames leave the camera exactly where it was.
		Engine.Run(30);
		Assert.Equal(held, world.transform.position);
	}

	[Fact]
	public void BattlePresetOfTheMapTheDailyDungeonOrTheDefault()
	{
		BattleMap(P.Water);
		Transform center = pnode.transform.FindChild("Center");
		mc.target = center;
		CFunc.eGameMode = EUtil.GameMode.Battle;
		mc.g03BattlePos = new Vector3(30, 20, 15);
		mc.g03BattleTargetOffSet = new Vector3(0, 2, 1);
		mc.DailyBattlePos = new Vector3(-40, 35, 12);
		mc.DailyBattleTargetOffSet = new Vector3(1, 1, 0);
		mc.DefaultBattlePos = new Vector3(10, 15, 18);
		mc.DefaultBattleTargetOffSet = new Vector3(0, 1, 2);
		// ground_03 has its own preset unless the dungeon is Daily; any other map falls back to
		// the default.
		var cases = new[]
		{
			("ground_03", EUtil.DungeonType.Common, mc.g03BattlePos, mc.g03BattleTargetOffSet),
			("ground_03", EUtil.DungeonType.Daily, mc.DailyBattlePos, mc.DailyBattleTargetOffSet),
			("ground_42", EUtil.DungeonType.Common, mc.DefaultBattlePos, mc.DefaultBattleTargetOffSet),
		};
		foreach ((string map, EUtil.DungeonType type, Vector3 pos, Vector3 offset) in cases)
		{
			m.Map.CurrentMapName = map;
			m.Battle.DungeonType = type;
			// Each case sets map and dungeon type, then calls SettingCamera and gives the camera
			// 400 frames to settle.
			mc.SettingCamera();
			Engine.Run(400);
			Near(Settled(center, pos, offset), world.transform.position);
		}
	}

	[Fact]
	public void CameraShakesAndSwitchesBlurAndGrayScale()
	{
		BattleMap(P.Water);
		Transform center = pnode.transform.FindChild("Center");
		mc.target = center;
		CFunc.eGameMode = EUtil.GameMode.Battle;
		Engine.Run(300);
		Assert.False(blur.enabled);
		mc.SetCameraMotionBlur(true, 0.6f);
		Assert.True(blur.enabled);
		Assert.Equal(0.6f, blur.blurAmount);
		// Switching blur off keeps the last amount set, 0.6, and ignores 0.9.
		mc.SetCameraMotionBlur(false, 0.9f);
		Assert.False(blur.enabled);
		Assert.Equal(0.6f, blur.blurAmount);
		mc.SetGrayScaleEffect(true);
		Assert.True(gray.enabled);
		mc.SetGrayScaleEffect(false);
		Assert.False(gray.enabled);

		// a tenth of a second of shaking about where it stood; a second shake meanwhile does not lengthen it
		Vector3 rest = world.transform.position;
		// A shake lasts 6 frames. The second call on the fifth frame does not extend it, so 3
		// frames after the loop the camera is back.
		mc.CameraShake();
		List<Vector3> shaken = new List<Vector3>();
		for (int i = 0; i < 6; i++)
		{
			Engine.Run(1);
			shaken.Add(world.transform.position);
			if (i == 4)
				mc.CameraShake();
		}
		// Offsets stay within 0.7 units.
		Assert.All(shaken, p => Assert.True((p - rest).magnitude <= 0.7001f));
		Assert.Contains(shaken, p => (p - rest).magnitude > 1e-4f);
		Engine.Run(3);
		Near(rest, world.transform.position, 1e-4f);

		// on a boss map the camera stays put and only shakes
		m.Map.IsBossMap = true;
		// The party moves 4 units, but on a boss map the camera does not follow.
		pnode.transform.position += new Vector3(0, 0, 4);
		Engine.Run(10);
		Near(rest, world.transform.position, 1e-4f);
		mc.CameraShake();
		Engine.Run(1);
		Assert.True((world.transform.position - rest).magnitude is > 1e-4f and <= 0.7001f);
		Engine.Run(10);
		Near(rest, world.transform.position, 1e-4f);
	}

	[Fact]
	public void CameraEffectTakesTheCameraToItsTargetAndBack()
	{
		BattleMap(P.Water);
		Body boss = Zone(true, 10001)[0];
		Transform center = pnode.transform.FindChild("Center");
		mc.target = center;
		CFunc.eGameMode = EUtil.GameMode.Battle;
		mc.SettingCamera();
		Engine.Run(300);
		// Map ground_01 selects the g01 battle preset.
		Vector3 battle = Settled(center, mc.g01BattlePos, mc.g01BattleTargetOffSet);
		Near(battle, world.transform.position);

		// Effect 1 settles on the boss with its own preset and offset; ending it returns the
		// camera to the battle pose.
		mc.StartCameraEffect1(boss.transform, 2f, true);
		Engine.Run(300);
		Near(Settled(boss.transform, mc.CameraEffect1, mc.CameraEffectOffSet1), world.transform.position);
		mc.EndCameraEffect1(true);
		Engine.Run(300);
		Near(battle, world.transform.position);

		// the orbit effect turns about its target at 5 * speed degrees a second
		mc.StartCameraEffect0(boss.transform, 2f, true);
		// Speed 2 gives 10 degrees per second, so 60 frames turn the camera 10 degrees about up at
		// an unchanged distance.
		Vector3 from = world.transform.position - boss.transform.position;
		Engine.Run(60);
		Vector3 to = world.transform.position - boss.transform.position;
		Assert.Equal(from.magnitude, to.magnitude, 3);
		Near(Quaternion.AngleAxis(10, Vector3.up) * from, to, 0.02f);
		mc.EndCameraEffect0(true);
		Engine.Run(300);
		Near(battle, world.transform.position);

		// an effect that does not follow leaves the camera where it is
		mc.StartCameraEffect2(2f, false);
		// With follow false, 60 frames leave the camera within 1e-4 of the battle pose.
		Engine.Run(60);
		Near(battle, world.transform.position, 1e-4f);
	}
}
