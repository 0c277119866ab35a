/*
 * Runs the NGUI screen that shows the selected hero's equipped items in up to three slots and
 * lists unequipped inventory items three per row, filtered by category and sorted by rating. Start
 * fills the text and hero data. InitData recomputes stats and slots, then InitList rebuilds the
 * rows and hands them to the dynamic scroll view, whose cards are filled through ItemSetting and
 * SetItems. Taps in Update select a card and preview its stats, and buttons send equip, unequip
 * and sell requests whose Result methods update local data and redraw. SelectItem, SelectSlotNum,
 * iMode and ClickItem carry the selection between these calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Only one instance is reachable at a time, through s_inst. s_inst holds the instance that was
/// most recently enabled and is cleared by any instance's OnDisable.
/// </summary>
public class UIItemList : MonoBehaviour
{
    /// <summary>
    /// Chooses which unequipped items SetSort keeps. All keeps every one, and each other value
    /// keeps one category: Attack keeps AttackRune, Defence keeps DefenceRune, HP keeps HPRune and
    /// Critical keeps CriRune. The field eFilter starts at All, the enum's value 0.
    /// </summary>
    public enum FilterMode
    {
        /// <summary>
        /// 전체
        /// </summary>
        All,

        /// <summary>
        /// 공격형
        /// </summary>
        Attack,

        /// <summary>
        /// 방어형
        /// </summary>
        Defence,

        /// <summary>
        /// hp
        /// </summary>
        HP,

        /// <summary>
        /// 치명타
        /// </summary>
        Critical
    }
    
    /// <summary>
    /// None means no list item is picked for equipping. ItemEquip is set after an item's EquipBtn
    /// is pressed, and it makes the next slot tap ask to equip SelectItem instead of showing slot
    /// info.
    /// </summary>
    private enum ItemMode
    {
        /// <summary>
        /// 스티커 선택 상태
        /// </summary>
        None = -1,

        /// <summary>
        /// 스티커 장착
        /// </summary>
        ItemEquip,
    }

    /// <summary>
    /// One row of the list. Index is the row number assigned by InitList, and IndexOne to
    /// IndexThree hold the account IDs of up to three items, with -1 marking an empty cell.
    /// </summary>
    public class TempItems
    {
        public int Index;

        public int IndexOne;
        public int IndexTwo;
        public int IndexThree;

        /// <summary>
        /// Every field starts at -1, so a row is empty until InitList fills it.
        /// </summary>
        public TempItems()
        {
            Index = -1;
            IndexOne = -1;
            IndexTwo = -1;
            IndexThree = -1;
        }
    }

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null while the screen is disabled or
    /// being destroyed.
    /// </summary>
    private static UIItemList s_inst;
    /// <summary>
    /// Rows that InitList builds from TempInventory, three item IDs each, exposed through TItems.
    /// </summary>
    private List<TempItems> _tItems;
    private Transform Top;
    private Transform Bottom;
    private Transform HeroInfo;
    public UIPanel pPanel;
    private UIScrollView pView;
    private UITable _listtable;
    /// <summary>
    /// Dynamic scroll view that InitList restarts with StartItemData after every rebuild of
    /// _tItems.
    /// </summary>
    private UIDynamicScrollView iList;

    /// <summary>
    /// Unequipped items that pass eFilter, in rating order. SetSort rebuilds this list on every
    /// InitList.
    /// </summary>
    private List<Item> TempInventory;

    /// <summary>
    /// Account ID of the item chosen for equipping or selling, or -1 when none is chosen.
    /// OnBtnClick sets it from a card's name, and it is read later when a confirm popup gets its
    /// answer.
    /// </summary>
    private int SelectItem = -1;
    /// <summary>
    /// Equip slot 0 to 2 picked for unequipping, or -1 when none is picked. SetDefaultSlot and taps
    /// on occupied slots set it, and the UnEquipBtn branch of OnBtnClick reads it.
    /// </summary>
    private int SelectSlotNum = -1;

    /// <summary>
    /// The three equip slot buttons, indexed by slot. InitData fills them, and ItemBgImage matches
    /// them by object name.
    /// </summary>
    public UIButton[] items = null;
    /// <summary>
    /// Root of the slot arrows shown while iMode is ItemEquip. Its children "0" to "2" mark the
    /// slots the mob can use.
    /// </summary>
    public GameObject Arrwos;

    public Transform EquipBtn;
    public Transform SellBtn;
    public Transform UnEquipBtn;

    /// <summary>
    /// Panel that ItemInfo fills with the name and option text of an equipped item.
    /// </summary>
    public Transform popupItemInfo;

    /// <summary>
    /// Account ID of the item whose info panel is open, or -1 when none is open. A second tap on
    /// the same item closes the panel instead of reopening it.
    /// </summary>
    private int ClickItem = -1;
    /// <summary>
    /// Filter buttons. BtnsSelectImage disables the one that matches the current filter.
    /// </summary>
    public GameObject[] BottonBtns;

    private ItemMode iMode = ItemMode.None;
    /// <summary>
    /// Current category filter read by SetSort. Its starting value is All.
    /// </summary>
    private FilterMode eFilter;
    /// <summary>
    /// True sorts by rating descending and false sorts ascending. OnRatingBtn toggles it.
    /// </summary>
    private bool IsSortRating = true;
    /// <summary>
    /// Screen position where the last touch on a list card began. Update compares the end position
    /// against it to tell a tap from a drag.
    /// </summary>
    private Vector3 vPickPos = Vector3.zero;
    private Vector3 _touchPosition = Vector3.zero;

    /// <summary>
    /// Cards that currently hold an item. SetItems adds and removes them, and SetBg searches them
    /// by name.
    /// </summary>
    protected List<GameObject> ItemCards;

    /// <summary>
    /// Both properties return the live lists, not copies. SetSort replaces TempInventory with a new
    /// list, so a reference taken earlier keeps the previous contents.
    /// </summary>
    public List<TempItems> TItems { get { return _tItems; } }
    public List<Item> TInventory { get { return TempInventory; } }

    /// <summary>
    /// Creates the screen from the Resources prefab when no instance is enabled, then returns
    /// s_inst. This relies on the new object's OnEnable setting s_inst during Instantiate, which
    /// Unity does only when the prefab is active.
    /// </summary>
    private static UIItemList Inst
    {
        get
        {
            if (s_inst == null)
            {
                GameObject obj = (GameObject)Instantiate(Resources.Load("UI/UIItemList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
                obj.name = "UIItemList";
                CFunc.UIChildAttach(obj);
                // Position and scale are reset after attaching, so the screen sits at its parent's
                // origin at unit scale.
                obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                obj.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst;
        }
    }

    /// <summary>
    /// Returns the enabled instance without creating one, or null if there is none.
    /// </summary>
    public static UIItemList GetInst()
    {
        return s_inst;
    }

    /// <summary>
    /// Handles only single-touch input. A tap on a list card selects it, while a touch that moves
    /// more than 10 screen units between Began and Ended is ignored as a drag.
    /// </summary>
    private void Update()
    {
        int touchCount = Input.touchCount;

        // Two or more fingers are ignored, so the loop below runs only once.
        if (touchCount == 1)
        {
            for (int i = 0; i < touchCount; i++)
            {
                Touch t = Input.GetTouch(i);

                switch (t.phase)
                {
                    case TouchPhase.Began:
                        _touchPosition.Set(t.position.x, t.position.y, 0);
                        if (CFunc.IsUITouch(_touchPosition))
                        {
                            RaycastHit hit;

                            if (CFunc.GetUIPickObject(_touchPosition, out hit))
                            {
                                // Only colliders tagged listItemChild count, and names containing
                                // UIItem are skipped. What is left are names such as the account
                                // IDs that SetItems gives to cards.
                                if (hit.collider.tag.Equals("listItemChild") &&
                                    hit.collider.gameObject.name.Contains("UIItem") == false)
                                {
                                    vPickPos = _touchPosition;
                                }
                            }
                        }
                        break;
                    case TouchPhase.Ended:
                        _touchPosition.Set(t.position.x, t.position.y, 0);
                        if (CFunc.IsUITouch(_touchPosition))
                        {
                            // Example: Began at (100, 200) and Ended at (106, 208) gives a
                            // distance of exactly 10, which still counts as a tap. Going from
                            // (100, 200) to (111, 200) is a drag and leaves Update early.
                            if (Vector3.Distance(vPickPos, _touchPosition) > 10)
                            {
                                return;
                            }

                            RaycastHit hit;

                            if (CFunc.GetUIPickObject(_touchPosition, out hit))
                            {
                                if (hit.collider.tag.Equals("listItemChild") &&
                                    hit.collider.gameObject.name.Contains("UIItem") == false)
                                {
                                    // Highlights the tapped card and previews its stat gains, then
                                    // closes any slot info panel and description popup left open.
                                    SetBg(hit.collider.name);
                                    ItemInfo(false);
                                    UIItemDescPopup.SetActive(false);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// True only makes sure an instance exists, through Inst. False hides the current instance and
    /// destroys it.
    /// </summary>
    public static void SetActive(bool bActive)
    {
        UIItemList Pinst = null;

        if (bActive)
        {
            Pinst = Inst;
        }
        else
        {
            Pinst = s_inst;
            if (Pinst)
            {
                if (Pinst.gameObject.activeSelf == true)
                {
                    // Deactivating first runs OnDisable at once, which clears s_inst. GetActive
                    // therefore reports false in the same frame, even though Destroy takes effect
                    // later.
                    Pinst.gameObject.SetActive(false);
                }
                Destroy(Pinst.gameObject);
            }
        }
    }

    void OnEnable() { s_inst = this; }

    void OnDisable() { s_inst = null; }

    /// <summary>
    /// Clears and drops the lists created in Start.
    /// </summary>
    void OnDestroy()
    {
        TempInventory.Clear();
        TempInventory = null;

        _tItems.Clear();
        _tItems = null;

        BottonBtns = null;

        ItemCards.Clear();
        ItemCards = null;
    }

    /// <summary>
    /// Because OnDisable clears s_inst, this returns false both when no screen exists and while a
    /// screen is being closed.
    /// </summary>
    public static bool GetActive()
    {
        if (s_inst == null)
        {
            return false;
        }
        return s_inst.gameObject.activeSelf;
    }

    #region 초기화 & 데이터
    /// <summary>
    /// Order matters here. The lists and scroll view components must exist before InitData, which
    /// ends in InitList and iList.StartItemData. Top and HeroInfo must also be found before
    /// InitString and InitData write into them.
    /// </summary>
    void Start()
    {
        TempInventory = new List<Item>();

        _tItems = new List<TempItems>();

        ItemCards = new List<GameObject>();

        // The UIScrollView and UIDynamicScrollView are looked up on pPanel's own object, and the
        // UITable on any of its children.
        _listtable = pPanel.GetComponentInChildren<UITable>();

        pView = pPanel.GetComponent<UIScrollView>();

        iList = pView.GetComponent<UIDynamicScrollView>();

        Top = transform.FindChild("Top");
        Bottom = transform.FindChild("Bottom");

        HeroInfo = Top.FindChild("heroInfo");

        iMode = ItemMode.None;

        // The slot arrows stay hidden until an item's EquipBtn starts equip mode.
        Arrwos.SetActive(false);

        SetDefaultSlot();

        InitString();
        InitData();

        // Marks the All filter button as current, which matches eFilter's starting value.
        BtnsSelectImage("allB");
    }

    /// <summary>
    /// Preselects the first occupied equip slot, checking 0, 1 and 2 in that order, and enables
    /// UnEquipBtn only if one is occupied. Example: EquipItem0 is -1 and EquipItem1 is 57, so
    /// SelectSlotNum becomes 1 and Equip1 is highlighted.
    /// </summary>
    private void SetDefaultSlot()
    {
        SelectSlotNum = -1;
        bool check = false;
        if (CFunc.GetUICM().SelectInfo.EquipItem0 >= 0)
        {
            SelectSlotNum = 0;
            check = true;
        }
        if (!check && CFunc.GetUICM().SelectInfo.EquipItem1 >= 0)
        {
            SelectSlotNum = 1;
            check = true;
        }
        if (!check && CFunc.GetUICM().SelectInfo.EquipItem2 >= 0)
        {
            SelectSlotNum = 2;
            check = true;
        }
        // With no occupied slot this passes Equip-1, which matches none of the slots Equip0 to
        // Equip2, so all of them get the plain sprite.
        ItemBgImage("Equip" + SelectSlotNum.ToString());

        if (!check)
        {
            UnEquipBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            UnEquipBtn.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// Runs the same occupancy check as SetDefaultSlot but leaves SelectSlotNum and the slot
    /// highlight untouched. It is called after every sale, equip and unequip result.
    /// </summary>
    private void SettingUnEquipBtn()
    {
        bool check = false;
        if (CFunc.GetUICM().SelectInfo.EquipItem0 >= 0)
        {
            check = true;
        }
        if (!check && CFunc.GetUICM().SelectInfo.EquipItem1 >= 0)
        {
            check = true;
        }
        if (!check && CFunc.GetUICM().SelectInfo.EquipItem2 >= 0)
        {
            check = true;
        }

        if (!check)
        {
            UnEquipBtn.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            UnEquipBtn.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// 텍스트 글자 아이디 정의
    /// </summary>
    void InitString()
    {
        // Fills fixed labels from LangData keys. HeroInfo children "0" to "7" are the stat
        // captions; InitData writes the totals into "000" to "777" and SetSelectValue writes the
        // previews into "00" to "77".
        Top.FindChild("topname").GetComponent<UILabel>().text = LangData.Get("Text_105");
        Top.FindChild("topname2").GetComponent<UILabel>().text = LangData.Get("Text_425");
        Top.FindChild("UnEquipBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_426");
        Top.FindChild("titledesc").GetComponent<UILabel>().text = LangData.Get("Text_141");

        Transform Bottom = transform.FindChild("Bottom");
        Bottom.FindChild("allB").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_147");
        Bottom.FindChild("ratingBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_152");

        HeroInfo.FindChild("0").GetComponent<UILabel>().text = LangData.Get("Text_99");
        HeroInfo.FindChild("1").GetComponent<UILabel>().text = LangData.Get("Text_100");
        HeroInfo.FindChild("2").GetComponent<UILabel>().text = LangData.Get("Text_101");
        HeroInfo.FindChild("3").GetComponent<UILabel>().text = LangData.Get("Text_102");
        HeroInfo.FindChild("4").GetComponent<UILabel>().text = LangData.Get("Text_103");
        HeroInfo.FindChild("5").GetComponent<UILabel>().text = LangData.Get("Text_167");
        HeroInfo.FindChild("6").GetComponent<UILabel>().text = LangData.Get("Text_168");
        HeroInfo.FindChild("7").GetComponent<UILabel>().text = LangData.Get("Text_169");
    }

    /// <summary>
    /// 전체적인 상단 정보들을 표시
    /// </summary>
    void InitData()
    {
        // hero 정보 
        UserManager.HeroInfo hero = CFunc.GetUICM().SelectInfo;
        // item 장착중인 item 정보
        var inventory = SingletonMono<Managers>.I.UserInfo.Inventory;

        // Each shown stat is the hero's base value plus what CFunc.GetAddValueFromHeroItem returns
        // for that ability, with the whole inventory passed in. HP, attack and defence are cast to
        // int, which drops any fraction. The other stats stay float and are shown with a percent
        // sign.
        int hp = hero.Hp + (int)CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.HP, inventory);
        int attack = hero.Attack + (int)CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Attack, inventory);
        int defence = hero.Defense + (int)CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Defence, inventory);
        float cri = hero.CriticalPercent + CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.CriPercent, inventory);
        float cridmg = hero.CriticalDamage + CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.CriDamage, inventory);
        float crire = hero.CriticalResist + CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.CriResist, inventory);
        float avoid = hero.Avoid + CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Avoid, inventory);
        float acc = hero.Accuracy + CFunc.GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Accuracy, inventory);
        
        HeroInfo.FindChild("000").GetComponent<UILabel>().text = hp.ToString();
        HeroInfo.FindChild("111").GetComponent<UILabel>().text = attack.ToString();
        HeroInfo.FindChild("222").GetComponent<UILabel>().text = defence.ToString();
        HeroInfo.FindChild("333").GetComponent<UILabel>().text = cri.ToString() + "%";
        HeroInfo.FindChild("444").GetComponent<UILabel>().text = cridmg.ToString() + "%";
        HeroInfo.FindChild("555").GetComponent<UILabel>().text = crire.ToString() + "%";
        HeroInfo.FindChild("666").GetComponent<UILabel>().text = avoid.ToString() + "%";
        HeroInfo.FindChild("777").GetComponent<UILabel>().text = acc.ToString() + "%";

        // The mob record for the hero supplies the name, icon, property, star rating and
        // EquipItemCount. EquipItemCount decides how many equip slots are shown.
        MobData.MobInfo mob = MobData.I.GetMobInfo(hero.MobIndex).Value;
        Top.FindChild("name").GetComponent<UILabel>().text = LangData.Get("Text_Level") + CFunc.GetUICM().SelectInfo.MobLevel.ToString() + " " +LangData.Get(mob.Name);
        Transform uicardimaga = Top.FindChild("UICardItem").FindChild("main");
        var sp = (Texture)Resources.Load(CFunc.SetString ("Image/Mon/Mon" + mob.Icon), typeof(Texture));
        uicardimaga.FindChild("Image").GetComponent<UITexture>().mainTexture = sp;
        uicardimaga.FindChild("Property").GetComponent<UISprite>().spriteName = CFunc.GetUIMobPropertyTexture(mob.eProperty);

        uicardimaga.FindChild("Level").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_Level") + hero.MobLevel.ToString();
        // At or above EtcData.MonsterBasicMAXLevel, the Max mark shows and the level text turns
        // red.
        uicardimaga.FindChild("Max").gameObject.SetActive(hero.MobLevel >= EtcData.MonsterBasicMAXLevel);
        if (hero.MobLevel >= EtcData.MonsterBasicMAXLevel)
            uicardimaga.FindChild("Level").FindChild("Label").GetComponent<UILabel>().color = Color.red;

        Transform uicardstar = uicardimaga.FindChild("Stars");
        // There are seven star children, and the first Rating of them are shown. Example: Rating 4
        // shows stars 0 to 3 and hides stars 4 to 6.
        for (int i = 0; i < 7; i++)
        {
            if (i < mob.Rating)
                uicardstar.FindChild(i.ToString()).gameObject.SetActive(true);
            else
                uicardstar.FindChild(i.ToString()).gameObject.SetActive(false);
        }

        // Each slot below EquipItemCount shows the Text_Sticker prompt when its EquipItem field is
        // -1, or else the equipped item's icon and rating star. Slots at or beyond the count are
        // hidden; for example, EquipItemCount 2 hides items[2].
        for (int i = 0; i < 3; i++)
        {
            items[i].GetComponent<UIButton>().isEnabled = true;

            if (mob.EquipItemCount > i)
            {
                if (i == 0)
                {
                    if (CFunc.GetUICM().SelectInfo.EquipItem0 == -1)
                    {
                        items[i].transform.FindChild("Label").gameObject.SetActive(true);
                        items[i].transform.FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_Sticker");
                        items[i].transform.FindChild("info").gameObject.SetActive(false);
                    }
                    else
                    {
                        items[i].transform.FindChild("Label").gameObject.SetActive(false);
                        // GetItem finds the equipped item by account ID. Its Index picks the icon
                        // file and its Rating picks the star sprite.
                        var find = SingletonMono<Managers>.I.UserInfo.GetItem(CFunc.GetUICM().SelectInfo.EquipItem0);
                        items[i].transform.FindChild("info").gameObject.SetActive(true);
                        var sp1 = (Texture)Resources.Load(CFunc.SetString("Image/Item/" + find.Index.ToString() + "_0"), typeof(Texture));
                        items[i].transform.FindChild("info").FindChild("icon").GetComponent<UITexture>().mainTexture = sp1;
                        items[i].transform.FindChild("info").FindChild("Star").GetComponent<UISprite>().spriteName = CFunc.GetItemRaingImgName(find.Rating);
						// MakePixelPerfect resizes the sprite to the size of its new image.
						items[i].transform.FindChild("info").FindChild("Star").GetComponent<UISprite>().MakePixelPerfect();
                    }
                }
                else if (i == 1)
                {
                    if (CFunc.GetUICM().SelectInfo.EquipItem1 == -1)
                    {
                        items[i].transform.FindChild("Label").gameObject.SetActive(true);
                        items[i].transform.FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_Sticker");
                        items[i].transform.FindChild("info").gameObject.SetActive(false);
                    }
                    else
                    {
                        items[i].transform.FindChild("Label").gameObject.SetActive(false);
                        var find = SingletonMono<Managers>.I.UserInfo.GetItem(CFunc.GetUICM().SelectInfo.EquipItem1);
                        items[i].transform.FindChild("info").gameObject.SetActive(true);
                        var sp1 = (Texture)Resources.Load(CFunc.SetString("Image/Item/" + find.Index.ToString() + "_0"), typeof(Texture));
                        items[i].transform.FindChild("info").FindChild("icon").GetComponent<UITexture>().mainTexture = sp1;
                        items[i].transform.FindChild("info").FindChild("Star").GetComponent<UISprite>().spriteName = CFunc.GetItemRaingImgName(find.Rating);
						items[i].transform.FindChild("info").FindChild("Star").GetComponent<UISprite>().MakePixelPerfect();
                    }
                }
                else if (i == 2)
                {
                    if (CFunc.GetUICM().SelectInfo.EquipItem2 == -1)
                    {
                        items[i].transform.FindChild("Label").gameObject.SetActive(true);
                        items[i].transform.FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_Sticker");
                        items[i].transform.FindChild("info").gameObject.SetActive(false);
                    }
                    else
                    {
                        items[i].transform.FindChild("Label").gameObject.SetActive(false);
                        var find = SingletonMono<Managers>.I.UserInfo.GetItem(CFunc.GetUICM().SelectInfo.EquipItem2);
                        items[i].transform.FindChild("info").gameObject.SetActive(true);
                        var sp1 = (Texture)Resources.Load(CFunc.SetString("Image/Item/" + find.Index.ToString() + "_0"), typeof(Texture));
                        items[i].transform.FindChild("info").FindChild("icon").GetComponent<UITexture>().mainTexture = sp1;
                        items[i].transform.FindChild("info").FindChild("Star").GetComponent<UISprite>().spriteName = CFunc.GetItemRaingImgName(find.Rating);
						items[i].transform.FindChild("info").FindChild("Star").GetComponent<UISprite>().MakePixelPerfect();
                    }
                }
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        // Every InitData call rebuilds the list at position 0, including the calls made after
        // filter, sort, equip and unequip changes.
        InitList(0);
    }
    #endregion

    #region 인벤 리스트 부분

    /// <summary>
    /// 리스트 초기화
    /// </summary>
    public void InitList(int pos)
    {
        // Rebuilds TempInventory first, then cuts it into rows of three account IDs. Example: 7
        // items give rows {0,1,2}, {3,4,5} and {6,-1,-1}, and the loop stops once count1 reaches
        // 9. Zero items give no rows, but the scroll view is still restarted.
        SetSort();
        // Cards register in ItemCards again as SetItems fills them, so the entries from the old
        // list are dropped here.
        ItemCards.Clear();
        int count = TempInventory.Count;
        _tItems.Clear();
        int count1 = 0;
        int selRow = 0;
        bool slotOver = false;
        while (count > count1)
        {
            slotOver = false;
            TempItems _t = new TempItems();
            _t.Index = selRow;
            for (int i = 0; i < 3; i++)
            {
                // Once count1 passes the last item, the remaining cells of this final row get -1.
                if (count <= count1)
                    slotOver = true;

                if (!slotOver)
                {
                    if (i == 0)
                        _t.IndexOne = TempInventory[count1].ItemAccountID;

                    else if (i == 1)
                        _t.IndexTwo = TempInventory[count1].ItemAccountID;

                    else if (i == 2)
                        _t.IndexThree = TempInventory[count1].ItemAccountID;
                }
                else
                {
                    if (i == 0)
                        _t.IndexOne = -1;

                    else if (i == 1)
                        _t.IndexTwo = -1;

                    else if (i == 2)
                        _t.IndexThree = -1;
                }
                count1++;
            }

            _tItems.Add(_t);
            selRow++;
        }
        // pos is handed to the dynamic scroll view unchanged. Every call in this class passes 0.
        iList.StartItemData(pos);
    }

    /// <summary>
    /// Rebuilds the list from position 0. SellItemResult uses it after a sale.
    /// </summary>
    public void RefrashList()
    {
        InitList(0);
    }

    void SetSort()
    {
        // Filtering always keeps only items with IsEquip 0, so equipped items never appear in the
        // list. EquipItemResult and UnEquipItemResult flip that flag before redrawing.
        TempInventory.Clear();
        if (eFilter == FilterMode.All)
        {
            for (int i = 0; i < SingletonMono<Managers>.I.UserInfo.Inventory.Count; i++)
            {
                if (SingletonMono<Managers>.I.UserInfo.Inventory[i].IsEquip == 0)
                    TempInventory.Add(SingletonMono<Managers>.I.UserInfo.Inventory[i]);
            }
        }
        else if (eFilter == FilterMode.Attack)
        {
            for (int i = 0; i < SingletonMono<Managers>.I.UserInfo.Inventory.Count; i++)
            {
                if (SingletonMono<Managers>.I.UserInfo.Inventory[i].IsEquip == 0 && SingletonMono<Managers>.I.UserInfo.Inventory[i].Category == EUtil.ItemCategory.AttackRune)
                    TempInventory.Add(SingletonMono<Managers>.I.UserInfo.Inventory[i]);
            }
        }
        else if (eFilter == FilterMode.Defence)
        {
            for (int i = 0; i < SingletonMono<Managers>.I.UserInfo.Inventory.Count; i++)
            {
                if (SingletonMono<Managers>.I.UserInfo.Inventory[i].IsEquip == 0 && SingletonMono<Managers>.I.UserInfo.Inventory[i].Category == EUtil.ItemCategory.DefenceRune)
                    TempInventory.Add(SingletonMono<Managers>.I.UserInfo.Inventory[i]);
            }
        }
        else if (eFilter == FilterMode.HP)
        {
            for (int i = 0; i < SingletonMono<Managers>.I.UserInfo.Inventory.Count; i++)
            {
                if (SingletonMono<Managers>.I.UserInfo.Inventory[i].IsEquip == 0 && SingletonMono<Managers>.I.UserInfo.Inventory[i].Category == EUtil.ItemCategory.HPRune)
                    TempInventory.Add(SingletonMono<Managers>.I.UserInfo.Inventory[i]);
            }
        }
        else if (eFilter == FilterMode.Critical)
        {
            for (int i = 0; i < SingletonMono<Managers>.I.UserInfo.Inventory.Count; i++)
            {
                if (SingletonMono<Managers>.I.UserInfo.Inventory[i].IsEquip == 0 && SingletonMono<Managers>.I.UserInfo.Inventory[i].Category == EUtil.ItemCategory.CriRune)
                    TempInventory.Add(SingletonMono<Managers>.I.UserInfo.Inventory[i]);
            }
        }

        // OrderBy and OrderByDescending are stable, so items with equal Rating keep their
        // inventory order. Both return a new list, which replaces TempInventory.
        if (TempInventory.Count > 0)
        {
            if (IsSortRating)
                TempInventory = TempInventory.OrderByDescending(go => go.Rating).ToList();
            else
                TempInventory = TempInventory.OrderBy(go => go.Rating).ToList();
        }
    }

    /// <summary>
    /// Fills the three cards of one list row, taken from the row's UIItem3.ChildTrans, which must
    /// hold at least three entries. An ID above -1 is looked up with GetItem and drawn, and -1
    /// blanks the cell.
    /// </summary>
    public void ItemSetting(TempItems _t, Transform item)
    {
        Item ItemOne, ItemTwo, ItemThree;
        Transform one, two, three;
        one = item.GetComponent<UIItem3>().ChildTrans[0];
        two = item.GetComponent<UIItem3>().ChildTrans[1];
        three = item.GetComponent<UIItem3>().ChildTrans[2];

        if (_t.IndexOne > -1)
        {
            ItemOne = SingletonMono<Managers>.I.UserInfo.GetItem(_t.IndexOne);
            SetItems(one, ItemOne);
        }
        else
        {
            SetItems(one, null);
        }

        if (_t.IndexTwo > -1)
        {
            ItemTwo = SingletonMono<Managers>.I.UserInfo.GetItem(_t.IndexTwo);
            SetItems(two, ItemTwo);
        }
        else
        {
            SetItems(two, null);
        }

        if (_t.IndexThree > -1)
        {
            ItemThree = SingletonMono<Managers>.I.UserInfo.GetItem(_t.IndexThree);
            SetItems(three, ItemThree);
        }
        else
        {
            SetItems(three, null);
        }
    }

    /// <summary>
    /// A non-null item fills the card, shows what it uses and registers it in ItemCards for tap
    /// selection. Null hides every child of the card and drops it from ItemCards.
    /// </summary>
    private void SetItems(Transform item, Item pItem)
    {
        if(pItem != null)
        {
            // The card's name becomes the item's account ID. OnBtnClick parses it from a button's
            // parent, and SetBg matches it against the name of a tapped collider.
            item.name = pItem.ItemAccountID.ToString();
            EUtil.ItemRating rate = pItem.Rating;
            item.transform.FindChild("Image").gameObject.SetActive(true);
            item.transform.FindChild("Star").gameObject.SetActive(true);
            item.transform.FindChild("Name").gameObject.SetActive(true);
            item.transform.FindChild("line1").gameObject.SetActive(true);
            item.transform.FindChild("line2").gameObject.SetActive(true);
            // All five option lines are hidden first, so a recycled card shows only the lines of
            // its new item.
            for (int i = 0; i < 5; i++)
                item.transform.FindChild(i.ToString()).gameObject.SetActive(false);
            
            item.transform.FindChild("Name").GetComponent<UILabel>().text = LangData.Get(pItem.Name);
            var sp1 = (Texture)Resources.Load(CFunc.SetString("Image/Item/" + pItem.Index.ToString() + "_0"), typeof(Texture));
            item.transform.FindChild("Image").GetComponent<UITexture>().mainTexture = sp1;

            UISprite sp2 = item.transform.FindChild("Star").GetComponent<UISprite>();
            // Each of the four ratings picks its own star sprite. Any other rating leaves the
            // previous sprite name in place.
            if (rate == EUtil.ItemRating.Normal)
            {
                sp2.spriteName = "star_12";
            }
            else if (rate == EUtil.ItemRating.Magic)
            {
                sp2.spriteName = "star_10";
            }
            else if (rate == EUtil.ItemRating.Rare)
            {
                sp2.spriteName = "star_14";
            }
            else if (rate == EUtil.ItemRating.Legend)
            {
                sp2.spriteName = "star_08";
            }
            sp2.MakePixelPerfect();

            // Each fill sets the one listener of the card's buttons, so a recycled card keeps one.
            var on_Click = new EventDelegate();
            on_Click.Set(this, "OnBtnClick");
            EventDelegate.Set(item.transform.FindChild("EquipBtn").GetComponent<UIButton>().onClick, on_Click);
            EventDelegate.Set(item.transform.FindChild("SellBtn").GetComponent<UIButton>().onClick, on_Click);

            string OptionString = string.Empty;

            // Active options write lines "0" upward, while passive options start at line "2". With
            // two active options, the passive ones take lines "2" to "4".
            for (int i = 0; i < pItem.AbilitySets.Count; i++)
            {
                item.transform.FindChild(i.ToString()).gameObject.SetActive(true);

                OptionString = CFunc.ItemRateColor(pItem.AbilitySets[i].Rarity);
                string resultStr = string.Empty;

                // A line gets a percent sign when its AddType is PercentInc or its stat is one of
                // the five rate stats. Example: an Attack option with value 15 and type Plus
                // prints the rarity prefix, the ability text and +15, while Avoid with value 3
                // prints +3%.
                if (pItem.AbilitySets[i].AddType == EUtil.ItemAddType.PercentInc ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.Accuracy ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.Avoid ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.CriDamage ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.CriPercent ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.CriResist)
                {
                    resultStr = string.Format("{0}{1} +{2}%", OptionString, CFunc.GetItemAbility(pItem.AbilitySets[i].StatCategory), pItem.AbilitySets[i].AddValue);
                }
                else
                {
                    resultStr = string.Format("{0}{1} +{2}", OptionString, CFunc.GetItemAbility(pItem.AbilitySets[i].StatCategory), pItem.AbilitySets[i].AddValue);
                }
                item.transform.FindChild(i.ToString()).GetComponent<UILabel>().text = resultStr;
            }

            for (int i = 0; i < pItem.PassiveAbilitySets.Count; i++)
            {
                item.transform.FindChild((i + 2).ToString()).gameObject.SetActive(true);
                OptionString = CFunc.ItemRateColor(pItem.PassiveAbilitySets[i].Rarity);
                string resultStr2 = string.Empty;
                string temp = string.Empty;

                if (pItem.PassiveAbilitySets[i].AddType == EUtil.ItemAddType.PercentInc ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.Accuracy ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.Avoid ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.CriDamage ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.CriPercent ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.CriResist)
                {
                    temp = string.Format("{0}{1} +{2}%", OptionString, CFunc.GetItemAbility(pItem.PassiveAbilitySets[i].StatCategory), pItem.PassiveAbilitySets[i].AddValue);
                }
                else
                {
                    temp = string.Format("{0}{1} +{2}", OptionString, CFunc.GetItemAbility(pItem.PassiveAbilitySets[i].StatCategory), pItem.PassiveAbilitySets[i].AddValue);
                }
                item.transform.FindChild((i + 2).ToString()).GetComponent<UILabel>().text = temp;
            }

            // Resets the background, since a previous SetBg may have given this card the selected
            // look, item_box_01.
            item.transform.FindChild("Bg0").GetComponent<UISprite>().spriteName = "item_box";
            ItemCards.Add(item.gameObject);
        }
        else
        {
            // The -1 name marks the card as empty. Its item parts are hidden, and it is removed
            // from ItemCards so SetBg no longer considers it.
            item.name = "-1";
            ItemCards.RemoveAll(card => card == item.gameObject);
            item.transform.FindChild("Bg0").GetComponent<UISprite>().spriteName = "item_box_02";
            item.transform.FindChild("Image").gameObject.SetActive(false);
            item.transform.FindChild("New").gameObject.SetActive(false);
            item.transform.FindChild("Star").gameObject.SetActive(false);
            item.transform.FindChild("Name").gameObject.SetActive(false);
            item.transform.FindChild("0").gameObject.SetActive(false);
            item.transform.FindChild("1").gameObject.SetActive(false);
            item.transform.FindChild("2").gameObject.SetActive(false);
            item.transform.FindChild("3").gameObject.SetActive(false);
            item.transform.FindChild("4").gameObject.SetActive(false);
            item.transform.FindChild("line1").gameObject.SetActive(false);
            item.transform.FindChild("line2").gameObject.SetActive(false);
        }
    }

    public void OnBtnItemClick()
    {
    }
    #endregion

    /// <summary>
    /// Shared handler for the card EquipBtn and SellBtn wired in SetItems and for other buttons,
    /// told apart by UIButton.current's name. It first closes the info panels and cancels equip
    /// mode, so pressing any of these buttons abandons a pending slot choice.
    /// </summary>
    public void OnBtnClick()
    {
        ItemInfo(false);
        UIItemDescPopup.SetActive(false);
        Arrwos.SetActive(false);

        iMode = ItemMode.None;

        if (UIButton.current.name.Equals("EquipBtn"))    //장착
        {
            // The button's parent is the card, whose name SetItems set to the item's account ID.
            SelectItem = int.Parse(UIButton.current.transform.parent.gameObject.name);
            iMode = ItemMode.ItemEquip;
            MobData.MobInfo mob = MobData.I.GetMobInfo(CFunc.GetUICM().SelectInfo.MobIndex).Value;

            Arrwos.SetActive(true);

            // Arrows show over as many slots as the mob can equip. For a count outside 1 to 3, the
            // arrow root shows and its children are left as they were.
            if (mob.EquipItemCount == 1)
            {
                Arrwos.transform.FindChild("0").gameObject.SetActive(true);
                Arrwos.transform.FindChild("1").gameObject.SetActive(false);
                Arrwos.transform.FindChild("2").gameObject.SetActive(false);
            }
            else if (mob.EquipItemCount == 2)
            {
                Arrwos.transform.FindChild("0").gameObject.SetActive(true);
                Arrwos.transform.FindChild("1").gameObject.SetActive(true);
                Arrwos.transform.FindChild("2").gameObject.SetActive(false);
            }
            else if (mob.EquipItemCount == 3)
            {
                Arrwos.transform.FindChild("0").gameObject.SetActive(true);
                Arrwos.transform.FindChild("1").gameObject.SetActive(true);
                Arrwos.transform.FindChild("2").gameObject.SetActive(true);
            }
        }
        else if (UIButton.current.name.Equals("UnEquipBtn"))    //장착해제
        {
            // With no selected slot, only an information popup appears and nothing is sent.
            if (SelectSlotNum == -1)
            { 
                PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_434"), (result) => { return; });
                return;
            }

            // The confirm popup shows EtcData.UnequipCost. SelectSlotNum is read when the player
            // answers, not when the popup opens, and the slot's current EquipItem value is sent as
            // the item.
            PopupManager.P.ShowPopup(EUtil.MoneyType.Ohoo, EtcData.UnequipCost, EUtil.PopupID.SellItem, LangData.Get("Text_Sticker"), LangData.Get("Text_435"), delegate(bool result)
            {
                if (result == true)
                {
                    int eind = -1;

                    if (SelectSlotNum == 0)
                    {
                        eind = CFunc.GetUICM().SelectInfo.EquipItem0;
                    }
                    else if (SelectSlotNum == 1)
                    {
                        eind = CFunc.GetUICM().SelectInfo.EquipItem1;
                    }
                    else if (SelectSlotNum == 2)
                    {
                        eind = CFunc.GetUICM().SelectInfo.EquipItem2;
                    }
                    SingletonMono<Managers>.I.Web.SendUnEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, SelectSlotNum, eind);
                }
            });
        }
        else if (UIButton.current.name.Equals("SellBtn"))    //판매
        {
            // An empty card's name is -1, which leads to the select-an-item popup instead of a
            // sale.
            SelectItem = int.Parse(UIButton.current.transform.parent.gameObject.name);
            if (SelectItem == -1)
            { 
                PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.SelectItem, LangData.Get("Text_Sticker"), LangData.Get("Text_430"), (result) => { return; });
                return;
            }

            PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.SellItem, LangData.Get("Text_Sticker"), LangData.Get("Text_438"), delegate(bool result)
            {
                if (result == true)
                {
                    // SelectItem is read when the player answers Yes, so the item sold is whatever
                    // SelectItem holds at that moment.
                    SingletonMono<Managers>.I.Web.SendSellheroitem(SelectItem);
                }
            });
        }
        else if (UIButton.current.gameObject.name.Equals("tipBtn"))
        {
            // Opens the tutorial description popup, passing 9 and the pressed button.
            UITutorialDescPopup.SetActive(true, 9, UIButton.current.gameObject);
        }
    }

    /// <summary>
    /// Applies a completed sale. It reports plusGold through Text_439, clears the selection,
    /// removes the item from the local inventory, refreshes the HUD totals and rebuilds the list.
    /// </summary>
    public void SellItemResult(int SellItemIndex, int plusGold)
    {

        PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.SellItem, LangData.Get("Text_Sticker"), string.Format(LangData.Get("Text_439"), plusGold), (result) => { return; });
        SelectItem = -1;
        SettingUnEquipBtn();

        SingletonMono<Managers>.I.UserInfo.DeleteItem(SellItemIndex);
        CFunc.GetHUDC().TopInfos.SetValueUpdate();

		RefrashList();
    }

    /// <summary>
    /// Applies a completed equip to the hero found by MobAccountID. It stores EquipItem in slot
    /// EquipPos (0 to 2; any other value changes no slot), marks the item as equipped and deletes
    /// DelItem locally unless it is -1. InitData then redraws the stats, slots and list.
    /// </summary>
    public void EquipItemResult(int MobAccountID, int EquipPos, int EquipItem, int DelItem)
    {
        SelectItem = -1;
        Arrwos.SetActive(false);
        iMode = ItemMode.None;

        UserManager.HeroInfo hero = SingletonMono<Managers>.I.UserInfo.GetHero(MobAccountID);

        if (EquipPos == 0)
        {
            hero.EquipItem0 = EquipItem;
        }
        else if (EquipPos == 1)
        {
            hero.EquipItem1 = EquipItem;
        }
        else if (EquipPos == 2)
        {
            hero.EquipItem2 = EquipItem;
        }

        // Setting IsEquip to 1 is what keeps this item out of the list that InitData rebuilds.
        SingletonMono<Managers>.I.UserInfo.GetItem(EquipItem).IsEquip = 1;
        if (DelItem != -1)
        {
            SingletonMono<Managers>.I.UserInfo.DeleteItem(DelItem);
        }

        SettingUnEquipBtn();
        InitData();
    }

    /// <summary>
    /// Reverses an equip. The slot goes back to -1 and the item's IsEquip to 0, so the item returns
    /// to the list, and both selections are cleared.
    /// </summary>
    public void UnEquipItemResult(int MobAccountID, int EquipPos, int UnEquipItem, int Ohoo)
    {
        SelectItem = -1;
        SelectSlotNum = -1;
        UserManager.HeroInfo hero = SingletonMono<Managers>.I.UserInfo.GetHero(MobAccountID);

        if (EquipPos == 0)
        {
            hero.EquipItem0 = -1;
        }
        else if (EquipPos == 1)
        {
            hero.EquipItem1 = -1;
        }
        else if (EquipPos == 2)
        {
            hero.EquipItem2 = -1;
        }
        SingletonMono<Managers>.I.UserInfo.GetItem(UnEquipItem).IsEquip = 0;

        SettingUnEquipBtn();
        // Unless a slot object is named None, every slot gets the plain sprite.
        ItemBgImage("None");

        InitData();
    }

    /// <summary>
    /// 장착되어 있는 아이템 선택, 아이템 정보 출력
    /// </summary>
    public void OnEquipSlotClick()
    {
        // Each slot button follows the same pattern with its own index. In equip mode, Yes sends
        // SelectItem to that slot, asking Text_432 for an empty slot and Text_433 for an occupied
        // one, and No leaves equip mode. Otherwise an occupied slot shows its item info and
        // becomes the slot selected for unequipping, while an empty slot closes the info panel.
        UIItemDescPopup.SetActive(false);

        if (UIButton.current.name.Equals("Equip0"))
        {
            // iMode stays ItemEquip while the request is pending, until EquipItemResult or a No
            // answer resets it.
            if (iMode == ItemMode.ItemEquip)
            {
                if (CFunc.GetUICM().SelectInfo.EquipItem0 == -1)
                {
                    PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_432"), delegate(bool result)
                                                {
                                                    if (result == true)
                                                    {
                                                        SingletonMono<Managers>.I.Web.SendEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, 0, SelectItem);
                                                    }
                                                    else
                                                    {
                                                        Arrwos.SetActive(false);
                                                        iMode = ItemMode.None;//장착 안했을 경우
                                                    }
                                                });
                }
                else
                {
                    PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_433"), delegate(bool result)
                                                {
                                                    if (result == true)
                                                    {
                                                        SingletonMono<Managers>.I.Web.SendEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, 0, SelectItem);
                                                    }
                                                    else
                                                    {
                                                        Arrwos.SetActive(false);
                                                        iMode = ItemMode.None;//장착 안했을 경우
                                                    }
                                                });
                }
            }
            else if (iMode == ItemMode.None)
            {
                // Tapping the same occupied slot again closes the panel, because ItemInfo toggles
                // on a repeated account ID. SelectSlotNum and the highlight stay set.
                if (CFunc.GetUICM().SelectInfo.EquipItem0 >= 0)
                {
                    Item find = SingletonMono<Managers>.I.UserInfo.GetItem(CFunc.GetUICM().SelectInfo.EquipItem0);
                    ItemInfo(true, UIButton.current.gameObject, find);

                    SelectSlotNum = 0;
                    ItemBgImage("Equip" + SelectSlotNum.ToString());
                }
                else
                {
                    ClickItem = -1;
                    popupItemInfo.gameObject.SetActive(false);
                }
            }
        }
        else if (UIButton.current.name.Equals("Equip1"))
        {
            if (iMode == ItemMode.ItemEquip)
            {
                if (CFunc.GetUICM().SelectInfo.EquipItem1 == -1)
                {
                    PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_432"), delegate(bool result)
                                                {
                                                    if (result == true)
                                                    {
                                                        SingletonMono<Managers>.I.Web.SendEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, 1, SelectItem);
                                                    }
                                                    else
                                                    {
                                                        Arrwos.SetActive(false);
                                                        iMode = ItemMode.None;//장착 안했을 경우
                                                    }
                                                });
                }
                else
                {
                    PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_433"), delegate(bool result)
                                                {
                                                    if (result == true)
                                                    {
                                                        SingletonMono<Managers>.I.Web.SendEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, 1, SelectItem);
                                                    }
                                                    else
                                                    {
                                                        Arrwos.SetActive(false);
                                                        iMode = ItemMode.None;//장착 안했을 경우
                                                    }
                                                });
                }
            }
            else if (iMode == ItemMode.None)
            {
                if (CFunc.GetUICM().SelectInfo.EquipItem1 >= 0)
                {
                    Item find = SingletonMono<Managers>.I.UserInfo.GetItem(CFunc.GetUICM().SelectInfo.EquipItem1);
                    ItemInfo(true, UIButton.current.gameObject, find);

                    SelectSlotNum = 1;
                    ItemBgImage("Equip" + SelectSlotNum.ToString());
                }
                else
                {
                    ClickItem = -1;
                    popupItemInfo.gameObject.SetActive(false);
                }
            }
        }
        else if (UIButton.current.name.Equals("Equip2"))
        {
            if (iMode == ItemMode.ItemEquip)
            {
                if (CFunc.GetUICM().SelectInfo.EquipItem2 == -1)
                {
                    PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_432"), delegate(bool result)
                                                {
                                                    if (result == true)
                                                    {
                                                        SingletonMono<Managers>.I.Web.SendEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, 2, SelectItem);
                                                    }
                                                    else
                                                    {
                                                        Arrwos.SetActive(false);
                                                        iMode = ItemMode.None;//장착 안했을 경우
                                                    }
                                                });
                }
                else
                {
                    PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.EquipItem, LangData.Get("Text_Sticker"), LangData.Get("Text_433"), delegate(bool result)
                                                {
                                                    if (result == true)
                                                    {
                                                        SingletonMono<Managers>.I.Web.SendEquipheroitem(CFunc.GetUICM().SelectInfo.MobAccountID, 2, SelectItem);
                                                    }
                                                    else
                                                    {
                                                        Arrwos.SetActive(false);
                                                        iMode = ItemMode.None;//장착 안했을 경우
                                                    }
                                                });
                }
            }
            else if (iMode == ItemMode.None)
            {
                if (CFunc.GetUICM().SelectInfo.EquipItem2 >= 0)
                {
                    Item find = SingletonMono<Managers>.I.UserInfo.GetItem(CFunc.GetUICM().SelectInfo.EquipItem2);
                    ItemInfo(true, UIButton.current.gameObject, find);

                    SelectSlotNum = 2;
                    ItemBgImage("Equip" + SelectSlotNum.ToString());
                }
                else
                {
                    ClickItem = -1;
                    popupItemInfo.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 필터 선택
    /// </summary>
    public void OnSortBtnClick()
    {
        // Any filter button cancels equip mode and closes the info panels before the filter
        // changes.
        Arrwos.SetActive(false);
        iMode = ItemMode.None;

        ItemInfo(false);
        UIItemDescPopup.SetActive(false);

        if (UIButton.current.name.Equals("allB"))
        {
            SelectItem = -1;
            // InitData recomputes the hero panel as well as rebuilding the list for the new filter
            // from position 0.
            eFilter = FilterMode.All;
            InitData();
            // The pressed button is disabled, which marks it as the current filter.
            BtnsSelectImage(UIButton.current.name);
        }
        else if (UIButton.current.name.Equals("AttackB"))
        {
            SelectItem = -1;
            eFilter = FilterMode.Attack;
            InitData();
            BtnsSelectImage(UIButton.current.name);
        }
        else if (UIButton.current.name.Equals("DefenceB"))
        {
            SelectItem = -1;
            eFilter = FilterMode.Defence;
            InitData();
            BtnsSelectImage(UIButton.current.name);
        }
        else if (UIButton.current.name.Equals("HpB"))
        {
            SelectItem = -1;
            eFilter = FilterMode.HP;
            InitData();
            BtnsSelectImage(UIButton.current.name);
        }
        else if (UIButton.current.name.Equals("CriB"))
        {
            SelectItem = -1;
            eFilter = FilterMode.Critical;
            InitData();
            BtnsSelectImage(UIButton.current.name);
        }
    }

    /// <summary>
    /// 아이템 팝업 정보 
    /// </summary>
    /// <param name="isVisible"></param>
    /// <param name="target"></param>
    /// <param name="pItem"></param>
    public void ItemInfo(bool isVisible, GameObject target = null, Item pItem = null)
    {
        // With isVisible true, this opens the panel for pItem, or closes it if it already shows
        // that item. With false, it closes the panel and clears ClickItem.
        if (isVisible == true)
        {
            popupItemInfo.gameObject.SetActive(true);

            // A null item leaves the panel open with whatever text it last held.
            if (pItem == null)
            {
                return;
            }

            // 동일 아이템 클릭시
            if (ClickItem == pItem.ItemAccountID)
            {
                UIItemDescPopup.SetActive(false);
                popupItemInfo.gameObject.SetActive(false);
                ClickItem = -1;
                return;
            }

            ClickItem = pItem.ItemAccountID;
            string s = LangData.Get(pItem.Name);
            // Line breaks in the localized name become spaces, so the name shows on a single line.
            s = s.Replace("\n", " ");

            popupItemInfo.FindChild("Label").GetComponent<UILabel>().text = s;
            string OptionString = string.Empty;

            for (int i = 0; i < pItem.AbilitySets.Count; i++)
            {
                string temp = CFunc.ItemRateColor(pItem.AbilitySets[i].Rarity);

                if (pItem.AbilitySets[i].AddType == EUtil.ItemAddType.PercentInc ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.Accuracy ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.Avoid ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.CriDamage ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.CriPercent ||
                    pItem.AbilitySets[i].StatCategory == EUtil.ItemAbility.CriResist)
                {
                    OptionString += string.Format("{0}{1} +{2}%", temp, CFunc.GetItemAbility(pItem.AbilitySets[i].StatCategory), pItem.AbilitySets[i].AddValue);
                }
                else
                {
                    OptionString += string.Format("{0}{1} +{2}", temp, CFunc.GetItemAbility(pItem.AbilitySets[i].StatCategory), pItem.AbilitySets[i].AddValue);
                }
                // Every active line ends with a newline, while passive lines are joined without a
                // trailing one. Example: one active and two passive options give A, newline, P1,
                // newline, P2. An item with no passive options ends with a newline.
                OptionString += "\n";
            }

            for (int i = 0; i < pItem.PassiveAbilitySets.Count; i++)
            {
                string temp = CFunc.ItemRateColor(pItem.PassiveAbilitySets[i].Rarity);

                if (pItem.PassiveAbilitySets[i].AddType == EUtil.ItemAddType.PercentInc ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.Accuracy ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.Avoid ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.CriDamage ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.CriPercent ||
                    pItem.PassiveAbilitySets[i].StatCategory == EUtil.ItemAbility.CriResist)
                {
                    OptionString += string.Format("{0}{1} +{2}%", temp, CFunc.GetItemAbility(pItem.PassiveAbilitySets[i].StatCategory), pItem.PassiveAbilitySets[i].AddValue);
                }
                else
                {
                    OptionString += string.Format("{0}{1} +{2}", temp, CFunc.GetItemAbility(pItem.PassiveAbilitySets[i].StatCategory), pItem.PassiveAbilitySets[i].AddValue);
                }
                if (i < (pItem.PassiveAbilitySets.Count - 1))
                {
                    OptionString += "\n";
                }
            }
            popupItemInfo.FindChild("Label1").GetComponent<UILabel>().text = OptionString;

            // The description popup is placed below target.
            UIItemDescPopup.SetActive(true, target, UIItemDescPopup.PosDir.Down);
        }
        else
        {
            UIItemDescPopup.SetActive(false);
            popupItemInfo.gameObject.SetActive(false);
            ClickItem = -1;
        }
    }

    /// <summary>
    /// Disables the button whose name equals szName and enables the rest. If no name matches, every
    /// button stays enabled.
    /// </summary>
    private void BtnsSelectImage(string szName)
    {
        if (BottonBtns == null)
        {
            return;
        }

        for (int i = 0; i < BottonBtns.Length; i++)
        {
            var ipair = BottonBtns[i];

            if (szName.Equals(ipair.name))
            {
                ipair.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                ipair.GetComponent<UIButton>().isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Flips the rating order and turns the arrow to 0 degrees for descending or 180 for ascending.
    /// It then rebuilds through InitData, leaving SelectItem and any open info panel as they are.
    /// </summary>
    public void OnRatingBtn()
    {
        Arrwos.SetActive(false);
        iMode = ItemMode.None;

        IsSortRating = !IsSortRating;
        if (IsSortRating)
        {
            UIButton.current.transform.FindChild("arrow").localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            UIButton.current.transform.FindChild("arrow").localRotation = Quaternion.Euler(0, 0, 180);
        }

        InitData();
    }
    
    /// <summary>
    /// Highlights the registered card whose name equals the tapped name. Only that card shows
    /// EquipBtn, SellBtn and the item_box_01 background, and its stat gains are previewed.
    /// Destroyed cards are skipped by Unity's null check.
    /// </summary>
    private void SetBg(string name)
    {
        if (ItemCards == null)
        {
            return;
        }

        for (int i = 0; i < ItemCards.Count; i++)
        {
            var item = ItemCards[i];
           
            if (item)
            {
                if (item.name.Equals(name))
                {
                    item.transform.FindChild("EquipBtn").gameObject.SetActive(true);
                    item.transform.FindChild("SellBtn").gameObject.SetActive(true);
                    item.transform.FindChild("Bg0").GetComponent<UISprite>().spriteName = "item_box_01";
                    // name is an account ID here, because only cards filled by SetItems are
                    // registered in ItemCards.
                    SetSelectValue(int.Parse(name));
                }
                else
                {
                    item.transform.FindChild("EquipBtn").gameObject.SetActive(false);
                    item.transform.FindChild("SellBtn").gameObject.SetActive(false);
                    item.transform.FindChild("Bg0").GetComponent<UISprite>().spriteName = "item_box";
                }
            }
        }
    }

    /// <summary>
    /// Shows in labels "00" to "77" what the tapped item alone would add to the hero. It uses this
    /// class's GetAddValueFromHeroItem, not the CFunc version used for the totals, and a gain of
    /// zero or less leaves the label blank. Example: hero Attack 200 and an item with Attack
    /// PercentInc 10 gives +20.
    /// </summary>
    private void SetSelectValue(int itemAccount)
    {
        // hero 정보 
        UserManager.HeroInfo hero = CFunc.GetUICM().SelectInfo;
        // item 장착중인 item 정보
        Item item = SingletonMono<Managers>.I.UserInfo.GetItem(itemAccount);

        // 오버롭
        int osHp = (int)GetAddValueFromHeroItem(hero, EUtil.ItemAbility.HP, item);
        // The int cast truncates, as it does for HP. Attack 333 with a 10 percent option gives
        // 33.3, which is shown as +33.
        int osAttack = (int)GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Attack, item);
        int osDefence = (int)GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Defence, item);
        float osCri = GetAddValueFromHeroItem(hero, EUtil.ItemAbility.CriPercent, item);
        float osCridmg = GetAddValueFromHeroItem(hero, EUtil.ItemAbility.CriDamage, item);
        float osCrire = GetAddValueFromHeroItem(hero, EUtil.ItemAbility.CriResist, item);
        float osAvoid = GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Avoid, item);
        float osAcc = GetAddValueFromHeroItem(hero, EUtil.ItemAbility.Accuracy, item);

        
        HeroInfo.FindChild("00").GetComponent<UILabel>().text = osHp > 0 ? string.Format("+{0}", osHp) : string.Empty;
        HeroInfo.FindChild("11").GetComponent<UILabel>().text = osAttack > 0 ? string.Format("+{0}", osAttack) : string.Empty;
        HeroInfo.FindChild("22").GetComponent<UILabel>().text = osDefence > 0 ? string.Format("+{0}", osDefence) : string.Empty;
        HeroInfo.FindChild("33").GetComponent<UILabel>().text = osCri > 0 ? string.Format("+{0}%", osCri) : string.Empty;
        HeroInfo.FindChild("44").GetComponent<UILabel>().text = osCridmg > 0 ? string.Format("+{0}%", osCridmg) : string.Empty;
        HeroInfo.FindChild("55").GetComponent<UILabel>().text = osCrire > 0 ? string.Format("+{0}%", osCrire) : string.Empty;
        HeroInfo.FindChild("66").GetComponent<UILabel>().text = osAvoid > 0 ? string.Format("+{0}%", osAvoid) : string.Empty;
        HeroInfo.FindChild("77").GetComponent<UILabel>().text = osAcc > 0 ? string.Format("+{0}%", osAcc) : string.Empty;
    }

    /// <summary>
    /// 선택한 영웅의 스텟에서 선택된 아이템으로 인한 증가량 반환한다.
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="abilityType"></param>
    /// <param name="item"></param>
    public float GetAddValueFromHeroItem(UserManager.HeroInfo hero, EUtil.ItemAbility abilityType, Item item)
    {
        // Sums the matching active and passive options of one item. For HP, Attack and Defence,
        // Plus adds AddValue and PercentInc adds that percent of the hero's base stat; other
        // AddTypes add nothing. For the five rate stats, AddValue is added whatever the AddType. A
        // null item gives 0.
        if (item == null)
            return 0;

        float stat = 0;
        // Only the HP, Attack and Defence bases are used below, by PercentInc options. An ability
        // outside these eight leaves stat at 0.
        switch (abilityType)
        {
            case EUtil.ItemAbility.HP: stat = hero.Hp; break;
            case EUtil.ItemAbility.Attack: stat = hero.Attack; break;
            case EUtil.ItemAbility.Defence: stat = hero.Defense; break;
            case EUtil.ItemAbility.CriPercent: stat = hero.CriticalPercent; break;
            case EUtil.ItemAbility.CriDamage: stat = hero.CriticalDamage; break;
            case EUtil.ItemAbility.CriResist: stat = hero.CriticalResist; break;
            case EUtil.ItemAbility.Avoid: stat = hero.Avoid; break;
            case EUtil.ItemAbility.Accuracy: stat = hero.Accuracy; break;
        }

        var value = 0f;

        for (int i = 0; i < item.AbilitySets.Count; i++)
        {
            var _ability = item.AbilitySets[i];

            if (_ability.StatCategory == abilityType)
            {
                if (abilityType == EUtil.ItemAbility.HP || abilityType == EUtil.ItemAbility.Attack || abilityType == EUtil.ItemAbility.Defence)
                {
                    // Example: a Defence base of 80 with a Plus 12 option and a PercentInc 25
                    // option gives 12 + 20 = 32.
                    if (_ability.AddType == EUtil.ItemAddType.Plus)
                    { value += _ability.AddValue; }
                    else if (_ability.AddType == EUtil.ItemAddType.PercentInc)
                    { value += (stat * _ability.AddValue) / 100f; }
                }
                else
                {
                    value += _ability.AddValue;
                }
            }
        }

        // Passive options follow the same rules, so an item with both kinds of option on one stat
        // counts them all.
        for (int i = 0; i < item.PassiveAbilitySets.Count; i++)
        {
            var _ability = item.PassiveAbilitySets[i];

            if (_ability.StatCategory == abilityType)
            {
                if (abilityType == EUtil.ItemAbility.HP || abilityType == EUtil.ItemAbility.Attack || abilityType == EUtil.ItemAbility.Defence)
                {
                    if (_ability.AddType == EUtil.ItemAddType.Plus)
                    { value += _ability.AddValue; }
                    else if (_ability.AddType == EUtil.ItemAddType.PercentInc)
                    { value += (stat * _ability.AddValue) / 100f; }
                }
                else
                {
                    value += _ability.AddValue;
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Gives the slot whose object name equals name the item_Slot01 look, on both its normal sprite
    /// and its Background, and gives every other slot item_Slot00. A name that matches no slot
    /// clears all highlights.
    /// </summary>
    private void ItemBgImage(string name)
    {
        for (int jj = 0; jj < items.Length; jj++)
        {
            if (items[jj].gameObject.name.Equals(name))
            {
                items[jj].normalSprite = "item_Slot01";
                items[jj].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "item_Slot01";
            }
            else
            {
                items[jj].normalSprite = "item_Slot00";
                items[jj].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "item_Slot00";
            }
        }
    }
}
