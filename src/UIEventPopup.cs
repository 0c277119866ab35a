/*
 * Shows an event popup with two tabs: a list of event notices with a detail pane, and a four-week
 * daily attendance calendar of 28 reward slots. A static SetActive call creates the single
 * instance from a Resources prefab and stores the tab mode. Start then builds the notice list,
 * fills the detail pane for the first listed event, applies the tab mode and fills the calendar.
 * Each notice item is named after its event index, and the click handler and SelectBg parse that
 * name back. When a daily gift was just received, today's slot plays a check animation, and the
 * tween's finish callback, found by method name, marks the slot.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIEventPopup : MonoBehaviour
{
    /// <summary>
    /// Chooses which tab SetMode shows. Static SetActive writes it before Start runs, so the first
    /// SetMode call already uses the caller's choice.
    /// </summary>
    public enum NoticeEventType
    {
        Main,
        Daily,
    }

    private NoticeEventType eEventMode;
    /// <summary>
    /// The single live instance. OnEnable sets it and OnDisable clears it, so it is null whenever
    /// no popup is enabled.
    /// </summary>
    private static UIEventPopup s_inst = null;
    /// <summary>
    /// The check animation playing on today's slot. Only one is tracked, and
    /// EndRecvDailyEventEffect destroys it.
    /// </summary>
    private GameObject EventCheckAni;
    /// <summary>
    /// On first access, instantiates the prefab and attaches it under the UI root. The getter never
    /// assigns s_inst itself; it returns whatever OnEnable stored when the new object was enabled.
    /// </summary>
    private static UIEventPopup Inst
    {
        get
        {
            if (s_inst == null)
            {
                GameObject prefab = (GameObject)Instantiate(Resources.Load("UI/UIEventPopup", typeof(GameObject)), Vector3.zero, Quaternion.identity);
                prefab.name = "UIEventPopup";
                CFunc.UIChildAttach(prefab);
                prefab.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                prefab.gameObject.transform.localScale = Vector3.one;
            }
            return s_inst;
        }
    }

    public UIButton NoticeTab;
    public UIButton DailyTab;
    public Transform tNotice;
    public Transform tDaily;

    public UIPanel pPanel;
    UIScrollView pView;

    private UIGrid _listGrid;
    /// <summary>
    /// The event index last opened by a click. It starts at -1 and InitData does not set it, so the
    /// first click on any item rebuilds the detail pane, even for the preselected item.
    /// </summary>
    private int SelectIndex = -1;
    public UIScrollBar scrollbar;
    void OnEnable()
    {
        s_inst = this;
    }
    void OnDisable()
    {
        s_inst = null;
    }

    /// <summary>
    /// Clears the notice list. Unity's Destroy is deferred to the end of the frame, so the old
    /// items stay under the grid until then.
    /// </summary>
    void AllDelete()
    {
        if (_listGrid)
        {
            foreach (Transform child in _listGrid.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }
    void Delete()
    {
        Destroy(this.gameObject);
    }
    void Start()
    {
        // Both lookups must run before InitData, which fills this grid and links each item to
        // pView.
        _listGrid = pPanel.GetComponentInChildren<UIGrid>();
        pView = pPanel.GetComponent<UIScrollView>();

        // InitData builds the list and applies the tab first. InitString then fills the calendar
        // and may start today's check animation.
        InitData();
        InitString();
    }
    void InitString()
    {
        Managers.I.Sound.EffectSoundPlay(CM_SOUND.SFX_Popup);

        transform.FindChild("DailyEventTitle").GetComponent<UILabel>().text = LangData.Get("Text_942");
        NoticeTab.transform.FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_178");
        DailyTab.transform.FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_942");
        transform.FindChild("CloseBtn").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_48");

        tDaily.FindChild("Label1").GetComponent<UILabel>().text = LangData.Get("Text_938");
        tDaily.FindChild("Label2").GetComponent<UILabel>().text = LangData.Get("Text_939");
        tDaily.FindChild("Label3").GetComponent<UILabel>().text = LangData.Get("Text_940");
        tDaily.FindChild("Label4").GetComponent<UILabel>().text = LangData.Get("Text_941");

        // Four week rows of seven slots each. Slot nIndex = i * 7 + j uses the same numbering as
        // DailyEventDay, so week row 2, column 3 is day index 17.
        for (int i = 0; i < 4; i++)
        {
            Transform tWeek = tDaily.FindChild(string.Format("Week{0}", i));
            tWeek.FindChild("Label").GetComponent<UILabel>().text = string.Format(LangData.Get("Text_946"), i + 1);

            for (int j = 0; j < 7; j++)
            {
                int nIndex = i * 7 + j;

                UserManager.RewardItem rInfo = DailyEventRewardData.I.GetRewardItem(nIndex);

                // The icon path uses the reward type's integer value.
                string rewardImgPath = string.Format("Image/RewardIcon/{0}", (int)rInfo.rType);
                Texture rewardImg = Resources.Load(rewardImgPath, typeof(Texture)) as Texture;

                Transform tReward = tWeek.FindChild(string.Format("Reward{0}", j));
                UIInfoListener ie = tReward.GetComponent<UIInfoListener>();
                if (ie == null)
                {
                    ie = tReward.gameObject.AddComponent<UIInfoListener>();
                }
                ie.name = string.Format("{0} x {1}", CFunc.GetRewardText(rInfo.rType), rInfo.Value);
                // The first and last columns get Left and Right positions; columns 1 to 5 keep the
                // listener's existing pos.
                if (j == 0)
                {
                    ie.pos = UIInfoListener.Pos.Left;
                }
                else if (j == 6)
                {
                    ie.pos = UIInfoListener.Pos.Right;
                }
                    

                UITexture uiTexture = tReward.FindChild("Texture").GetComponent<UITexture>();
                uiTexture.mainTexture = rewardImg;
                uiTexture.MakePixelPerfect();
                // MakePixelPerfect sizes the widget to its texture. Icons wider or taller than 55
                // pixels are then shrunk to 90 percent.
                if (uiTexture.width > 55 || uiTexture.height > 55)
                {
                    uiTexture.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
                
                // A gift was just received: earlier days are checked, today's slot starts
                // unchecked and gets the animation, and later days stay unchecked. For example,
                // DailyEventDay 9 checks slots 0 to 8 and animates slot 9.
                if (Managers.I.UserInfo.RecvDailyEventGift)
                {
                    if(nIndex < Managers.I.UserInfo.DailyEventDay)
                    {
                        tReward.FindChild("Check").gameObject.SetActive(true);
                        tReward.FindChild("Check").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_532");
                    }
                    else if(nIndex == Managers.I.UserInfo.DailyEventDay)
                    {
                        tReward.FindChild("Check").gameObject.SetActive(false);
                        tReward.FindChild("Check").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_532");

                        StartCoroutine(StartRecvDailyEventEffect(tReward));                        
                    }
                    else
                    {
                        tReward.FindChild("Check").gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Otherwise every slot up to and including DailyEventDay is checked, with no
                    // animation.
                    tReward.FindChild("Check").gameObject.SetActive(nIndex <= Managers.I.UserInfo.DailyEventDay);
                    tReward.FindChild("Check").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_532");
                }

                // Gold and Ohoo amounts show as a bare number; every other reward type gets an x
                // prefix, as in x3.
                switch (rInfo.rType)
                {
                    case EUtil.RewardType.Gold:
                    case EUtil.RewardType.Ohoo:
                        tReward.FindChild("Value").GetComponent<UILabel>().text = rInfo.Value.ToString();
                        break;
                    default:
                        tReward.FindChild("Value").GetComponent<UILabel>().text = string.Format("x{0}", rInfo.Value);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.3 seconds, then places the check animation on the given slot. The Effect2 alpha
    /// tween is told to call EndRecvDailyEventEffect on this object by name when it finishes, so
    /// renaming that method breaks the callback.
    /// </summary>
    IEnumerator StartRecvDailyEventEffect(Transform parent)
    {
        yield return new WaitForSeconds(0.3f);

        EventCheckAni = Instantiate(Resources.Load("UI/EventCheckAni")) as GameObject;
        EventCheckAni.transform.parent = parent;
        EventCheckAni.transform.localPosition = Vector3.zero;
        EventCheckAni.transform.localScale = Vector3.one;

        TweenAlpha twAlpha = EventCheckAni.transform.FindChild("Effect2").GetComponent<TweenAlpha>();
        twAlpha.eventReceiver = gameObject;
        twAlpha.callWhenFinished = "EndRecvDailyEventEffect";
    }

    /// <summary>
    /// Finds today's slot again from DailyEventDay instead of keeping the transform: week = day / 7
    /// and column = day % 7, so day 9 maps to Week1, Reward2. It then shows the slot's check and
    /// removes the animation.
    /// </summary>
    void EndRecvDailyEventEffect()
    {
        int nWeek = Managers.I.UserInfo.DailyEventDay / 7;
        int wDay = Managers.I.UserInfo.DailyEventDay % 7;

        Transform tReward = tDaily.FindChild(string.Format("Week{0}", nWeek)).FindChild(string.Format("Reward{0}", wDay));
        tReward.FindChild("Check").gameObject.SetActive(true);
        Destroy(EventCheckAni);
    }

    /// <summary>
    /// StartCoroutine runs InitEventNotice synchronously up to its first yield, so the list items
    /// exist before SelectBg recolors them below; only the grid layout waits for the end of the
    /// frame. When GetFirstIndex returns -1, the detail pane is left as it is.
    /// </summary>
    void InitData()
    {
        StartCoroutine(InitEventNotice());

        int index = EventNoticeData.I.GetFirstIndex();
        if (index != -1)
        {
            SetEvent(index);
            SelectBg(index);
        }
        SetMode();
    }

    /// <summary>
    /// Fills the detail pane for one event. Dates are stored as a date part and a time part
    /// separated by '/'. They are rejoined with a space and parsed as yyyy-MM-dd HH:mm:ss with the
    /// ko-KR culture.
    /// </summary>
    void SetEvent(int index)
    {
        tNotice.FindChild("Texts").GetComponent<UITextList>().Clear();

        EventNoticeData.EventNoticeInfo info = EventNoticeData.I.GetData(index).Value;
		tNotice.FindChild("title").GetComponent<UILabel>().text = LangData.Get(info.Title);

        string[] times = info.StartDate.Split('/');
        string szStartTime = times[0] + " " + times[1];

        string[] times2 = new string[2];
        // The string "-1" marks an event with no end date, and it stays "-1" so the end-time parse
        // below is skipped.
        string szEndDateTime = "-1";
        if (!info.EndDate.Equals("-1"))
        {
            times2 = info.EndDate.Split('/');
            szEndDateTime = times2[0] + " " + times2[1];
        }
        
        System.IFormatProvider KR_Format = new System.Globalization.CultureInfo("ko-KR", true);

        DateTime dtStartTime = DateTime.ParseExact(szStartTime, "yyyy-MM-dd HH:mm:ss", KR_Format);
        DateTime dtEndTime = DateTime.Now;
        if(!szEndDateTime.Equals("-1"))
            dtEndTime = DateTime.ParseExact(szEndDateTime, "yyyy-MM-dd HH:mm:ss", KR_Format);

        // If the event has not started, the pane shows the start time with Text_606. If it has
        // started, it shows the end time with Text_945, or nothing when there is no end date.
        int result = DateTime.Compare(dtStartTime, DateTime.Now);

        if (result > 0)
        {
            tNotice.FindChild("date").GetComponent<UILabel>().text = dtStartTime.ToString("yyyy-MM-dd HH:mm:ss") + " " +  LangData.Get("Text_606");
        }
        else
        {
            if (!szEndDateTime.Equals("-1"))
                tNotice.FindChild("date").GetComponent<UILabel>().text = dtEndTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + LangData.Get("Text_945");
            else
                tNotice.FindChild("date").GetComponent<UILabel>().text = string.Empty;
        }

		string szTempMsg = LangData.Get(info.Contents);
        // The localized contents are split on newline characters, and each line becomes its own
        // entry in the text list.
        string[] szMsg2 = szTempMsg.Split("\n".ToCharArray());
        
        
        for (int i = 0; i < szMsg2.Length; i++)
        {
			tNotice.FindChild("Texts").GetComponent<UITextList>().Add(szMsg2[i]);
        }
        
        // Resets the scroll bar to 0 for each newly shown notice.
        scrollbar.value = 0;
    }

    /// <summary>
    /// Rebuilds the notice list with one item for each notice whose Enable is above 0. Each item is
    /// named with the notice's Index so that clicks and SelectBg can parse it back.
    /// </summary>
    IEnumerator InitEventNotice()
    {
        AllDelete();
        if (EventNoticeData.I.EventNoticeInfos.Count < 0)
            yield break;
        
        for (int i = 0; i < EventNoticeData.I.EventNoticeInfos.Count; ++i)
        {
            EventNoticeData.EventNoticeInfo eInfo = EventNoticeData.I.EventNoticeInfos[i];

            if (eInfo.Enable > 0)
            {

                GameObject _itemInfo = Instantiate(Resources.Load("UI/UIEventPopupItem")) as GameObject;
                _itemInfo.name = eInfo.Index.ToString();
                _itemInfo.transform.parent = _listGrid.transform;
                _itemInfo.transform.localScale = Vector3.one;
                _itemInfo.GetComponent<UIDragScrollView>().scrollView = pView;

                _itemInfo.transform.FindChild("title").GetComponent<UILabel>().text = LangData.Get(eInfo.Title);

                string[] times = eInfo.StartDate.Split('/');
                string szStartTime = times[0] + " " + times[1];

                string[] times2 = new string[2];
                string szEndDateTime = "-1";

                if (!eInfo.EndDate.Equals("-1"))
                {
                    times2 = eInfo.EndDate.Split('/');
                    szEndDateTime = times2[0] + " " + times2[1];
                }

                System.IFormatProvider KR_Format = new System.Globalization.CultureInfo("ko-KR", true);
                DateTime dtStartTime = DateTime.ParseExact(szStartTime, "yyyy-MM-dd HH:mm:ss", KR_Format);
                DateTime dtEndTime = DateTime.Now;

                if (!szEndDateTime.Equals("-1"))
                    dtEndTime = DateTime.ParseExact(szEndDateTime, "yyyy-MM-dd HH:mm:ss", KR_Format);

                int result = DateTime.Compare(dtStartTime, DateTime.Now);
                // If the event has not started, the item uses event_list_00 with orange-toned
                // labels. If it has started, the item uses event_list_01 with a blue Label1, and
                // Label2 depends on NewDate: green Text_944 before it, white Text_947 after.
                if (result > 0)
                {
                    _itemInfo.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "event_list_00";

                    _itemInfo.transform.FindChild("Label1").GetComponent<UILabel>().text = dtStartTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + LangData.Get("Text_606");
                    _itemInfo.transform.FindChild("Label1").GetComponent<UILabel>().color = new Color(255 / 255f, 185 / 255f, 0);

                    _itemInfo.transform.FindChild("Label2").GetComponent<UILabel>().text = LangData.Get("Text_943");
                    _itemInfo.transform.FindChild("Label2").GetComponent<UILabel>().color = new Color(255 / 255f, 90 / 255f, 0);
                }
                else
                {
                    _itemInfo.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "event_list_01";

                    if (!szEndDateTime.Equals("-1"))
                        _itemInfo.transform.FindChild("Label1").GetComponent<UILabel>().text = dtEndTime.ToString("yyyy-MM-dd HH:mm:ss") + " " + LangData.Get("Text_945");
                    else
                        _itemInfo.transform.FindChild("Label1").GetComponent<UILabel>().text = string.Empty;

                    _itemInfo.transform.FindChild("Label1").GetComponent<UILabel>().color = new Color(0, 139 / 255f, 255 / 255f);


                    // NewDate is parsed only for notices that have started, and it uses the same
                    // date/time form as StartDate.
                    string[] newtimes = eInfo.NewDate.Split('/');
                    string szNewTime = newtimes[0] + " " + newtimes[1];

                    System.IFormatProvider KR_Format2 = new System.Globalization.CultureInfo("ko-KR", true);
                    DateTime dtNew = DateTime.ParseExact(szNewTime, "yyyy-MM-dd HH:mm:ss", KR_Format2);

                    int resultNew = DateTime.Compare(dtNew, DateTime.Now);
                    if (resultNew > 0)
                    {
                        _itemInfo.transform.FindChild("Label2").GetComponent<UILabel>().text = LangData.Get("Text_944");
                        _itemInfo.transform.FindChild("Label2").GetComponent<UILabel>().color = Color.green;
                    }
                    else
                    {
                        _itemInfo.transform.FindChild("Label2").GetComponent<UILabel>().text = LangData.Get("Text_947");
                        _itemInfo.transform.FindChild("Label2").GetComponent<UILabel>().color = Color.white;
                    }
                }

                // Every item calls OnEventBtnClick, which tells items apart by their object name.
                EventDelegate buttonEvent = new EventDelegate();
                buttonEvent.Set(this, "OnEventBtnClick");
                _itemInfo.GetComponent<UIButton>().onClick.Add(buttonEvent);
            }
        }
        // Layout waits until the end of the frame, once the new items are in the hierarchy. The
        // grid, scroll view and panel are then refreshed in that order.
        yield return new WaitForEndOfFrame();
        _listGrid.Reposition();
        pView.ResetPosition();
        pPanel.Refresh();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// The Daily branch also refreshes the notice pane for the first event, even though that pane
    /// is hidden; as in InitData, only when an enabled notice is listed.
    /// </summary>
    void SetMode()
    {
        // The tab of the shown mode is disabled so it can't be pressed again, and the other tab is
        // enabled.
        if (eEventMode == NoticeEventType.Main)
        {
            NoticeTab.isEnabled = false;
            DailyTab.isEnabled = true;
            tNotice.gameObject.SetActive(true);
            tDaily.gameObject.SetActive(false);
        }
        else if(eEventMode == NoticeEventType.Daily)
        {
            NoticeTab.isEnabled = true;
            DailyTab.isEnabled = false;
            tNotice.gameObject.SetActive(false);
            tDaily.gameObject.SetActive(true);

            int index = EventNoticeData.I.GetFirstIndex();
            if (index != -1)
            {
                SetEvent(index);
                SelectBg(index);
            }
        }
    }

    void Update()
    {
    }
    public void OnEventBtnClick()
    {
        // The item's name is its event Index, set in InitEventNotice. A click on the item already
        // selected does nothing.
        int index = int.Parse(UIButton.current.gameObject.name);
        
        if (SelectIndex != index)
        {
            SetEvent(index);
            SelectBg(index);
            SelectIndex = index;
        }
    }
    /// <summary>
    /// Marks the item named iIndex with event_list_02. Every other item goes back to event_list_00
    /// or event_list_01 by comparing its start date with now, the same rule InitEventNotice uses.
    /// </summary>
    void SelectBg(int iIndex)
    {
        if (_listGrid)
        {
            foreach (Transform child in _listGrid.transform)
            {
                if(child.gameObject.name.Equals(iIndex.ToString()))
                {
                    child.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "event_list_02";
                }
                else
                {
                    int iTag = int.Parse(child.gameObject.name);

                    Nullable<EventNoticeData.EventNoticeInfo> info = EventNoticeData.I.GetData(iTag);
                    EventNoticeData.EventNoticeInfo eInfo = info.Value;

                    string[] times = eInfo.StartDate.Split('/');
                    string szStartTime = times[0] + " " + times[1];

                    System.IFormatProvider KR_Format = new System.Globalization.CultureInfo("ko-KR", true);
                    DateTime dtStartTime = DateTime.ParseExact(szStartTime, "yyyy-MM-dd HH:mm:ss", KR_Format);

                    int result = DateTime.Compare(dtStartTime, DateTime.Now);
                    if (result > 0)
                    {
                        child.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "event_list_00";
                    }
                    else
                    {
                        child.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "event_list_01";
                    }
                }
            }
        }
    }
    /// <summary>
    /// One handler serves the close button and both tabs, told apart by the clicked object's name.
    /// A name that matches none of the three does nothing.
    /// </summary>
    public void OnBtnClick()
    {
        if (UIButton.current.gameObject.name.Equals("CloseBtn"))
        {
            OnEscapeKey();
        }
        else if (UIButton.current.gameObject.name.Equals("NoticeTab"))
        {
            eEventMode = NoticeEventType.Main;
            SetMode();
        }
        else if(UIButton.current.gameObject.name.Equals("DailyTab"))
		{
			eEventMode = NoticeEventType.Daily;
			SetMode();
		}
    }

    /// <summary>
    /// Destroy is deferred, so the flag is cleared before the object goes. With RecvDailyEventGift
    /// cleared, a later open checks every day up to DailyEventDay and plays no animation.
    /// </summary>
    public void OnEscapeKey()
    {
        Delete();
        Managers.I.UserInfo.RecvDailyEventGift = false;
    }

    /// <summary>
    /// Opening goes through Inst, which creates the popup if needed, then stores the mode before
    /// Start reads it. Closing deactivates first, so OnDisable clears s_inst at once, then destroys
    /// the object; with no instance, closing does nothing.
    /// </summary>
    public static void SetActive(bool bActive, NoticeEventType eMode)
    {
        UIEventPopup inst = null;
        if (bActive)
        {
            inst = UIEventPopup.Inst;
            UIEventPopup.Inst.gameObject.SetActive(true);
            UIEventPopup.Inst.eEventMode = eMode;
        }
        else
        {
            inst = UIEventPopup.s_inst;
            if (inst)
            {
                if (inst.gameObject.activeSelf == true)
                {
                    inst.gameObject.SetActive(false);
                }
                Destroy(inst.gameObject);
            }
        }
    }

    /// <summary>
    /// Returns false when no instance exists; otherwise returns the object's own active flag.
    /// </summary>
    public static bool GetActive()
    {
        if (UIEventPopup.s_inst == null) return false;
        return UIEventPopup.s_inst.gameObject.activeSelf;
    }
    public static UIEventPopup GetInst()
    {
        return UIEventPopup.s_inst;
    }
}
