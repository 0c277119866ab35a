/*
 * Shows a quick-battle popup that spends clear tickets to finish the selected dungeon without
 * playing it. The static SetActive(true) loads the prefab and attaches it under the UI root,
 * OnEnable and OnDisable keep s_inst pointing at the live copy, and SetActive(false) tears it
 * down. Start fills a "Start" panel and a hidden "Result" panel from the selected chapter and
 * dungeon, and pressing yes checks action points and tickets before sending the clear request.
 * SetResult then swaps to the Result panel and runs the SetRewardItems coroutine, which reveals
 * the reward slots one at a time and re-enables yes only when it is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIQuickBattlePopup : MonoBehaviour
{
	/// <summary>
	/// Set only by OnEnable and cleared only by OnDisable, so it is non-null exactly while a popup
	/// instance is enabled.
	/// </summary>
	static UIQuickBattlePopup s_inst;

    private bool isStart = true;

	// 초기화------------------------------------------------------------
	private static UIQuickBattlePopup Inst
	{
		// Lazily creates the popup. Instantiating an active prefab runs OnEnable before
		// Instantiate returns, and that is what fills s_inst for the return below. Position and
		// scale are reset after attaching so the popup sits at the parent's origin at unit size.
		get
		{
			if (s_inst == null)
			{
				GameObject GO = GameObject.Instantiate(Resources.Load("UI/UIQuickBattlePopup", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				GO.name = "UIQuickBattlePopup";
                CFunc.UIChildAttach(GO);
				GO.gameObject.transform.localPosition = Vector3.zero;
				GO.gameObject.transform.localScale = Vector3.one;
			}
			return s_inst;
		}
	}

	/// <summary>
	/// Unlike Inst, this never creates the popup; it returns null when none is open.
	/// </summary>
	public static UIQuickBattlePopup GetInst()
	{
		return s_inst;
	}

    private void OnEnable()
    {
        s_inst = this;
    }

    /// <summary>
    /// Clearing here drops s_inst as soon as the object is deactivated, not only when Destroy
    /// completes at the end of the frame.
    /// </summary>
    private void OnDisable()
    {
        s_inst = null;
    }

	/// <summary>
	/// False when no popup exists; otherwise the instance's own active flag.
	/// </summary>
	public static bool GetActive()
	{
		if( null == s_inst )
			return false;
		return s_inst.gameObject.activeSelf;
	}

	/// <summary>
	/// true creates the popup if needed and reuses an existing one instead of instantiating again;
	/// false deactivates it, then destroys it. Deactivating first fires OnDisable at once, so
	/// GetInst and GetActive report no popup within the same frame, before the deferred Destroy
	/// finishes.
	/// </summary>
	public static void SetActive(bool bActive)
	{
		UIQuickBattlePopup qb = null;
		if (bActive)
		{
			qb = Inst;
		}
		else
		{
			qb = s_inst;
			if (qb)
			{
				if (qb.gameObject.activeSelf)
					qb.gameObject.SetActive(false);

				GameObject.Destroy(qb.gameObject);
			}
		}
	}

    // MonoBehaviour
    void Start()
    {
        // 사운드 - 풍선 팝업
        SingletonMono<Managers>.I.Sound.EffectSoundPlay(CM_SOUND.SFX_Popup);
        
        // Assumes the selected chapter and dungeon exist in DungeonData, since di.Value is read
        // below without a check.
        DungeonData.DungeonInfo? di = DungeonData.I.GetDungeonInfo((int)CFunc.GetUICM().SelectChapter, CFunc.GetUICM().SelectDungeon);

        Transform t = this.transform.FindChild("Result");
        // The chapter is shown one-based and the dungeon as stored, e.g. SelectChapter 0 and
        // SelectDungeon 3 give "1-3 " followed by the dungeon name.
        t.FindChild("Stage").FindChild("Label").GetComponent<UILabel>().text = string.Format("{0}-{1} {2}",((int)CFunc.GetUICM().SelectChapter+1), CFunc.GetUICM().SelectDungeon, LangData.Get(di.Value.DungeonName));
        t.FindChild("Ticket").FindChild("Text").GetComponent<UILabel>().text = LangData.Get("Text_736");
        t.FindChild("Labelgold").GetComponent<UILabel>().text = LangData.Get("Text_1116");
        t.FindChild("Labelexp").GetComponent<UILabel>().text = LangData.Get("Text_9");

        t.FindChild("Title").GetComponent<UILabel>().text = LangData.Get("Text_194");
        t.FindChild("yes").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_479");
        t.FindChild("yes").FindChild("Count").GetComponent<UILabel>().text = EtcData.UseClearTicketCount.ToString();
        t.FindChild("no").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_490");
        // The Result panel's fixed labels are set now, but the panel stays hidden until SetResult
        // shows it and fills its ticket count, gold and exp numbers.
        t.gameObject.SetActive(false);

        Transform t2 = this.transform.FindChild("Start");
        t2.gameObject.SetActive(true);
        t2.FindChild("Stage").FindChild("Label").GetComponent<UILabel>().text = string.Format("{0}-{1} {2}", ((int)CFunc.GetUICM().SelectChapter + 1), CFunc.GetUICM().SelectDungeon, LangData.Get(di.Value.DungeonName));
        t2.FindChild("Desc").GetComponent<UILabel>().text = LangData.Get("Text_690");
        t2.FindChild("Title").GetComponent<UILabel>().text = LangData.Get("Text_194");
        t2.FindChild("Ticket").FindChild("Text").GetComponent<UILabel>().text = LangData.Get("Text_736");
        // Shows the player's current ticket balance, while the yes button's Count shows the cost
        // of one quick clear from EtcData.
        t2.FindChild("Ticket").FindChild("Count").GetComponent<UILabel>().text = SingletonMono<Managers>.I.UserInfo.ClearTicket.ToString();
        t2.FindChild("yes").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_691");
        t2.FindChild("yes").FindChild("Count").GetComponent<UILabel>().text = EtcData.UseClearTicketCount.ToString();
        t2.FindChild("no").FindChild("Label").GetComponent<UILabel>().text = LangData.Get("Text_490");
        
    }

	// Update
	void Update()
	{
	}

    /// <summary>
    /// Switches from the Start panel to the Result panel and prepares the three reward slots before
    /// the reveal animation. yes is disabled here and re-enabled only at the end of SetRewardItems,
    /// so another quick clear can't be requested mid-animation. The ticket count is re-read from
    /// UserInfo, so it shows whatever balance UserInfo holds at the moment of this call.
    /// </summary>
    public void SetResult(bool levelUp, int ClearGold, int ClearExp, List<UserManager.RewardItem> rewardItem, bool isEventGold = false, bool isEventExp = false)
    {
        SingletonMono<Managers>.I.Sound.EffectSoundPlay(CM_SOUND.SFX_Quick_Win);
        this.transform.FindChild("Start").gameObject.SetActive(false);
        DungeonData.DungeonInfo? di = DungeonData.I.GetDungeonInfo((int)CFunc.GetUICM().SelectChapter, CFunc.GetUICM().SelectDungeon);

        Transform t = this.transform.FindChild("Result");
        t.gameObject.SetActive(true);
        t.FindChild("Ticket").FindChild("Count").GetComponent<UILabel>().text = SingletonMono<Managers>.I.UserInfo.ClearTicket.ToString();
        t.FindChild("Labelgold").FindChild("gold").GetComponent<UILabel>().text = ClearGold.ToString();
        t.FindChild("Labelgold").FindChild("event").gameObject.SetActive(isEventGold);
        t.FindChild("Labelexp").FindChild("exp").GetComponent<UILabel>().text = ClearExp.ToString();
        t.FindChild("Labelexp").FindChild("event").gameObject.SetActive(isEventExp);
        t.FindChild("yes").GetComponent<UIButton>().isEnabled = false;

        Transform RewardItem = t.FindChild("RewardItem");
        // There are always exactly three slots. In quest battles every slot is hidden, and a null
        // list leaves all slots as the prefab has them.
        for (int i = 0; i < 3; i++)
        {
            string name = string.Format("Reward{0}", (i + 1));
            Transform reward = RewardItem.FindChild(name);
            if (SingletonMono<Managers>.I.Battle.IsQuest)
            {
                reward.gameObject.SetActive(false);
                continue;
            }
            if (rewardItem == null)
            {
                continue;
            }
            // Slots past the reward count are shown closed and disabled; e.g. with one reward,
            // Reward2 (i == 1) gets Text_558 and Reward3 gets Text_559.
            if (i >= rewardItem.Count)
            {
                reward.GetComponent<UIButton>().isEnabled = false;
                reward.FindChild("Open").gameObject.SetActive(false);
                reward.FindChild("Close").gameObject.SetActive(true);
                reward.FindChild("Close").FindChild("Label").GetComponent<UILabel>().text = (i == 1) ? LangData.Get("Text_558") : LangData.Get("Text_559");
                reward.FindChild("Close").FindChild("Label2").GetComponent<UILabel>().text = LangData.Get("Text_560");
            }
            else
            {
                // Filled slots start at zero scale so that the TweenScale in SetRewardItems grows
                // them to full size as each is revealed.
                reward.transform.localScale = Vector3.zero;
            }
        }

        // The level-up effect is parented to the popup, so it is destroyed together with it.
        if (levelUp)
        {
            GameObject go = GameObject.Instantiate(Resources.Load("Effect/level_up")) as GameObject;
            
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }

        // The coroutine runs on this MonoBehaviour, so destroying the popup stops the reveal
        // partway through.
        StartCoroutine(SetRewardItems(rewardItem));
    }

    /// <summary>
    /// Reveals the rewards in list order. After a half-second pause, each slot gets a sound and an
    /// effect; its Open child is hidden while the slot scales up over 0.2 s, then shown with the
    /// reward's picture and name. Only the first three rewards are used, and a null or empty list
    /// just waits and then enables yes.
    /// </summary>
    IEnumerator SetRewardItems(List<UserManager.RewardItem> rewardItem)
    {
        Transform result = this.transform.FindChild("Result");
        Transform Reward = result.FindChild("RewardItem");
        GameObject win = GameObject.Instantiate(Resources.Load("Effect/ui_lose", typeof(GameObject))) as GameObject;
        win.name = "win";
        win.transform.parent = result;
        win.transform.localScale = Vector3.one;
        // Placed at the local position of the Result child "R".
        win.transform.localPosition = result.FindChild("R").localPosition;
        yield return new WaitForSeconds(0.5f);
        
        for (int i = 0; i < 3; i++)
        {
            string name = string.Format("Reward{0}", (i + 1));
            Transform RewardItem = Reward.FindChild(name);
            if (rewardItem == null)
            {
                continue;
            }
            if (i >= rewardItem.Count)
            {
                continue;
            }
            
            // 사운드 - 보상 아이콘 팝업 시
            SingletonMono<Managers>.I.Sound.EffectSoundPlay(CM_SOUND.SFX_Reward_Effect);
            
            GameObject effect = GameObject.Instantiate(Resources.Load("Effect/ui_non", typeof(GameObject))) as GameObject;
            effect.name = "effect";
            effect.transform.parent = Reward;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = RewardItem.transform.localPosition;

            RewardItem.GetComponent<UIButton>().isEnabled = true;
            RewardItem.FindChild("Open").gameObject.SetActive(true);
            RewardItem.FindChild("Close").gameObject.SetActive(false);

            UILabel uiName = RewardItem.FindChild("Open").FindChild("Label").GetComponent<UILabel>();
            UITexture texture = RewardItem.FindChild("Open").FindChild("Texture").GetComponent<UITexture>();
            Transform card = RewardItem.FindChild("Open").FindChild("Card");

            // References are fetched while Open is still active. Open is then hidden so that only
            // the empty frame is visible during the scale tween.
            RewardItem.FindChild("Open").gameObject.SetActive(false);

            TweenScale.Begin(RewardItem.gameObject, 0.2f, Vector3.one);
            yield return new WaitForSeconds(0.2f);
            RewardItem.FindChild("Open").gameObject.SetActive(true);
            
            switch (rewardItem[i].rType)
            {
                case EUtil.RewardType.Card:
                    card.gameObject.SetActive(true);
                    texture.gameObject.SetActive(false);
                    MobData.MobInfo? mob = MobData.I.GetMobInfo(rewardItem[i].SubIndex);
                    Transform main = card.FindChild("main");
                    Texture t0 = null;
                    // Mob indexes of 10000 and above all use the shared boss image instead of
                    // their own icon.
                    if (mob.Value.Index < 10000)
                        t0 = Resources.Load(CFunc.SetString("Image/Mon/Mon" + mob.Value.Icon), typeof(Texture)) as Texture;
                    else
                        t0 = Resources.Load(CFunc.SetString("Image/Mon/boss"), typeof(Texture)) as Texture;
                    main.transform.FindChild("Image").GetComponent<UITexture>().mainTexture = t0;
                    main.transform.FindChild("Property").GetComponent<UISprite>().spriteName = CFunc.GetUIMobPropertyTexture(mob.Value.eProperty);
                    Transform stars = main.FindChild("Stars");
                    // There are seven star objects named "0" to "6", and the first Rating of them
                    // are shown; e.g. Rating 3 turns on 0, 1 and 2 and hides 3 to 6.
                    for (int istar = 0; istar < 7; istar++)
                    {
                        if (istar < mob.Value.Rating)
                            stars.FindChild(istar.ToString()).gameObject.SetActive(true);
                        else
                            stars.FindChild(istar.ToString()).gameObject.SetActive(false);
                    }
                    uiName.text = LangData.Get(mob.Value.Name);
                    break;
                case EUtil.RewardType.CardPiece:
                    {
                        card.gameObject.SetActive(false);
                        texture.gameObject.SetActive(true);

                        // The piece id is SubIndex minus 1000 and is used for both the image and
                        // the TrainingProductionData lookup; e.g. SubIndex 1005 loads
                        // Image/Piece/Piece_5 and info 5.
                        int idx = rewardItem[i].SubIndex - 1000;
                        Texture t2 = Resources.Load(CFunc.SetString("Image/Piece/Piece_" + idx.ToString()), typeof(Texture)) as Texture;
                        texture.mainTexture = t2;
                        TrainingProductionData.TrainingProductionInfo? info = TrainingProductionData.I.GetTrainingProductionInfo(idx);
                        uiName.text = LangData.Get(info.Value.szPieceName);
                    }
                    break;
                case EUtil.RewardType.Exp:
                case EUtil.RewardType.ActionPoint:
                case EUtil.RewardType.FriendshipPoint:
                case EUtil.RewardType.ReputationPoint:
                case EUtil.RewardType.ClearTicket:
                case EUtil.RewardType.DuelCoin:
                case EUtil.RewardType.DuelScore:
                case EUtil.RewardType.RaidCoin:
                case EUtil.RewardType.EvolutionStoneBlue:
                case EUtil.RewardType.EvolutionStoneRed:
                case EUtil.RewardType.EvolutionStoneOrange:
                case EUtil.RewardType.EvolutionStoneGreen:
                case EUtil.RewardType.EvolutionStoneGray:
                case EUtil.RewardType.Gold:
                case EUtil.RewardType.Ohoo:
                case EUtil.RewardType.Sticker:
                case EUtil.RewardType.Master:
                    card.gameObject.SetActive(false);
                    texture.gameObject.SetActive(true);
                    // The icon file is named by the enum's integer value, and the label shows the
                    // amount with a plus sign, e.g. Value 50 gives "+50". Reward types not listed
                    // in this switch leave the slot's picture and name untouched.
                    string path = string.Format("Image/RewardIcon/{0}", (int)rewardItem[i].rType);
                    Texture t = Resources.Load(path, typeof(Texture)) as Texture;
                    texture.mainTexture = t;
                    uiName.text = string.Format("+{0}", rewardItem[i].Value);
                    break;
            }
        }

        // Reached only after every reveal has finished, which allows another quick clear again.
        result.FindChild("yes").GetComponent<UIButton>().isEnabled = true;
    }
    
    // OnBtnClick--------------------------------------------------------
	public void OnBtnClick()
	{
		// Handles both buttons by the name of the NGUI button that is currently firing the event.
		if (UIButton.current.name.Equals("yes"))
		{
            // Action points are checked first. If they are short, the popup closes and a yes/no
            // prompt offers the shop; confirming it opens the Charge tab.
            if (SingletonMono<Managers>.I.UserInfo.CurrentActionPoint < EtcData.ConsumeAPMonsterBattle)
            {
                SetActive(false);
                PopupManager.P.ShowPopup(EUtil.PopType.YesNo, EUtil.PopupID.DungeonIn, LangData.Get("Text_48"), LangData.Get("Text_467"),
                (bool result) =>
                {
                    if (result)
                    {
                        CFunc.GetUICM().SelectShopTab = EUtil.ShopTab.Charge;
                        CFunc.GetUICM().SetUICommand(UIManager.UICommand.Shop, EUtil.MainUIMode.TopMenu);
                    }

                }, string.Empty, string.Empty, string.Empty);
                return;
            }

			// Only a zero ticket balance is refused here. On refusal the popup closes and a
			// one-button notice is shown, whose callback does nothing.
			if (SingletonMono<Managers>.I.UserInfo.ClearTicket == 0)
			{
				SetActive(false);
                PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.None, LangData.Get("Text_692"), LangData.Get("Text_693"),
				(bool result) =>
				{
				}, string.Empty, string.Empty, string.Empty);


			}
			else
			{
				// 웹서버에 클리어 요청
                SingletonMono<Managers>.I.Web.SendQuickDungeonClear((int)CFunc.GetUICM().SelectChapter, CFunc.GetUICM().SelectDungeon);
			}
		}
		else if (UIButton.current.name.Equals("no"))
		{
			// "no" closes and destroys the popup without sending any request.
			SetActive(false);
		}
	}
}
