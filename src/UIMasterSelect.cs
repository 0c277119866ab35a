/*
 * Lets the player browse the masters they own and choose one. Start builds one 3D model per entry
 * of UserInfo.MasterIndexs under the shared UI 3D point, in list order, then shows the details of
 * the currently selected master. The left and right buttons, or a horizontal drag past a
 * threshold, step currentSelectIndex through that list. Each step tweens the 3D point and the
 * model scales and refreshes the skill, passive and description panels. SelectBtn sends the shown
 * master to the server. The static SetActive pair creates and tears down the screen with the same
 * pattern as the master info screen, and also closes the shared UIDescPopup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using StansAssets.Animation;

public class UIMasterSelect : MonoBehaviour {

    /// <summary>
    /// The summed horizontal drag, in drag-delta units, that triggers one step.
    /// </summary>
    private const int MoveNext = 100;

    /// <summary>
    /// Kept parallel to MasterIndexs: pMasters[i] shows the master at MasterIndexs[i]. It is
    /// created in Start, so it is null before then.
    /// </summary>
    List<GameObject> pMasters = null;

    static UIMasterSelect s_inst = null;
    /// <summary>
    /// The getter relies on OnEnable, run during Instantiate, to fill s_inst. It returns null if
    /// the prefab root is inactive.
    /// </summary>
    static UIMasterSelect Inst {
        get {
            if ( s_inst == null ) {
                GameObject t_go = (GameObject)Instantiate ( Resources.Load ( "UI/UIMasterSelect" , typeof( GameObject ) ) , Vector3.zero , Quaternion.identity );
                t_go.name = "UIMasterSelect";
                CFunc.UIChildAttach ( t_go );
                t_go.gameObject.transform.localPosition = Vector3.zero;
                t_go.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst;
        }
    }

    public static UIMasterSelect GetInst () {
        return s_inst;
    }

    void OnEnable () {
        s_inst = this;
    }

    /// <summary>
    /// iTween.Stop with no arguments stops every running iTween, not only this screen's. The models
    /// are then destroyed immediately so none stay under the shared 3D point.
    /// </summary>
    void OnDisable () {
        iTween.Stop();
        if( pMasters.Count > 0 )
        {
            for( int i = 0 ; i < pMasters.Count ; ++i )
            {
                DestroyImmediate( pMasters[i] );
            }
        }

        s_inst = null;
    }

    public static bool GetActive () {
        if ( s_inst == null ) {
            return false;
        }
        return s_inst.gameObject.activeSelf;
    }

    /// <summary>
    /// Closing first hides the shared skill popup. It then deactivates the screen so OnDisable runs
    /// before the deferred Destroy.
    /// </summary>
    public static void SetActive ( bool bActive ) {
        UIMasterSelect pUI = null;

        if ( bActive ) {
            pUI = Inst;
        }
        else {
            UIDescPopup.SetActive ( false , null , string.Empty , string.Empty , string.Empty , UIDescPopup.PosDir.Right );

            pUI = s_inst;
            if ( pUI ) {
                if ( pUI.gameObject.activeSelf ) {
                    pUI.gameObject.SetActive ( false );
                }

                Destroy ( pUI.gameObject );
            }
        }
    }

    /// <summary>
    /// Order matters here. The buttons and the list must exist before CreateMasters, which toggles
    /// the buttons and fills the list. The refresh passes SelectMasterIndex directly as a master
    /// index, not as a list position.
    /// </summary>
    void Start () {
        InitString();

        LeftBtn = this.transform.FindChild ( "LeftSlotBtn" );
        RightBtn = this.transform.FindChild ( "RightSlotBtn" );

        pMasters = new List<GameObject> ();

        CreateMasters();
        RefreshMasterInfo( Managers.I.UserInfo.SelectMasterIndex );
    }

    void Update () {
    }

    void InitString () {
        ( transform.FindChild ( "DetailTop" ).FindChild ( "topname" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_1020" );
        ( transform.FindChild ( "Passive" ).FindChild ( "Title" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_160" );
        ( transform.FindChild ( "Desc" ).FindChild ( "Title" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_1027" );
        ( transform.FindChild ( "SelectBtn" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_1028" );
        ( transform.FindChild ( "Active" ).FindChild ( "Title" ) ).GetComponent<UILabel> ().text = LangData.Get ( "Text_106" );

    }

    /// <summary>
    /// Shows one master's data by master index. Any open skill popup is closed first because its
    /// text would belong to the master shown before.
    /// </summary>
    void RefreshMasterInfo ( int MasterIndex ) {
        UIDescPopup.SetActive ( false , null , string.Empty , string.Empty , string.Empty , UIDescPopup.PosDir.Right );
        StopAllCoroutines ();
        MasterData.MasterInfo tMasterInfo = MasterData.I.GetMasterInfo ( MasterIndex ).Value;
        // A -1 index empties the slot: the icon, level label and SkillSprite are hidden and the
        // name and text are cleared. Otherwise all three are shown again, since an earlier master
        // may have hidden them.
        if ( tMasterInfo.ActiveSkillIndex1 != -1 ) {
            UITexture Sprite = ( transform.FindChild ( "Active" ).FindChild ( "SkillBox1" ).transform.FindChild ( "Texture" ) ).GetComponent<UITexture> ();
            Sprite.gameObject.SetActive ( true );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).gameObject.SetActive ( true );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillSprite1" ) ).gameObject.SetActive ( true );
            Texture tmp = Resources.Load ( "Image/MasterSkill/" + tMasterInfo.ActiveSkillIcon1 , typeof( Texture ) ) as Texture;
            Sprite.mainTexture = tmp;

            SkillData.SkillInfo? tSkillInfo = SkillData.I.GetSkill ( tMasterInfo.ActiveSkillIndex1 );
            if ( tSkillInfo != null ) {
                ( transform.FindChild ( "Active" ).FindChild ( "SkillName1" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkillInfo.Value.SkillName );
                ( transform.FindChild ( "Active" ).FindChild ( "SkillText1" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkillInfo.Value.SkillContent );
            }

            // Same level rule as the info screen; buff and debuff skills, and a skill missing from
            // the skill table, get an empty label instead of a hidden one.
            if ( tSkillInfo == null || tSkillInfo.Value.attackType == EUtil.AttackType.BuffAttack || tSkillInfo.Value.attackType == EUtil.AttackType.DeBuffAttack ) {
                ( transform.FindChild ( "Active" ).FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = string.Empty;
            }
            else {
                ( transform.FindChild ( "Active" ).FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = string.Format ( "Lv.{0}" , Mathf.Min ( EtcData.MAXMasterRefUserLevel , Managers.I.UserInfo.UserLevel ) );
            }
        }
        else {
            ( transform.FindChild ( "Active" ).FindChild ( "SkillBox1" ).FindChild ( "Texture" ) ).gameObject.SetActive ( false );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillBox1" ).FindChild ( "Label" ) ).gameObject.SetActive ( false );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillSprite1" ) ).gameObject.SetActive ( false );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillName1" ) ).GetComponent<UILabel> ().text = string.Empty;
            ( transform.FindChild ( "Active" ).FindChild ( "SkillText1" ) ).GetComponent<UILabel> ().text = string.Empty;
        }

        // Slot 2 mirrors slot 1 with the index-2 fields and SkillSprite2.
        if ( tMasterInfo.ActiveSkillIndex2 != -1 ) {
            UITexture Sprite = ( transform.FindChild ( "Active" ).FindChild ( "SkillBox2" ).transform.FindChild ( "Texture" ) ).GetComponent<UITexture> ();
            Sprite.gameObject.SetActive ( true );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).gameObject.SetActive ( true );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillSprite2" ) ).gameObject.SetActive ( true );
            Texture tmp = Resources.Load ( "Image/MasterSkill/" + tMasterInfo.ActiveSkillIcon2 , typeof( Texture ) ) as Texture;
            Sprite.mainTexture = tmp;

            SkillData.SkillInfo? tSkillInfo = SkillData.I.GetSkill ( tMasterInfo.ActiveSkillIndex2 );
            if ( tSkillInfo != null ) {
                ( transform.FindChild ( "Active" ).FindChild ( "SkillName2" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkillInfo.Value.SkillName );
                ( transform.FindChild ( "Active" ).FindChild ( "SkillText2" ) ).GetComponent<UILabel> ().text = LangData.Get ( tSkillInfo.Value.SkillContent );
            }

            if ( tSkillInfo == null || tSkillInfo.Value.attackType == EUtil.AttackType.BuffAttack || tSkillInfo.Value.attackType == EUtil.AttackType.DeBuffAttack ) {
                ( transform.FindChild ( "Active" ).FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = string.Empty;
            }
            else {
                ( transform.FindChild ( "Active" ).FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).GetComponent<UILabel> ().text = string.Format ( "Lv.{0}" , Mathf.Min ( EtcData.MAXMasterRefUserLevel , Managers.I.UserInfo.UserLevel ) );
            }
        }
        else {
            ( transform.FindChild ( "Active" ).FindChild ( "SkillBox2" ).FindChild ( "Texture" ) ).gameObject.SetActive ( false );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillBox2" ).FindChild ( "Label" ) ).gameObject.SetActive ( false );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillSprite2" ) ).gameObject.SetActive ( false );
            ( transform.FindChild ( "Active" ).FindChild ( "SkillName2" ) ).GetComponent<UILabel> ().text = string.Empty;
            ( transform.FindChild ( "Active" ).FindChild ( "SkillText2" ) ).GetComponent<UILabel> ().text = string.Empty;
        }

        UIPanel pScrollPanel = ( transform.FindChild ( "Passive" ).FindChild ( "Panel" ) ).GetComponent<UIPanel> ();
        // Four passive rows, as on the info screen, but each row shows the buff's Desc instead of
        // its Name. Buffs needs at least four entries, and .Value assumes every non -1 id is in
        // the buff table.
        for ( int i = 0; i < 4; ++i ) {
            ScrollLabel Label = pScrollPanel.transform.FindChild ( string.Format( "Skill{0}", i + 1 ) ).GetComponent<ScrollLabel>();
            GameObject ScrollBack = transform.FindChild ( "Passive" ).FindChild ( string.Format( "One{0}", i + 1 ) ).gameObject;
            if ( tMasterInfo.Buffs[i] != -1 ) {
                ScrollBack.SetActive ( true );
                BuffData.BuffInfo? tBuffInfo = BuffData.I.GetBuffInfo ( tMasterInfo.Buffs[i] );
                string MsgStr = LangData.GetBuff ( tBuffInfo.Value.Desc );
                Label.Set(MsgStr);
            }
            else {
                ScrollBack.SetActive ( false );
                Label.Set(string.Empty);
            }
        }

        ( transform.FindChild ( "Name" ) ).GetComponent<UILabel> ().text = LangData.Get( tMasterInfo.Name );
        ( transform.FindChild ( "Desc" ).FindChild ( "Desc" ) ).GetComponent<UILabel> ().text = LangData.Get ( tMasterInfo.Desc );
    }

    /// <summary>
    /// Found in Start. CreateMasters and MoveMasters show or hide them according to the current
    /// position.
    /// </summary>
    private Transform LeftBtn = null;
    private Transform RightBtn = null;

    /// <summary>
    /// Drag distance summed since the last step or the last drag end.
    /// </summary>
    private float tempMoveX = 0f;
    /// <summary>
    /// A position in MasterIndexs and pMasters, not a master index;
    /// MasterIndexs[currentSelectIndex] gives the master.
    /// </summary>
    private int currentSelectIndex = 0;

    /// <summary>
    /// Model i sits at local x = 2i under the 3D point, and the selected one is lowered to y -0.5
    /// and scaled to 1.2. If SelectMasterIndex is not in MasterIndexs, currentSelectIndex stays 0
    /// and no model is enlarged.
    /// </summary>
    void CreateMasters () {
        Transform t3dPoint = CFunc.GetUI3DPoint ();
        GameObject lightObj = CFunc.GetUI3DLight ( 0 );

        for ( int i = 0; i < Managers.I.UserInfo.MasterIndexs.Count; ++i )
        {
            MasterData.MasterInfo tMasterInfo = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.MasterIndexs[i] ).Value;
            
            GameObject lp = ( GameObject )Instantiate ( Resources.Load ( CFunc.SetString( "Player/" + tMasterInfo.Resources ) , typeof( GameObject ) ) );
            lp.GetComponent<Player> ().UIInit ( tMasterInfo.Resources , 0 , tMasterInfo.Texture , string.Empty );
            lp.transform.parent = t3dPoint;
            lp.transform.rotation = Quaternion.Euler ( new Vector3 ( 20.0f , 180f , 0f ) );

            if ( Managers.I.UserInfo.SelectMasterIndex == Managers.I.UserInfo.MasterIndexs[i] )
            {
                currentSelectIndex = i;
                lp.transform.localPosition = new Vector3 ( i * 2 , -0.5f , -1f );
                lp.transform.localScale = new Vector3 ( 1.2f , 1.2f , 1.2f );
            }
            else {
                lp.transform.localPosition = new Vector3 ( i * 2 , 0f , -1f );
                lp.transform.localScale = new Vector3 ( 1f , 1f , 1f );
            }

            lp.GetComponent<CapsuleCollider> ().radius = 1f;
            lp.GetComponent<CapsuleCollider> ().height = 3f;

            pMasters.Add ( lp );
        }

        // Hides the arrow that has nothing beyond it: left at the first entry, right at the last.
        // With a single master the first branch wins, so the right arrow stays shown and
        // MoveMasters ignores it.
        if ( currentSelectIndex == 0 )
        {
            LeftBtn.gameObject.SetActive ( false );
            RightBtn.gameObject.SetActive ( true );
        }
        else if ( currentSelectIndex == Managers.I.UserInfo.MasterIndexs.Count - 1 )
        {
            LeftBtn.gameObject.SetActive ( true );
            RightBtn.gameObject.SetActive ( false );
        }
        else {
            LeftBtn.gameObject.SetActive ( true );
            RightBtn.gameObject.SetActive ( true );
        }
        
        // The 3D point moves 4 units left per position. For example, currentSelectIndex 2 gives
        // the point x -8, while that model's local x is 4.
        t3dPoint.transform.localPosition = new Vector3 ( currentSelectIndex * -4f , 4f , -1f );
    }

    /// <summary>
    /// moveLeft true advances to the next entry, as RightSlotBtn and a leftward drag do, and false
    /// goes back. Both directions return early at the ends, so the index stays inside the list.
    /// </summary>
    void MoveMasters ( bool moveLeft ) {
        if ( moveLeft && currentSelectIndex == ( Managers.I.UserInfo.MasterIndexs.Count - 1 ) )
        {
            return;
        }
        else if ( !moveLeft && currentSelectIndex == 0 )
        {
            return;
        }

        currentSelectIndex = moveLeft ? currentSelectIndex + 1 : currentSelectIndex - 1;
        // Applies the same arrow rule as CreateMasters to the new position.
        if ( currentSelectIndex == 0 )
        {
            LeftBtn.gameObject.SetActive ( false );
            RightBtn.gameObject.SetActive ( true );
        }
        else if ( currentSelectIndex == Managers.I.UserInfo.MasterIndexs.Count - 1 )
        {
            LeftBtn.gameObject.SetActive ( true );
            RightBtn.gameObject.SetActive ( false );
        }
        else {
            LeftBtn.gameObject.SetActive ( true );
            RightBtn.gameObject.SetActive ( true );
        }

        Transform t3dPoint = CFunc.GetUI3DPoint ();
        GameObject lightObj = CFunc.GetUI3DLight ( 0 );
        // The point tweens to its new x over 0.5 seconds. Model positions snap at once, while
        // scales tween to 1.2 for the new selection and 1.0 for the rest.
        Vector3 tMove = new Vector3( currentSelectIndex * -4f , 4f , -1f );
        iTween.MoveTo( t3dPoint.gameObject , iTween.Hash( "position" , tMove , "time" , 0.5f )  );
        for ( int i = 0; i < pMasters.Count; ++i )
        {
            if (i == currentSelectIndex)
            {
                pMasters[i].transform.localPosition = new Vector3( i * 2 , -0.5f, -1f );
                iTween.ScaleTo( pMasters[i] , iTween.Hash( "scale" , new Vector3 ( 1.2f , 1.2f , 1.2f ) , "time" , 0.5f ) );
            }
            else
            {
                pMasters[i].transform.localPosition = new Vector3( i * 2 , 0, -1f );
                iTween.ScaleTo( pMasters[i] , iTween.Hash( "scale" , new Vector3 ( 1.0f , 1.0f , 1.0f ) , "time" , 0.5f ) );
            }
        }

        // Maps the list position back to a master index for the panels.
        RefreshMasterInfo ( Managers.I.UserInfo.MasterIndexs[currentSelectIndex] );
    }

    /// <summary>
    /// Dispatches on UIButton.current.name, so the buttons must keep these object names.
    /// </summary>
    public void OnBtnClick () {
        if ( UIButton.current.name.Equals ( "SelectBtn" ) ) {
            if ( UIDescPopup.GetActive () ) {
                UIDescPopup.SetActive ( false , null , string.Empty , string.Empty , string.Empty , UIDescPopup.PosDir.Right );
            }

            // Re-initialises the current model with 3 as the second UIInit argument instead of the
            // 0 used when it was built, and snaps it to the selected position and scale. It then
            // sends that master with SendSelectMaster; UserInfo.SelectMasterIndex is not changed
            // here.
            MasterData.MasterInfo tMasterInfo = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.MasterIndexs[currentSelectIndex] ).Value;
            pMasters[currentSelectIndex].GetComponent<Player> ().UIInit ( tMasterInfo.Resources , 3 , tMasterInfo.Texture , string.Empty );
            pMasters[currentSelectIndex].transform.localPosition = new Vector3( currentSelectIndex * 2, -0.5f, -1f );
            pMasters[currentSelectIndex].transform.localScale = new Vector3( 1.2f , 1.2f , 1.2f );
            Managers.I.Web.SendSelectMaster ( Managers.I.UserInfo.MasterIndexs[currentSelectIndex] );
        }
        else if ( UIButton.current.name.Equals ( "SkillBox1" ) ) {
            // The skill boxes work as toggles. If any UIDescPopup is open, a click only closes it;
            // otherwise the popup opens anchored to the clicked box, to the Right for box 1 and to
            // the Left for box 2. Nothing opens for a skill missing from the table.
            if ( UIDescPopup.GetActive () ) {
                UIDescPopup.SetActive ( false , null , string.Empty , string.Empty , string.Empty , UIDescPopup.PosDir.Right );
            }
            else {
                MasterData.MasterInfo tMasterInfo = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.MasterIndexs[currentSelectIndex] ).Value;
                SkillData.SkillInfo? tInfo = SkillData.I.GetSkill ( tMasterInfo.ActiveSkillIndex1 );
                if ( tInfo != null ) {
                    SkillData.SkillInfo tSkill = tInfo.Value;
                    UIDescPopup.SetActive ( true , UIButton.current.gameObject , LangData.Get ( tSkill.SkillName ) , LangData.Get ( tSkill.SkillContent ) , string.Empty , UIDescPopup.PosDir.Right );
                }
            }
        }
        else if ( UIButton.current.name.Equals ( "SkillBox2" ) ) {
            if ( UIDescPopup.GetActive () ) {
                UIDescPopup.SetActive ( false , null , string.Empty , string.Empty , string.Empty , UIDescPopup.PosDir.Right );
            }
            else {
                MasterData.MasterInfo tMasterInfo = MasterData.I.GetMasterInfo ( Managers.I.UserInfo.MasterIndexs[currentSelectIndex] ).Value;
                SkillData.SkillInfo? tInfo = SkillData.I.GetSkill ( tMasterInfo.ActiveSkillIndex2 );
                if ( tInfo != null ) {
                    SkillData.SkillInfo tSkill = tInfo.Value;
                    UIDescPopup.SetActive ( true , UIButton.current.gameObject , LangData.Get ( tSkill.SkillName ) , LangData.Get ( tSkill.SkillContent ) , string.Empty , UIDescPopup.PosDir.Left );
                }
            }
        }
        else if ( UIButton.current.name.Equals ( "LeftSlotBtn" ) ) {
            MoveMasters ( false );
        }
        else if ( UIButton.current.name.Equals ( "RightSlotBtn" ) ) {
            MoveMasters ( true );
        }
    }

    /// <summary>
    /// Sums delta.x and steps once the absolute total passes MoveNext, then resets the total. The
    /// direction comes only from the sign of the latest delta. For example, deltas -40, -40 and -30
    /// sum to -110, so MoveMasters(true) runs and the total returns to 0.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        tempMoveX += delta.x;
        bool moveLeft = false;
        if ( delta.x < 0 )
        {
            moveLeft = true;
        }
        if (Mathf.Abs(tempMoveX) > MoveNext)
        {
            MoveMasters ( moveLeft );
            tempMoveX = 0;
        }
    }

    /// <summary>
    /// Discards a partial drag so the next drag starts from zero.
    /// </summary>
    public void OnDragEnd()
    {
        tempMoveX = 0;
    }
}
