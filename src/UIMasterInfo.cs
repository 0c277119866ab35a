/*
 * Shows the currently selected master in a details screen: its 3D model, two active skill slots,
 * up to four passive buff lines and its name, plus a popup with a skill's name and description.
 * The static SetActive(true) creates the screen from the UI/UIMasterInfo prefab. OnEnable
 * registers the instance, Start fills the fixed captions and caches the popup, and Open must then
 * be called to load the master's data. SetActive(false) first deactivates the object, which runs
 * OnDisable to destroy the 3D model and clear the instance, and then destroys it.
 */
using UnityEngine;
using System;

public class UIMasterInfo : MonoBehaviour {

    /// <summary>
    /// The single live instance. Only OnEnable sets it and OnDisable clears it, so it is null
    /// whenever the screen is missing or inactive.
    /// </summary>
    static UIMasterInfo s_inst = null;
    /// <summary>
    /// Creates the screen on first access. The getter never assigns s_inst itself. It relies on
    /// OnEnable running during Instantiate, so it returns the new instance only if the prefab root
    /// is active and carries this component.
    /// </summary>
    static UIMasterInfo Inst {
        get {
            if ( s_inst == null ) {
                GameObject t_go = (GameObject)Instantiate ( Resources.Load ( "UI/UIMasterInfo" , typeof( GameObject ) ) , Vector3.zero , Quaternion.identity );
                t_go.name = "UIMasterInfo";
                CFunc.UIChildAttach ( t_go );
                t_go.gameObject.transform.localPosition = Vector3.zero;
                t_go.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst;
        }
    }

    /// <summary>
    /// Unlike Inst, this never creates the screen; it returns null when the screen is not open.
    /// </summary>
    public static UIMasterInfo GetInst () {
        return s_inst;
    }

    /// <summary>
    /// The 3D model of the shown master, owned by this screen. It is replaced on each refresh and
    /// destroyed on disable.
    /// </summary>
    GameObject pMaster = null;
    /// <summary>
    /// Assigned in InitString, so it stays null until Start has run. OnDisable checks for null,
    /// while OnButtonClick assumes Start already ran.
    /// </summary>
    GameObject DescPopup = null;

    void OnEnable () {
        s_inst = this;
    }

    /// <summary>
    /// Runs when SetActive(false) deactivates the object and on any other deactivation. The model
    /// is removed and s_inst cleared even if the object is not destroyed.
    /// </summary>
    void OnDisable () {
        if ( pMaster ) {
            DestroyImmediate ( pMaster );
        }

        if ( DescPopup != null ) {
            DescPopup.SetActive ( false );
        }

        s_inst = null;
    }

    /// <summary>
    /// Returns false both when no instance exists and when the instance is inactive.
    /// </summary>
    public static bool GetActive () {
        if ( s_inst == null ) {
            return false;
        }
        return s_inst.gameObject.activeSelf;
    }

    /// <summary>
    /// Opening only creates the screen; it does not call Open, and when the screen is already open
    /// it changes nothing. Closing deactivates before Destroy, so OnDisable cleans up at once
    /// rather than at the deferred end-of-frame destroy.
    /// </summary>
    public static void SetActive ( bool bActive ) {
        UIMasterInfo pUI = null;

        if ( bActive ) {
            pUI = Inst;
        }
        else {
            pUI = s_inst;
            if ( pUI ) {
                if ( pUI.gameObject.activeSelf ) {
                    pUI.gameObject.SetActive ( false );
                }

                Destroy ( pUI.gameObject );
            }
        }
    }

    // Use this for initialization
    void Start () {
        InitString ();
    }

    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Sets the fixed localized captions from LangData keys and hides the skill popup. Start runs
    /// it once.
    /// </summary>
    void InitString () {
        ( transform.FindChild ( "DetailTop" ).FindChild ( "topname" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_1020" );
        Transform MainRoot = transform.FindChild ( "Middle" );

        ( MainRoot.FindChild ( "Skills" ).FindChild ( "Title" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_1021" );
        ( MainRoot.FindChild ( "Skills" ).FindChild ( "TextActive" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_106" );
        ( MainRoot.FindChild ( "Skills" ).FindChild ( "TextPassive" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_109" );
        ( MainRoot.FindChild ( "ChangeMasterBtn" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_1024" );

        DescPopup = MainRoot.FindChild ( "DescPopup" ).gameObject;
        DescPopup.SetActive ( false );
    }

    /// <summary>
    /// The public entry point that loads the selected master. Calling it again rebuilds the model
    /// and every slot.
    /// </summary>
    public void Open () {
        RefreshMasterInfo ();
    }

    void RefreshMasterInfo () {
        StopAllCoroutines ();

        // Destroying the previous model first keeps repeated refreshes from leaving several models
        // under the shared 3D point.
        if ( pMaster ) {
            DestroyImmediate ( pMaster );
        }

        // Reads .Value without a check, so Managers.I.UserInfo.SelectMasterIndex must exist in the
        // master table.
        MasterData.MasterInfo tMasterInfo = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.SelectMasterIndex ).Value;
        // The model prefab is loaded from Resources under Player/ plus the master's Resources
        // name, passed through CFunc.SetString.
        pMaster = (GameObject)Instantiate ( Resources.Load ( CFunc.SetString ( "Player/" + tMasterInfo.Resources ) , typeof( GameObject ) ) );
        pMaster.GetComponent<Player> ().UIInit ( tMasterInfo.Resources , 0 , tMasterInfo.Texture , string.Empty );
        Transform t3dPoint = CFunc.GetUI3DPoint ();
        GameObject lightObj = CFunc.GetUI3DLight ( 0 );
        // The shared UI 3D point is moved to a fixed spot for this screen. The model sits at that
        // point's origin, rotated 20 degrees on x and 180 on y, with a collider of radius 1 and
        // height 3.
        t3dPoint.transform.localPosition = new Vector3 ( -2.4f , 2.4f , -1f );
        pMaster.transform.parent = t3dPoint;
        pMaster.transform.rotation = Quaternion.Euler ( new Vector3 ( 20.0f , 180f , 0f ) );
        pMaster.transform.localPosition = Vector3.zero;
        pMaster.GetComponent<CapsuleCollider> ().radius = 1f;
        pMaster.GetComponent<CapsuleCollider> ().height = 3f;
        pMaster.transform.localScale = new Vector3 ( 1f , 1f , 1f );

        Transform MiddleSkill1 = transform.FindChild ( "Middle" ).FindChild ( "Skills" );
        // An index of -1 marks an empty slot, and both its texture and its level label are hidden.
        // Otherwise the icon is loaded from Image/MasterSkill/ using the master's icon name.
        if ( tMasterInfo.ActiveSkillIndex1 != -1 ) {
            UITexture SkillTexture = ( MiddleSkill1.FindChild ( "SkillBox1" ).FindChild ( "Texture" ) ).GetComponent<UITexture> ();
            SkillTexture.gameObject.SetActive ( true );
            Texture tmp = Resources.Load ( "Image/MasterSkill/" + tMasterInfo.ActiveSkillIcon1 , typeof( Texture ) ) as Texture;
            SkillTexture.mainTexture = tmp;

            SkillData.SkillInfo? aSkill = SkillData.I.GetSkill ( tMasterInfo.ActiveSkillIndex1 );
            // Buff and debuff skills, and a skill missing from the skill table, show no level; other
            // skills show the user level capped at MAXMasterRefUserLevel, e.g. cap 30 and level 42
            // gives "Lv.30".
            if ( aSkill == null || aSkill.Value.attackType == EUtil.AttackType.BuffAttack || aSkill.Value.attackType == EUtil.AttackType.DeBuffAttack ) {
                ( MiddleSkill1.FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).gameObject.SetActive ( false );
            }
            else {
                ( MiddleSkill1.FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).gameObject.SetActive ( true );
                ( MiddleSkill1.FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = string.Format ( "Lv.{0}" , Mathf.Min ( EtcData.MAXMasterRefUserLevel , Managers.I.UserInfo.UserLevel ) );
            }
        }
        else {
            ( MiddleSkill1.FindChild ( "SkillBox1" ).FindChild ( "Texture" ) ).gameObject.SetActive ( false );
            ( MiddleSkill1.FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).gameObject.SetActive ( false );
        }

        // Slot 2 repeats the slot 1 logic, including the level rule, with ActiveSkillIndex2 and
        // ActiveSkillIcon2.
        if ( tMasterInfo.ActiveSkillIndex2 != -1 ) {
            UITexture SkillTexture = ( MiddleSkill1.FindChild ( "SkillBox2" ).FindChild ( "Texture" ) ).GetComponent<UITexture> ();
            SkillTexture.gameObject.SetActive ( true );
            Texture tmp = Resources.Load ( "Image/MasterSkill/" + tMasterInfo.ActiveSkillIcon2 , typeof( Texture ) ) as Texture;
            SkillTexture.mainTexture = tmp;

            SkillData.SkillInfo? aSkill = SkillData.I.GetSkill ( tMasterInfo.ActiveSkillIndex2 );
            if ( aSkill == null || aSkill.Value.attackType == EUtil.AttackType.BuffAttack || aSkill.Value.attackType == EUtil.AttackType.DeBuffAttack ) {
                ( MiddleSkill1.FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).gameObject.SetActive ( false );
            }
            else {
                ( MiddleSkill1.FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).gameObject.SetActive ( true );
                ( MiddleSkill1.FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = string.Format ( "Lv.{0}" , Mathf.Min ( EtcData.MAXMasterRefUserLevel , Managers.I.UserInfo.UserLevel ) );
            }
        }
        else {
            ( MiddleSkill1.FindChild ( "SkillBox2" ).FindChild ( "Texture" ) ).gameObject.SetActive ( false );
            ( MiddleSkill1.FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).gameObject.SetActive ( false );
        }

        // The passive labels are Skill1 to Skill4 under the scroll panel, while their backgrounds
        // One1 to One4 sit directly under Skills.
        UIPanel pScrollPanel = ( MiddleSkill1.FindChild ( "Panel" ) ).GetComponent<UIPanel> ();
        // 패시브
        for ( int i = 0; i < 4; ++i ) {
            Transform PasiveMsg = pScrollPanel.transform.FindChild ( string.Format ( "Skill{0}" , i + 1 ) );
            UILabel pMsgLabel = PasiveMsg.GetComponent<UILabel> ();
            // Buffs must hold at least four entries. A -1 entry clears its label and hides its
            // background.
            if ( tMasterInfo.Buffs[i] != -1 ) {
                ( MiddleSkill1.FindChild ( string.Format ( "One{0}" , i + 1 ) ) ).gameObject.SetActive ( true );
                BuffData.BuffInfo? tBuffInfo = BuffData.I.GetBuffInfo ( tMasterInfo.Buffs[i] );
                // Shows the buff's Name, not its Desc. The .Value call assumes the buff id is in
                // the buff table.
                string MsgStr = LangData.GetBuff ( tBuffInfo.Value.Name );
                pMsgLabel.transform.GetComponent<ScrollLabel> ().Set ( MsgStr );
            }
            else {
                pMsgLabel.transform.GetComponent<ScrollLabel> ().Set ( string.Empty );
                ( MiddleSkill1.FindChild ( string.Format ( "One{0}" , i + 1 ) ) ).gameObject.SetActive ( false );
            }
        }

        ( transform.FindChild ( "Middle" ).FindChild ( "MasterBack" ).FindChild ( "Name" ) ).GetComponent<UILabel> ().text = LangData.Get ( tMasterInfo.Name );
    }

    /// <summary>
    /// Buttons on this screen call it, and it dispatches on UIButton.current.name, so the button
    /// objects must keep these names.
    /// </summary>
    public void OnButtonClick () {
        if ( UIButton.current.name.Equals ( "ChangeMasterBtn" ) ) {
            // Asks the UI manager to switch to the master selection command in top-menu mode, then
            // hides any open skill popup.
            CFunc.GetUICM ().SetUICommand ( UIManager.UICommand.MasterSelect , EUtil.MainUIMode.TopMenu );
            if ( DescPopup.activeSelf ) {
                DescPopup.SetActive ( false );
            }
        }
        else if ( UIButton.current.name.Equals ( "SkillBox1" ) ) {
            // Reads the selected master again on each click instead of keeping it from the last
            // refresh. If the skill is not in the table, the click does nothing.
            MasterData.MasterInfo tMaster = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.SelectMasterIndex ).Value;

            SkillData.SkillInfo? tInfo = SkillData.I.GetSkill ( tMaster.ActiveSkillIndex1 );
            if ( tInfo != null ) {
                if ( !DescPopup.activeSelf ) {
                    DescPopup.SetActive ( true );
                }

                // Only x changes, so the popup sits at x -50 for slot 1 and at 30 for slot 2 while
                // keeping its y and z.
                Vector3 popupPos = DescPopup.transform.localPosition;
                popupPos.x = -50f;
                DescPopup.transform.localPosition = popupPos;

                SkillData.SkillInfo tSkill = tInfo.Value;
                ( DescPopup.transform.FindChild ( "Title" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkill.SkillName );
                ( DescPopup.transform.FindChild ( "Desc" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkill.SkillContent );
            }
        }
        else if ( UIButton.current.name.Equals ( "SkillBox2" ) ) {
            MasterData.MasterInfo tMaster = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.SelectMasterIndex ).Value;
            SkillData.SkillInfo? tInfo = SkillData.I.GetSkill ( tMaster.ActiveSkillIndex2 );
            if ( tInfo != null ) {
                if ( !DescPopup.activeSelf ) {
                    DescPopup.SetActive ( true );
                }

                Vector3 popupPos = DescPopup.transform.localPosition;
                popupPos.x = 30f;
                DescPopup.transform.localPosition = popupPos;

                SkillData.SkillInfo tSkill = tInfo.Value;
                ( DescPopup.transform.FindChild ( "Title" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkill.SkillName );
                ( DescPopup.transform.FindChild ( "Desc" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkill.SkillContent );
            }
        }
        else if ( UIButton.current.name.Equals ( "DescPopup" ) ) {
            // A click on the popup itself closes it.
            if ( DescPopup.activeSelf ) {
                DescPopup.SetActive ( false );
            }
        }
    }
}
