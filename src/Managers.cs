/*
 * Managers is a singleton MonoBehaviour that gathers the game's manager components, which all sit
 * on its own GameObject, and runs their lifecycle together. Awake first checks the stored app
 * version, then sets the frame-rate and collision settings. It then caches each component with
 * GetComponent and calls Initialize, which initializes every manager in a fixed order and polls
 * every half second until the first batch of text data is loaded. Update drives the per-frame
 * ticks of four managers, and the pause handler freezes and restores Time.timeScale. On quit, Exit
 * clears the static data tables, then calls Delete on each manager and sets its reference to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

using SpriteID = EUtil.SpriteID;

/// <summary>
/// Unity adds these components when Managers is added in the editor, so each GetComponent call in
/// Awake finds one.
/// </summary>
[RequireComponent(typeof(TutorialManager))]
[RequireComponent(typeof(TimeEventManager))]
[RequireComponent(typeof(ShopManager))]
[RequireComponent(typeof(BattleManager))]	//전투 매니저
[RequireComponent(typeof(ResLoadManager))]
[RequireComponent(typeof(MailManager))]
[RequireComponent(typeof(SoundManager))]
[RequireComponent(typeof(UserManager))]
[RequireComponent(typeof(BossRaidManager))]
[RequireComponent(typeof(EffectManager))]
[RequireComponent(typeof(MobManager))]
[RequireComponent(typeof(GuildManager))]
[RequireComponent(typeof(SocketIO.SocketIOComponent))]
[RequireComponent(typeof(StageManager))]
[RequireComponent(typeof(FBManager))]
[RequireComponent(typeof(ReadDataManager))]
[RequireComponent(typeof(GoogleAnalyticsV4))]
[RequireComponent(typeof(WebManager))]
[RequireComponent(typeof(OrderManager))]
[RequireComponent(typeof(MsgTextManager))]
[RequireComponent(typeof(DataTableLoader))]	//데이터테이블 로드 매니저
[RequireComponent(typeof(MapManager))]
[RequireComponent(typeof(QuestManager))]
public class Managers : SingletonMono<Managers>
{
    /// <summary>
    /// Awake fills each reference below from a component on this GameObject, and Exit sets it back
    /// to null, so the accessors return null after Exit.
    /// </summary>
    private WebManager _web = null;

    private StageManager _stageManager;
	private MapManager _mapManager;
	private MobManager _mobManager;

	private ReadDataManager _readdataManager;

	private OrderManager _OrderManager;
	private MsgTextManager _MsgTextManager;

	private DataTableLoader _dataTableLoader;
	private BattleManager _BattleManager;
	private SoundManager _soundManager;
	private QuestManager _questManager;

    private ResLoadManager _resLoadManager;
	private UserManager _UserInfo;
	private GuildManager _GuildManager;
	private TimeEventManager _TimeEventManager;
	private BossRaidManager _BossRaidManager;
	private TutorialManager _TutorialManager;
	private FBManager _FaceBookBManager = null;
    private MailManager _MailMgr;
    private ShopManager _ShopMgr;
    private EffectManager _EffectMgr;
	SocketIO.SocketIOComponent _socket;
	private GoogleAnalyticsV4 googleAnalytics;
	
	/// <summary>
	/// MonoBehaviours come from AddComponent or the scene, so the protected constructor keeps
	/// outside code from calling new.
	/// </summary>
	protected Managers() {}
    ///////////////////////////////////////////////////////////
    ///             본 코드부분
    ///////////////////////////////////////////////////////////
    public WebManager Web 
	{
		get { return _web; }
	}
	
	public StageManager Stage
	{
		get { return _stageManager; }
	}
	
	public MapManager Map
	{
		get { return _mapManager; }
	}

	public MobManager Mob
	{
		get { return _mobManager; }
	}
	
	public ReadDataManager ReadData
	{
		get { return _readdataManager; }
	}

	public OrderManager Order { 
		get{ return _OrderManager; }
	}

	public MsgTextManager Msg {
		get { return _MsgTextManager; }
	}

	public DataTableLoader Loader
	{
		get { return _dataTableLoader; }
	}

	public BattleManager Battle
	{
		get { return _BattleManager; }
	}

	public SoundManager Sound
	{
		get { return _soundManager; }
	}

	public QuestManager QuestMgr
	{
		get { return _questManager; }
	}

	public ResLoadManager ResLoad
	{
		get { return _resLoadManager; } 
	}

	/// <summary>
	/// Unlike most accessors this one has a setter, and the instance assigned here is the one that
	/// Exit later deletes.
	/// </summary>
	public UserManager UserInfo
	{
		get { return _UserInfo; }
		set { _UserInfo = value ; }
	}

	public GuildManager  Guild
	{
		get { return _GuildManager; }
		set { _GuildManager = value ; }
	}

	public TimeEventManager TimeEvent
	{
		get { return _TimeEventManager; }
	}

	public BossRaidManager BossRaid
	{
		get { return _BossRaidManager; }
	}

	public TutorialManager Tutorial
	{
		get { return _TutorialManager; }
	}

	public FBManager FaceBookMgr
	{
		get { return _FaceBookBManager; }
	}

    public MailManager MailMgr
    {
        get { return _MailMgr; }
    }

    public ShopManager ShopMgr
    {
        get { return _ShopMgr; }
    }

    public EffectManager EffectMgr
    {
        get { return _EffectMgr; }
    }

    public SocketIO.SocketIOComponent Socket {
		get{
			return _socket;
		}
		set { _socket = value; }
	}

	public GoogleAnalyticsV4 Analytics {
		get { return googleAnalytics; }
		set { googleAnalytics = value ; }
	}

	/// <summary>
	/// Compares the version stored in PlayerPrefs with the bundle version and clears application
	/// data when the app is newer. For example, stored 0 (the default on first run) and bundle "12"
	/// gives 0 &lt; 12, so data is cleared and 12 is stored; on the next launch 12 &lt; 12 is
	/// false, so nothing is cleared. int.Parse throws FormatException if the bundle version is not
	/// an integer string.
	/// </summary>
	void UpdateCheck()
	{
		int preVersion = PlayerPrefs.GetInt("version", 0);
		int bundleVersion = int.Parse(NetUtil.szBundleVersion);

		if( preVersion < bundleVersion ) 
		{
			PlatformUtil.ClearApplicationData();
		}

		// The write happens after the clear, so the new version is still stored for the next
		// launch.
		PlayerPrefs.SetInt("version", bundleVersion);
	}

	/// <summary>
	/// UpdateCheck runs first so that old data is cleared before any manager loads it. All
	/// GetComponent calls must finish before Initialize, because Initialize dereferences every
	/// field.
	/// </summary>
	void Awake() {

        UpdateCheck();

        Time.timeScale = 1f;
        Application.RegisterLogCallback(CFunc.HandleException);

		AdjustRenderSettting();

		_socket = GetComponent<SocketIO.SocketIOComponent>();

		_UserInfo = GetComponent<UserManager>();
		_web = GetComponent<WebManager>();
		
		_stageManager = GetComponent<StageManager>();
		_mapManager = GetComponent<MapManager>();
		_mobManager = GetComponent<MobManager>();
		_soundManager = GetComponent<SoundManager>();
		_readdataManager = GetComponent<ReadDataManager>();
		_dataTableLoader = GetComponent<DataTableLoader>();
		_OrderManager = GetComponent<OrderManager>();
		_BattleManager = GetComponent<BattleManager>();
		_MsgTextManager = GetComponent<MsgTextManager>();
		_questManager = GetComponent<QuestManager>();
		_resLoadManager = GetComponent<ResLoadManager>();
		_GuildManager = GetComponent<GuildManager>();
		_TimeEventManager = GetComponent<TimeEventManager>();
		_BossRaidManager = GetComponent<BossRaidManager>();
		_TutorialManager = GetComponent<TutorialManager>();
        _FaceBookBManager = GetComponent<FBManager>();
        _MailMgr = GetComponent<MailManager>();
        _ShopMgr = GetComponent<ShopManager>();
        _EffectMgr = GetComponent<EffectManager>();

        googleAnalytics = GetComponent<GoogleAnalyticsV4>();
        googleAnalytics.bundleVersion = NetUtil.szBundleVersion;

		Initialize();
    }

	/// <summary>
	/// Initializes UserInfo and Web first, then the rest in the order listed, and ends by starting
	/// the step-1 data polling coroutine.
	/// </summary>
	public void Initialize()
	{
		Debug.Log(Application.systemLanguage);	
		
    	_UserInfo.Initialize();
		_web.Initialize();	        
		_stageManager.Initialize();
		_mapManager.Initialize();
		_mobManager.Initialize();
		_readdataManager.Initialize();
		_dataTableLoader.Initialize();
		_OrderManager.Initialize();
		_BattleManager.Initialize();
		_soundManager.Initialize();
		_MsgTextManager.Initialize();
		_questManager.Initialize();
		_resLoadManager.Initialize();
		_GuildManager.Initialize();
		_TimeEventManager.Initialize();
		_BossRaidManager.Initialize();
		_TutorialManager.Initialize();
        _FaceBookBManager.Initialize();
        _MailMgr.Initialize();
        _ShopMgr.Initialize();
        _EffectMgr.Initialize();

		DataLoadedStep1();
	}

	void Start() {
		// Repeats the three mob-layer pairs set by MobCollisionCheck(true) in Awake and also makes
		// EnemyMob ignore the Effect layer, which is set only here. The status request that
		// follows goes out through the loader.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("MyMob"), LayerMask.NameToLayer("MyMob"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("EnemyMob"), LayerMask.NameToLayer("EnemyMob"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("MyMob"), LayerMask.NameToLayer("EnemyMob"));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("EnemyMob"), LayerMask.NameToLayer("Effect"));

		// 게임서버 상태확인
		SingletonMono<Managers>.I.Loader.WebLoad (EUtil.DataType.ServerStatus, "ManagementServerStatus", EUtil.FileData.force, 0);
	}

    void OnApplicationFocus( bool isFocus )
    {
		// Publishes the focus state in CFunc.isfocus for other code to read.
		CFunc.isfocus = isFocus;
    }
    
    void OnApplicationPause(bool isPause)
    {
		// In the loading, login and nickname scenes both the pause logic and the resume logic are
		// skipped.
		if (Application.loadedLevelName.Equals("LobbyLoading")
			|| Application.loadedLevelName.Equals("LobbyLogin")
			|| Application.loadedLevelName.Equals("LobbyNickName")
			)	return;
        
        Debug.Log("OnApplicationPause => " + isPause);
        // Freezing is skipped in Village. Elsewhere the current scale is saved only when it is
        // above 0, so a repeated pause cannot overwrite it with 0. For example, a scale of 2 is
        // saved and set to 0, and a second pause keeps the saved 2.
        if (isPause)
        {
            if (Application.loadedLevelName.Equals("Village") == false)
            {
                CFunc.isPause = isPause;

                if (Time.timeScale > 0)
                {
                    CFunc.BeforeTimeScale = Time.timeScale;
                }

                Time.timeScale = 0;
            }
        }
        else if (!isPause)
        {
            // A resume in Village only sends the town state, since time was never frozen there.
            SingletonMono<Managers>.I.Web.SendActiontimeUpdate(1);
            if (Application.loadedLevelName.Equals("Village"))
            {
                SingletonMono<Managers>.I.Web.SendTownstate();
            }
            else if (CFunc.GetHUDC().IsCanBattleFocusAtive())
            {
                // If the HUD allows the battle focus popup, the fade is disabled and the popup is
                // shown, while isPause and a scale of 0 are left in place. The game stays frozen
                // until other code restores it.
                if (Camera.main && Camera.main.GetComponent<SceneFade>())
                {
                    Camera.main.GetComponent<SceneFade>().enabled = false;
                }
                if (!UIFocusPopup.GetActive())
                {
                    UIFocusPopup.SetActive(true);
                }
            }
            else
            {
                // Otherwise the fade is re-enabled, the pause flag is cleared and the saved time
                // scale is restored.
                if (Camera.main && Camera.main.GetComponent<SceneFade>())
                {
                    Camera.main.GetComponent<SceneFade>().enabled = true;
                }

                CFunc.isPause = false;
                Time.timeScale = CFunc.BeforeTimeScale;
            }
        }
    }

	void OnApplicationQuit()
	{
		Exit();

		// After teardown, each ProcessThread handle of the current process is disposed and the
		// process is killed, so it ends at once after Exit.
		ProcessThreadCollection pColl = Process.GetCurrentProcess().Threads;

		foreach(ProcessThread pThd in pColl)
		{
			pThd.Dispose();
		}
		Process.GetCurrentProcess().Kill();
	}

	/// <summary>
	/// Exit expects every field to be set, as after Awake. It clears static data first, then calls
	/// Delete on each manager and sets its field to null, which also stops the Update ticks guarded
	/// by those fields.
	/// </summary>
	public void Exit()
	{
		
		DeleteData();

		_web.Delete();
		_web = null;

		_UserInfo.Delete();
		_UserInfo = null;

		_readdataManager.Delete();
		_readdataManager = null;

		_stageManager.Delete();
		_stageManager = null;

		_mapManager.Delete();
		_mapManager = null;

		_mobManager.Delete();
		_mobManager = null;

		_OrderManager.Delete();
		_OrderManager = null;

		_BattleManager.Delete();
		_BattleManager = null;

		_soundManager.Delete();
		_soundManager = null;

		_MsgTextManager.Delete();
		_MsgTextManager = null;

		_questManager.Delete();
		_questManager = null;

		_dataTableLoader.Delete();
		_dataTableLoader = null;

		_resLoadManager.Delete();
		_resLoadManager = null;

		_GuildManager.Delete();
		_GuildManager = null;

		_TimeEventManager.Delete();
		_TimeEventManager = null;

		_BossRaidManager.Delete();
		_BossRaidManager = null;

		_TutorialManager.Delete();
		_TutorialManager = null;

		_FaceBookBManager.Delete();
		_FaceBookBManager = null;

        _MailMgr.Delete();
        _MailMgr = null;

        _ShopMgr.Delete();
        _ShopMgr = null;

        _EffectMgr.Delete();
        _EffectMgr = null;
	}
    
    /// <summary>
    /// Calls each static data type's Delete to release the loaded tables, with DData last.
    /// </summary>
    void DeleteData()
    {
		AchievementData.Delete ();
		LangData.Delete ();
		MapData.Delete ();
		PatchData.Delete ();
		SkillData.Delete ();
		MobData.Delete ();
		EtcData.Delete ();
		
		EffectData.Delete ();
		QuestData.Delete();
		CaptureData.Delete();
		EtcData.Delete();
		
		TrainingEvolutionData.Delete();
		TrainingLevelupData.Delete();
		TrainingProductionData.Delete();
		TrainingComposeConfigData.Delete();
		TrainingTranscendenceData.Delete();
		
		UserLevelupData.Delete();
		MasterData.Delete();
		TutorialData.Delete();
        BuffData.Delete();
        ProductData.Delete();
        DailyDungeonData.Delete();
        PieceDungeonData.Delete();

        EventNoticeData.Delete();

        BattlePosAdvantageData.Delete();

		DData.Delete ();
    }

	/// <summary>
	/// Each tick is guarded by Unity's null check, so nothing runs for a field that Exit has nulled
	/// or a destroyed component. Only OrderUpdate receives the frame delta.
	/// </summary>
	protected void Update()
	{
		if(_OrderManager)
		{
			_OrderManager.OrderUpdate(Time.deltaTime);
		}

		if(_mobManager)
		{
			_mobManager.cUpdate();
		}

		if(_BattleManager)
		{
			_BattleManager.cUpdate();
		}

		if(_BossRaidManager)
		{
			_BossRaidManager.cUpdate();
		}
        
        // Escape is also the key Unity reports for the Android back button, and it asks the HUD to
        // show the quit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CFunc.GetHUDC().SetQuit(true);
        }
    }

	protected virtual void LateUpdate()
	{
	}

	/// <summary>
	/// Turning off vSync is needed for the target of 60 fps to take effect, because Unity ignores
	/// targetFrameRate while vSyncCount is non-zero.
	/// </summary>
	void AdjustRenderSettting() {
		MobCollisionCheck (true);
		Application.runInBackground = false;
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}

	void AdjustPhysicsSettings() {
		// 0.02 seconds per step gives 50 physics steps per second.
		Time.fixedDeltaTime = 0.02f;
	}

	void DataLoadedStep1()
    {
		StartCoroutine(DataLoadedStep1Detail());
    }

	/// <summary>
	/// Waits half a second and then checks the step-1 flags. If they are not all set, it starts a
	/// fresh coroutine and this one ends, so polling repeats every 0.5 s with no timeout until the
	/// data loads or the object stops its coroutines.
	/// </summary>
	IEnumerator DataLoadedStep1Detail()
	{
		yield return new WaitForSeconds(0.5f);
		if(Step1Loaded())
		{
			yield break;
		}
		StartCoroutine(DataLoadedStep1Detail());
	}

	/// <summary>
	/// Returns true only when LoadedStep1 and all four text flags on ReadData are true.
	/// </summary>
	bool Step1Loaded()
	{
		if ( ReadData.LoadedStep1 && ReadData.Text_0 && ReadData.Text_1 && ReadData.Text_Error && ReadData.Text_UI )
		{
			Debug.Log("Step1Loaded!!!!!");
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Passing true makes the three mob layer pairs ignore each other, and false turns those
	/// collisions back on.
	/// </summary>
	public void MobCollisionCheck(bool b) {
		Physics.IgnoreLayerCollision (LayerMask.NameToLayer ("EnemyMob"), LayerMask.NameToLayer ("EnemyMob"), b);
		Physics.IgnoreLayerCollision (LayerMask.NameToLayer ("MyMob"), LayerMask.NameToLayer ("MyMob"), b);
		Physics.IgnoreLayerCollision (LayerMask.NameToLayer ("MyMob"), LayerMask.NameToLayer ("EnemyMob"), b);
	}
}
