/*
 * Shows a popup for a hero entry's monster: a card with its image, attribute, level and stars,
 * plus a stat comparison between the previous level and the hero's MaxLevel. Callers use the
 * static SetActive(true, ...). It creates the single instance from the UI/UIMaxLevelPopup resource
 * through Inst and stores the account id, previous level, first-20 flag and GetOhoo value, which
 * Start then reads to fill the labels. OnEnable and OnDisable keep s_inst current, so GetActive
 * and GetInst tell whether a popup is shown. The confirm button and OnEscapeKey both close the
 * popup by destroying it, and OnEscapeKey may open UIGetOhooPopup first.
 */
using UnityEngine; 

public class UIMaxLevelPopup : MonoBehaviour
{
    /// <summary>
    /// Set by OnEnable and cleared by OnDisable, so it is non-null only while a popup object is
    /// enabled.
    /// </summary>
    private static UIMaxLevelPopup s_inst = null; // 반드시 있어야 한다.
    static UIMaxLevelPopup Inst { 
        get {
            // Instantiate runs OnEnable on an active prefab before it returns, which assigns
            // s_inst; the getter returns that value rather than go.
            if (s_inst == null)
            {                 
                GameObject go = Instantiate(Resources.Load("UI/UIMaxLevelPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                go.name = "UIMaxLevelPopup";
                CFunc.UIChildAttach( go);    // UI 리스트에 추가...
                go.gameObject.transform.localPosition = new Vector3(0, 0, -10);
                go.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst; 
        } 
    }    // 필수.


    void OnEnable()
    {
        s_inst = this;
    }
    void OnDisable()
    {
        s_inst = null;
    }

    
    public GameObject confirmBtn;
    private int iMobAccountID = -1;               // 몬스터 계정 id
    int iBeforeLevel = -1;

    UserManager.HeroInfo hCurrentInfo;
    int IsFirst20LV = 0;
    int GetOhoo = 0;

    GameObject effect = null;
    void Start()
    {
        // Start runs after SetActive has returned, so iMobAccountID and the other fields set there
        // are already in place. With no matching hero or mob info, the popup stays up with the
        // prefab's default contents.
        hCurrentInfo = Managers.I.UserInfo.GetHero(iMobAccountID);

        if (hCurrentInfo == null)
        {
            return;
        }

        MobData.MobInfo?  InfoP = MobData.I.GetMobInfo(hCurrentInfo.MobIndex);

        if (InfoP.HasValue == false)
        {
            return;
        }

        // 레벨업 띵! 사운드
        Managers.I.Sound.EffectSoundPlay(CM_SOUND.SFX_MaxLevel);

        Transform cardImage = transform.FindChild("UICardItem").FindChild("main");

        Texture mobImage = Resources.Load(CFunc.SetString(new string[] { "Image/Mon/Mon" + InfoP.Value.Icon }), typeof(Texture)) as Texture;
        cardImage.FindChild("Image").GetComponent<UITexture>().mainTexture = mobImage;                  // Image
        cardImage.FindChild("Property").GetComponent<UISprite>().spriteName = CFunc.GetUIMobPropertyTexture(InfoP.Value.eProperty);

        cardImage.FindChild("Level").FindChild("Label").GetComponent<UILabel>().text = "LV." + hCurrentInfo.MobLevel.ToString();            // Level
        // A level at or above the basic monster cap is drawn in red.
        if (hCurrentInfo.MobLevel >= EtcData.MonsterBasicMAXLevel)
        {
            cardImage.FindChild("Level").FindChild("Label").GetComponent<UILabel>().color = Color.red;
        }

        Transform Star = cardImage.FindChild("Stars");

        // There are seven star slots named "0" to "6". A rating of 3 turns on 0, 1 and 2 and turns
        // off 3 through 6.
        for (int i = 0; i < 7; ++i)
        {
            if (i < InfoP.Value.Rating)
            {
                Star.FindChild(i + "").gameObject.SetActive(true);
            }
            else
            {
                Star.FindChild(i + "").gameObject.SetActive(false);
            }
        }

        transform.FindChild("ConfirmBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_48");

        transform.FindChild("Name").GetComponent<UILabel>().text = LangData.Get("Text_Level") + hCurrentInfo.MobLevel.ToString() + " " + LangData.Get(InfoP.Value.Name);



        Transform node = transform.FindChild("bg3");
        node.FindChild("abil").GetComponent<UILabel>().text = LangData.Get("Text_1030");

        Transform node1 = node.FindChild("info0");
        Transform node2 = node.FindChild("info1");

        // These five row captions pair with Label0 to Label4 in each column: HP, attack, defense,
        // critical percent and critical damage.
        node1.FindChild("0").GetComponent<UILabel>().text = LangData.Get("Text_99");
        node1.FindChild("1").GetComponent<UILabel>().text = LangData.Get("Text_100");
        node1.FindChild("2").GetComponent<UILabel>().text = LangData.Get("Text_101");
        node1.FindChild("3").GetComponent<UILabel>().text = LangData.Get("Text_102");
        node1.FindChild("4").GetComponent<UILabel>().text = LangData.Get("Text_103");


        // The left column shows stats at the level given to SetActive as iBeforeLevel.
        MobData.MobInfo bfMob = MobData.I.GetMobInfo(hCurrentInfo.MobIndex, iBeforeLevel).Value;


        node1.FindChild("Label0").GetComponent<UILabel>().text = bfMob.HP.ToString();
        node1.FindChild("Label1").GetComponent<UILabel>().text = bfMob.Attack.ToString();
        node1.FindChild("Label2").GetComponent<UILabel>().text = bfMob.Defense.ToString();
        node1.FindChild("Label3").GetComponent<UILabel>().text = bfMob.CriticalPercent.ToString() + "%";
        node1.FindChild("Label4").GetComponent<UILabel>().text = bfMob.CriticalDamage.ToString() + "%";



        // The right column uses the hero's MaxLevel, not MobLevel, so it shows the stats at max
        // level.
        MobData.MobInfo afMob = MobData.I.GetMobInfo(hCurrentInfo.MobIndex, hCurrentInfo.MaxLevel).Value;

        node2.FindChild("Label0").GetComponent<UILabel>().text = afMob.HP.ToString();
        node2.FindChild("Label1").GetComponent<UILabel>().text = afMob.Attack.ToString();
        node2.FindChild("Label2").GetComponent<UILabel>().text = afMob.Defense.ToString();
        node2.FindChild("Label3").GetComponent<UILabel>().text = afMob.CriticalPercent.ToString() + "%";
        node2.FindChild("Label4").GetComponent<UILabel>().text = afMob.CriticalDamage.ToString() + "%";

        // Cached so Update can toggle it every frame.
        effect = transform.FindChild("ui_newscap_ef").gameObject;
    }

    void Update()
    {
        if(effect != null)
        {
            // The effect is hidden whenever UIAssignmentPopup reports itself active, and shown
            // again once it is not.
            effect.SetActive(!UIAssignmentPopup.GetActive());
        }        
    }

    public void OnBtnClick()
    {
        // Only the button object named ConfirmBtn closes the popup; other buttons routed here do
        // nothing.
        if (UIButton.current.name.Equals("ConfirmBtn"))
        {
            OnEscapeKey();
        }
    }

    /// <summary>
    /// Closing also opens the reward popup when IsFirst20LV is 1 and the hero was found, passing
    /// GetOhoo; if the mob info lookup fails it returns before Destroy, leaving this popup open.
    /// </summary>
    public void OnEscapeKey()
    {
        if(IsFirst20LV == 1 && hCurrentInfo != null)
        {
            MobData.MobInfo? InfoP = MobData.I.GetMobInfo(hCurrentInfo.MobIndex);

            if (InfoP.HasValue == false)
            {
                return;
            }
            // The GetOhoo value from SetActive is handed on together with the mob's Index.
            UIGetOhooPopup.SetActive(true, LangData.Get("Text_889"), LangData.Get("Text_891"), InfoP.Value.Index, GetOhoo, LangData.Get("Text_892"), LangData.Get("Text_48"));
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Returns false when no instance exists, otherwise whether the popup object itself is active.
    /// </summary>
    public static bool GetActive()
    {
        if(s_inst == null)
        {
            return false;
        }

        return s_inst.gameObject.activeSelf;
    }

    public static UIMaxLevelPopup GetInst()
    {
        return s_inst;
    }

    public static void SetActive(bool bActive, int AccountID, int iBeforeLevel, int IsFirst20LV, int GetOhoo)
    {
        UIMaxLevelPopup inst = null;

        if (bActive)
        {
            // Reading Inst creates the popup if none exists. A second call while one is shown
            // reuses it and overwrites the fields, but Start has already run there, so the display
            // is not refreshed.
            inst = UIMaxLevelPopup.Inst;
            inst.iMobAccountID = AccountID;
            inst.iBeforeLevel = iBeforeLevel;
            inst.IsFirst20LV = IsFirst20LV;
            inst.GetOhoo = GetOhoo;
        }
        else
        {
            inst = s_inst;

            if (inst)
            {
                if (inst.gameObject.activeSelf)
                {
                    // Deactivating first triggers OnDisable, which clears s_inst at once. Destroy
                    // only takes effect at the end of the frame, so GetActive and a new
                    // SetActive(true) in the same frame already see no instance.
                    inst.gameObject.SetActive(false);
                }

                Destroy(inst.gameObject);
            }
        }
    }
}
