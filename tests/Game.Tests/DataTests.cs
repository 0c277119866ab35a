using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// The game-data tables, achievement progress, the word filter, the singletons, UIViewport and
// SpinMouse.
public class DataTests
{
	/// <summary>
	/// xUnit runs this constructor before each test. Every static left over from an earlier test is
	/// cleared here.
	/// </summary>
	public DataTests()
	{
		TestSceneSingleton.ReleaseInstance();
		TestLoadedSingleton.ReleaseInstance();
		TestCodeSingleton.ReleaseInstance();
		Engine.Reset();
		AchievementData.Delete();
		BuffData.Delete();
		CaptureData.Delete();
		DailyDungeonData.Delete();
		BattlePosAdvantageData.Delete();
		DailyEventRewardData.I.Delete();
		// The word list must start empty because the first Set for a key wins. A word left from
		// another test would block a new Set.
		DData.Words = new Hashtable();
		TestCodeSingleton.Installs = TestCodeSingleton.Releases = TestSceneSingleton.Installs = TestSceneSingleton.Releases = TestLoadedSingleton.Installs = TestLoadedSingleton.Releases = 0;
	}

	// Rows as given: each "Col=value,Col=value" (columns left out hold "0").
	static string Xml(string cols, params string[] rows)
	{
		// Example: Xml("Index,Max", "Index=1") gives
		// <Table><Row><Index>1</Index><Max>0</Max></Row></Table>.
		StringBuilder sb = new StringBuilder("<Table>");
		foreach (string row in rows)
		{
			// Values are split on ',' and '=', so a value cannot contain either character. A
			// column named twice in one row makes ToDictionary throw. Names not listed in cols are
			// dropped.
			Dictionary<string, string> v = row.Split(',').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
			sb.Append("<Row>");
			foreach (string c in cols.Split(','))
				sb.Append('<').Append(c).Append('>').Append(v.TryGetValue(c, out string s) ? s : "0").Append("</").Append(c).Append('>');
			sb.Append("</Row>");
		}
		return sb.Append("</Table>").ToString();
	}

	// A table as the data files hold it: row 0 describes the columns (their names as text).
	static string Table(string cols, params string[] rows)
	{
		// The header row holds each column's own name, for example "Index=Index,Max=Max". Loaders
		// skip it as row 0.
		return Xml(cols, new[] { string.Join(",", cols.Split(',').Select(c => c + "=" + c)) }.Concat(rows).ToArray());
	}

	const string AchCols = "Index,Category,Type,MaxCount,RewardIndex,AchievementTitle,AchievementDesc";
	const string BuffCols = "Index,Name,BuffType,EffectKind,EffectType,Condition1_Property,Condition1_MainType,Condition1_SubType,Condition1_Count,"
		+ "Condition2_Property,Condition2_MainType,Condition2_SubType,Condition2_Count,Target1_Property,Target1_MainType,Target1_SubType,"
		+ "Target2_Property,Target2_MainType,Targe2t_SubType,AddType1,AttributeType1,AddValue1,AddType2,AttributeType2,AddValue2,"
		+ "TurnCheckType,TurnCnt,ImageIndex,Desc,Icon";
	const string CapCols = "Index,Base,Coefficient,Max";

	/// <summary>
	/// Category 0 rows (1 and 2) come out as Day and the Category 1 row (5) as Week. Index 1 has
	/// MaxCount 3, index 2 has 2 and index 5 has 10.
	/// </summary>
	static void LoadAchievements()
	{
		AchievementData.szData = Table(AchCols,
			"Index=1,Category=0,Type=1,MaxCount=3,RewardIndex=70,AchievementTitle=Win,AchievementDesc=Win 3",
			"Index=2,Category=0,Type=6,MaxCount=2,RewardIndex=71,AchievementTitle=Train,AchievementDesc=Level 2",
			"Index=5,Category=1,Type=3,MaxCount=10,RewardIndex=72,AchievementTitle=Duel,AchievementDesc=Duel 10");
	}

	[Fact]
	public void AchievementData_KeysByIndexColumn()
	{
		LoadAchievements();
		AchievementData t = AchievementData.I;
		// Achievements are keyed by the Index column. BuffData and CaptureData are keyed by row
		// position instead.
		Assert.Equal(new[] { 1, 2, 5 }, t.AchievementInfos.Keys);
		AchievementData.AchievementInfo a = t.GetAchievementInfo(5).Value;
		// A new entry starts with Count 0 and IsReward false.
		Assert.Equal((EUtil.AssignCategory.Week, EUtil.AchieveType.DualPvpEnd, 10, 72, "Duel", "Duel 10", 0, false),
			(a.Category, a.Type, a.MaxCount, a.RewardIndex, a.Name, a.Desc, a.Count, a.IsReward));
		Assert.Null(t.GetAchievementInfo(3));
	}

	[Fact]
	public void BuffData_GetBuffInfo_KeysByRowPosition()
	{
		BuffData.szData = Table(BuffCols,
			"Index=11,Name=Rage,BuffType=1,Condition1_Count=-1,Target2_MainType=2,Targe2t_SubType=3,AddType1=1,AttributeType1=2,AddValue1=1.5,TurnCnt=3,Desc=Angry,Icon=4",
			"Index=12,Name=Guard,Condition2_Count=2,AddValue2=0.25,ImageIndex=9");
		// Position 1 is the first data row, whose Index is 11.
		BuffData.BuffInfo rage = BuffData.I.GetBuffInfo(1).Value;
		Assert.Equal((11, "Rage", EUtil.BuffType.ActiveBuff, 3, "Angry", 4), (rage.Index, rage.Name, rage.BuffType, rage.TurnCnt, rage.Desc, rage.IconIndex));
		// Condition1_Count -1 makes the first condition IsFindEceptionMe. The second condition's
		// count, left at "0", makes it IsDontFind.
		Assert.True(rage.BuffConditionInfo[0].IsFindEceptionMe());
		Assert.True(rage.BuffConditionInfo[1].IsDontFind());
		Assert.Equal(((EUtil.MobMainType)2, (EUtil.MobSubType)3), (rage.BuffTargetInfo[1].MainType, rage.BuffTargetInfo[1].SubType));
		Assert.Equal(((EUtil.BuffAddType)1, (EUtil.AttributeType)2, 1.5f), (rage.BuffAttType[0].AddType, rage.BuffAttType[0].AttrType, rage.BuffAttType[0].AddValue));
		BuffData.BuffInfo guard = BuffData.I.GetBuffInfo(2).Value;
		Assert.Equal((12, 2, 0.25f, 9), (guard.Index, guard.BuffConditionInfo[1].Count, guard.BuffAttType[1].AddValue, guard.ImageIndex));
		// 11 is an Index value, not a row position, so no buff is found.
		Assert.Null(BuffData.I.GetBuffInfo(11));
	}

	[Fact]
	public void CaptureData_KeysByRowPosition()
	{
		CaptureData.szData = Table(CapCols, "Index=40,Base=0.5,Coefficient=1.25,Max=3", "Index=41,Base=2,Coefficient=0,Max=8");
		IDictionary<int, CaptureData.CaptureInfo> rows = CaptureData.I.CaptureInfos;
		// Keys are 1 and 2 from row position, not 40 and 41 from the Index column.
		Assert.Equal(new[] { 1, 2 }, rows.Keys);
		Assert.Equal((40, 0.5f, 1.25f, 3), (rows[1].Index, rows[1].Base, rows[1].Coefficient, rows[1].Max));
		Assert.Equal((41, 8), (rows[2].Index, rows[2].Max));
	}

	[Fact]
	public void DailyDungeonData_GetDungeon()
	{
		DailyDungeonData.szData = Table("Index,Symbol,DungeonName,DungeonDesc,Easy_Mapimage,Easy_MapIndex,Easy_ClearGold,Easy_RewardIndex,"
			+ "Normal_Mapimage,Normal_MapIndex,Normal_ClearGold,Normal_RewardIndex,Hard_Mapimage,Hard_MapIndex,Hard_ClearGold,Hard_RewardIndex,MasterSkillPoint",
			"Index=3,Symbol=Mon,DungeonName=Fire Cave,Easy_Mapimage=e3,Easy_MapIndex=301,Easy_ClearGold=100,Hard_Mapimage=h3,Hard_RewardIndex=33,MasterSkillPoint=2",
			"Index=4,Symbol=Tue,DungeonName=Ice Cave,Normal_Mapimage=n4,Normal_MapIndex=402,Normal_ClearGold=250,Normal_RewardIndex=44");
		DailyDungeonData.DungeonInfo fire = DailyDungeonData.I.GetDungeon(3).Value;
		Assert.Equal(("Mon", "Fire Cave", "e3", 301, 100, "h3", 33, 2),
			(fire.Symbol, fire.DungeonName, fire.Easy_Mapimage, fire.Easy_MapIndex, fire.Easy_ClearGold, fire.Hard_Mapimage, fire.Hard_RewardIndex, fire.MasterSkillPoint));
		DailyDungeonData.DungeonInfo ice = DailyDungeonData.I.GetDungeon(4).Value;
		Assert.Equal(("n4", 402, 250, 44), (ice.Normal_Mapimage, ice.Normal_MapIndex, ice.Normal_ClearGold, ice.Normal_RewardIndex));
		// The dungeon table is keyed by Index, and 1 is not among 3 and 4.
		Assert.Null(DailyDungeonData.I.GetDungeon(1));
	}

	[Fact]
	public void DailyEventRewardData_GetRewardItem()
	{
		DailyEventRewardData.szData = Table("Index,Prize_Type,Prize_SubIndex,Prize_Values,Prize_ReceiveType",
			"Index=1,Prize_Type=0,Prize_Values=500", "Index=2,Prize_Type=1,Prize_SubIndex=6,Prize_Values=30,Prize_ReceiveType=1");
		UserManager.RewardItem ohoo = DailyEventRewardData.I.GetRewardItem(2);
		// Prize_Type 1 maps to Ohoo and Prize_ReceiveType 1 to Mail. Prize_Type 0 gives Gold.
		Assert.Equal((EUtil.RewardType.Ohoo, 6, 30, EUtil.RewardReceiveType.Mail), (ohoo.rType, ohoo.SubIndex, ohoo.Value, ohoo.ReceiveType));
		Assert.Equal((EUtil.RewardType.Gold, 500), (DailyEventRewardData.I.GetRewardItem(1).rType, DailyEventRewardData.I.GetRewardItem(1).Value));
		Assert.Null(DailyEventRewardData.I.GetRewardItem(3));
		// After Delete the table is built anew from the text given next.
		DailyEventRewardData.I.Delete();
		DailyEventRewardData.szData = Table("Index,Prize_Type,Prize_SubIndex,Prize_Values,Prize_ReceiveType", "Index=3,Prize_Values=70");
		// Index 3 now resolves, which shows the rows from before Delete are gone and the new text
		// was read.
		Assert.Equal(70, DailyEventRewardData.I.GetRewardItem(3).Value);
	}

	[Fact]
	public void BattlePosAdvantageData_UnknownPositionGivesNullAndZero()
	{
		// Rows are keyed by PositionIndex.
		BattlePosAdvantageData.szData = Table("PositionIndex,ProbabilityBeAttacted,DamageBonus,DefenceBonus,StaminaBonus",
			"PositionIndex=0,ProbabilityBeAttacted=40,DamageBonus=1.2,DefenceBonus=0.9,StaminaBonus=1",
			"PositionIndex=1,ProbabilityBeAttacted=25,DamageBonus=1,DefenceBonus=1.1,StaminaBonus=0.5");
		BattlePosAdvantageData t = BattlePosAdvantageData.I;
		Assert.Equal((40, 25), (t.GetPosAdvantageBeAttacted(0), t.GetPosAdvantageBeAttacted(1)));
		BattlePosAdvantageData.AdvantageInfo back = t.GetPosAdvantageInfosInfo(1).Value;
		Assert.Equal((1f, 1.1f, 0.5f), (back.DamageBonus, back.DefenceBonus, back.StaminaBonus));
		Assert.Null(t.GetPosAdvantageInfosInfo(2));
		// An unknown position yields 0 rather than failing.
		Assert.Equal(0, t.GetPosAdvantageBeAttacted(2));
	}

	[Fact]
	public void Tables_SkipRow0EvenWhenItParses_AndReadOnlyOnceUntilDelete()
	{
		// Xml is used without a header, so row 0 is a real-looking row with Index 0. It is still
		// skipped.
		CaptureData.szData = Xml(CapCols, "Index=0,Base=9,Max=9", "Index=1,Base=1,Max=5");
		Assert.Equal(new[] { 1 }, CaptureData.I.CaptureInfos.Keys);
		Assert.Equal(5, CaptureData.I.CaptureInfos[1].Max);
		// Reading the text empties szData.
		Assert.Equal(string.Empty, CaptureData.szData);

		CaptureData.szData = Table(CapCols, "Index=1,Max=6", "Index=2,Max=7");
		// The table is already built, so the new text is not read and stays in szData.
		Assert.Single(CaptureData.I.CaptureInfos);
		CaptureData.Delete();
		Assert.Equal(7, CaptureData.I.CaptureInfos[2].Max);
		CaptureData.Delete();
		Assert.Empty(CaptureData.I.CaptureInfos);
	}

	[Fact]
	public void AchievementProgress()
	{
		LoadAchievements();
		AchievementData t = AchievementData.I;
		// The three-argument form returns true only when the count reaches MaxCount and the reward
		// is unclaimed. Here 2 is below 3.
		Assert.False(t.SetAchievementInfo(1, 2, false));
		Assert.False(t.IsHaveAchievementReward());
		Assert.True(t.SetAchievementInfo(1, 3, false));
		Assert.True(t.IsHaveAchievementReward());
		// The bool overload sets IsReward alone, which clears the pending reward.
		t.SetAchievementInfo(1, true);
		Assert.False(t.IsHaveAchievementReward());
		Assert.Equal((3, true, "Win"), (t.GetAchievementInfo(1).Value.Count, t.GetAchievementInfo(1).Value.IsReward, t.GetAchievementInfo(1).Value.Name));

		// The int overload sets the count alone. 10 equals index 5's MaxCount, so a reward is
		// pending again.
		t.SetAchievementInfo(5, 10);
		Assert.True(t.IsHaveAchievementReward());
		t.SetAchievementInfo(2, 1);
		Assert.Equal(new[] { 1, 2 }, t.GetAchievementList(EUtil.AssignCategory.Day).Select(a => a.Index));
		Assert.Equal(new[] { 5 }, t.GetAchievementList(EUtil.AssignCategory.Week).Select(a => a.Index));
		Assert.Empty(t.GetAchievementList(EUtil.AssignCategory.Month));

		// Init resets Count and IsReward only in the given category. Week entry 5 keeps its count
		// of 10.
		t.Init(EUtil.AssignCategory.Day);
		Assert.All(t.GetAchievementList(EUtil.AssignCategory.Day), a => Assert.Equal((0, false), (a.Count, a.IsReward)));
		Assert.Equal((10, 10), (t.GetAchievementInfo(5).Value.Count, t.GetAchievementInfo(5).Value.MaxCount));
	}

	[Fact]
	public void Achievement_RewardOnlyAtExactlyMaxCountUnclaimed()
	{
		LoadAchievements();
		AchievementData t = AchievementData.I;
		// A count of 4 is above MaxCount 3, and a reward needs the count to equal MaxCount
		// exactly.
		Assert.False(t.SetAchievementInfo(1, 4, false));
		Assert.False(t.IsHaveAchievementReward());
		// The count is at the maximum, but IsReward true means the reward is already claimed.
		Assert.False(t.SetAchievementInfo(2, 2, true));
		Assert.False(t.IsHaveAchievementReward());
		// Clearing IsReward on a full count makes the reward pending.
		t.SetAchievementInfo(2, false);
		Assert.True(t.IsHaveAchievementReward());
		// Calls with unknown index 9 change nothing and create no entry.
		Assert.False(t.SetAchievementInfo(9, 1, false));
		t.SetAchievementInfo(9, 1);
		t.SetAchievementInfo(9, true);
		Assert.Null(t.GetAchievementInfo(9));
	}

	[Fact]
	public void WordFilter()
	{
		DData.Set("1", "bad");
		DData.Set("2", "worse");
		// CheckContain finds "bad" inside "badge". CheckCompare matches whole strings only.
		Assert.Equal("bad", DData.CheckContain("a badge"));
		Assert.Null(DData.CheckCompare("a badge"));
		Assert.Equal("worse", DData.CheckCompare("worse"));
		// Each "bad" in the text becomes "**", including the one inside "badge".
		Assert.Equal("a **ge, **", DData.GetEqual("a badge, bad", "bad"));
		Assert.Null(DData.CheckContain("fine"));
		// An empty word leaves the text unchanged.
		Assert.Equal("fine", DData.GetEqual("fine", string.Empty));
	}

	[Fact]
	public void DData_FirstSetWinsAndEscapedNewlineBecomesReal()
	{
		// The C# literal holds a backslash and an n. Set turns them into a real newline.
		DData.Set("1", "line\\nbreak");
		DData.Set("1", "other");
		Assert.Equal("line\nbreak", DData.Words["1"]);
		// The second Set for key "1" was ignored, so "other" was never stored.
		Assert.Null(DData.CheckCompare("other"));
	}

	[Fact]
	public void SingletonCode_InstallOnceReleaseOnce()
	{
		// The instance is made on first access to Instance.
		TestCodeSingleton a = TestCodeSingleton.Instance;
		Assert.Same(a, TestCodeSingleton.Instance);
		// Instance is already assigned when Install runs, so Install can use it.
		Assert.Same(a, a.SeenInInstall);
		Assert.Equal(1, TestCodeSingleton.Installs);
		TestCodeSingleton.ReleaseInstance();
		// A second release with no instance does nothing.
		TestCodeSingleton.ReleaseInstance();
		Assert.Equal((1, false), (TestCodeSingleton.Releases, TestCodeSingleton.IsInstance));
		// Access after a release builds and installs a new instance.
		Assert.NotSame(a, TestCodeSingleton.Instance);
		Assert.Equal(2, TestCodeSingleton.Installs);
	}

	[Fact]
	public void SingletonMono_FoundInScene()
	{
		TestSceneSingleton placed = new GameObject("Placed").AddComponent<TestSceneSingleton>();
		// An existing component in the scene is used instead of making a new object.
		Assert.Same(placed, TestSceneSingleton.I);
		Assert.Same(placed, TestSceneSingleton.I);
		Assert.Equal(1, TestSceneSingleton.Installs);
		TestSceneSingleton.ReleaseInstance();
		// ReleaseInstance destroys the component. Unity's == reports a destroyed object as null.
		Assert.True(placed == null);
		Assert.Equal((1, false), (TestSceneSingleton.Releases, TestSceneSingleton.IsInstance));
	}

	[Fact]
	public void SingletonMono_LoadedFromMgr()
	{
		TestLoadedSingleton loaded = TestLoadedSingleton.I;
		Assert.Equal("TestLoadedSingleton", loaded.gameObject.name);
		Assert.Equal(1, TestLoadedSingleton.Installs);
		// Destroying the GameObject directly is enough to run Release and clear the instance.
		Object.DestroyImmediate(loaded.gameObject);
		Assert.Equal((1, false), (TestLoadedSingleton.Releases, TestLoadedSingleton.IsInstance));
		Assert.NotSame(loaded, TestLoadedSingleton.I);
		Assert.Equal(2, TestLoadedSingleton.Installs);
	}

	/// <summary>
	/// The MainCamera tag lets the code under test find the camera. At z -10 with the default
	/// forward along +z, objects at the origin are in view.
	/// </summary>
	static Camera MainCamera(bool orthographic)
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		return cam;
	}

	[Fact]
	public void UIViewport_FollowsCorners()
	{
		MainCamera(true);
		// The test camera keeps the default orthographic size of 5, so w is half the view's width.
		// Corners at -w/2 and +w/2 sit at viewport x 0.25 and 0.75. Heights ±2.5 of a ±5 view sit
		// at y 0.25 and 0.75.
		float w = 5f * Screen.width / Screen.height;
		Transform tl = new GameObject("TopLeft").transform, br = new GameObject("BottomRight").transform;
		tl.position = new Vector3(-w / 2f, 2.5f, 0f);
		br.position = new Vector3(w / 2f, -2.5f, 0f);
		UIViewport vp = new GameObject("Viewport").AddComponent<UIViewport>();
		vp.topLeft = tl;
		vp.bottomRight = br;
		vp.fullSize = 4f;
		// This Camera, on the viewport's own object, is the one whose rect is checked.
		Camera cam = vp.GetComponent<Camera>();

		Engine.Run();
		AssertRect(new Rect(0.25f, 0.25f, 0.5f, 0.5f), cam.rect);
		// The orthographic size is fullSize times the rect height: 4 × 0.5 = 2.
		Assert.Equal(2f, cam.orthographicSize, 4);

		// The bottom-right corner moves to the view's edge (x = w, y = -5), so the rect runs from
		// (0.25, 0) to (1, 0.75). The size becomes 4 × 0.75 = 3.
		br.position = new Vector3(w, -5f, 0f);
		Engine.Run();
		AssertRect(new Rect(0.25f, 0f, 0.75f, 0.75f), cam.rect);
		Assert.Equal(3f, cam.orthographicSize, 4);
	}

	static void AssertRect(Rect expected, Rect actual)
	{
		Assert.Equal(new[] { expected.x, expected.y, expected.width, expected.height },
			new[] { actual.x, actual.y, actual.width, actual.height }, (a, b) => Mathf.Abs(a - b) < 1e-4f);
	}

	[Fact]
	public void SpinMouse_DragTurnsAboutY()
	{
		MainCamera(false);
		GameObject box = new GameObject("Box");
		box.AddComponent<BoxCollider>();
		box.AddComponent<SpinMouse>();
		// The press is at screen centre, so a ray from the camera reaches the box at the origin.
		Engine.Mouse(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), true);
		Engine.Run();
		Engine.Axis("Mouse X", 2f);
		Engine.Run(2);
		// Two frames at Mouse X 2 turn the box by -20°, which reads as 340°.
		Assert.Equal(340f, box.transform.localRotation.eulerAngles.y, 2);
		Engine.Mouse(Vector3.zero, false);
		Engine.Run();
		// After release the angle stays at 340°, so no turning continues without the button held.
		Assert.Equal(340f, box.transform.localRotation.eulerAngles.y, 2);
	}
}

// Test-only singletons (global namespace, so Resources.Load("Mgr/TestLoadedSingleton") finds the script).
public class TestCodeSingleton : SingletonCode<TestCodeSingleton>
{
	/// <summary>
	/// These static counters are zeroed by the DataTests constructor before each test.
	/// </summary>
	public static int Installs, Releases;
	public TestCodeSingleton SeenInInstall;
	TestCodeSingleton() { }
	/// <summary>
	/// Install stores Instance so the test can check it was already assigned.
	/// </summary>
	protected override void Install() { Installs++; SeenInInstall = Instance; }
	protected override void Release() { Releases++; }
}

public class TestSceneSingleton : SingletonMono<TestSceneSingleton>
{
	public static int Installs, Releases;
	protected override void Install() { Installs++; }
	protected override void Release() { Releases++; }
}

public class TestLoadedSingleton : SingletonMono<TestLoadedSingleton>
{
	public static int Installs, Releases;
	protected override void Install() { Installs++; }
	protected override void Release() { Releases++; }
}
