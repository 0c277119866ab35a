/*
 * Handles part of the socket protocol. Send methods show loading, build an object with a "pN"
 * packet name and an "arg" array led by the account ID, and emit it on "fromclient". Receive
 * handlers ignore null data and treat any "e" other than "0" as an error: they hide loading and
 * show a popup. Otherwise they parse the fields. ChangeExp and GetRewardItems apply the level,
 * experience and reward parts of a response to Managers.I.UserInfo and refresh the HUD top info.
 */
using UnityEngine;
using SocketIO;
using System.Collections.Generic;

public partial class WebManager : MonoBehaviour {
	#region 던전
	/// <summary>
	/// On success it stores the returned index as the selected dungeon, then switches the UI to
	/// DailyDungeonBattleReady in TopMenu mode.
	/// </summary>
	public void RecvGetdailydungeonindex(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvGetdailydungeonindex=>" + e.data);

		// The error code is compared in its string form, so only a value printing exactly "0"
		// counts as success.
		if(!e.data["e"].ToString().Equals("0"))
		{
			CFunc.Loading(false);
			PopupManager.P.ShowPopup(EUtil.PopType.Decide,EUtil.PopupID.PieceDungeon,LangData.Get("Text_38"),CFunc.SetError(e.data["e"].ToString()),_check=>{},"","","");
			return;
		}
		CFunc.Loading(false);
		int index = int.Parse(e.data.GetField("DailyDungeonIndex").ToString());

		CFunc.GetUICM().SelectDungeon = index;
		CFunc.GetUICM().SetUICommand(UIManager.UICommand.DailyDungeonBattleReady, EUtil.MainUIMode.TopMenu);
	}
	#endregion
	#region 페이스북 로그인
	public void SendFacebooklogin(string userID)
	{
		CFunc.Loading(true);
		SocketJSONObject data = new SocketJSONObject(SocketJSONObject.Type.OBJECT);
		data.AddField("pN","facebooklogin");
		SocketJSONObject arg = new SocketJSONObject(SocketJSONObject.Type.ARRAY);
		data.AddField("arg",arg);
		// Arguments are positional: account ID first, then the Facebook user ID.
		arg.Add(Managers.I.UserInfo.AccountID);
		arg.Add(userID);
		if(CFunc.isWebLog) Debug.Log("SendFacebooklogin!!!!!");
		Emit("fromclient", data);
	}

	public void RecvFacebooklogin(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvFacebooklogin=>" + e.data);

		if(!e.data["e"].ToString().Equals("0"))
		{
			CFunc.Loading(false);
			PopupManager.P.ShowPopup(EUtil.PopType.Decide,EUtil.PopupID.FaceBook,LangData.Get("Text_231"),CFunc.SetError(e.data["e"].ToString()),_check=>{},"","","");
			return;
		}
		CFunc.Loading(false);

		int loginstate = int.Parse(e.data.GetField("LoginState").ToString());

		// LoginState 1 shows notice Text_1245. Any other value reloads Facebook friends, but only
		// while the friend list UI is open.
		if(loginstate == 1)
		{
			PopupManager.P.ShowPopup(EUtil.PopType.Decide,EUtil.PopupID.FaceBook,LangData.Get("Text_38"),LangData.Get("Text_1245"),_check=>{},"","","");
		}else
		{
			if(UIFriendList.GetActive())
			{
				UIFriendList.GetInst().LoadFacebookFriend();
			}
		}
	}

	#endregion

	#region 쿠폰 코드
	/// <summary>
	/// The coupon ID and event type follow the account ID in the argument array.
	/// </summary>
	public void SendCoupon(string couponID, int eventType)
	{
		CFunc.Loading(true);
		SocketJSONObject data = new SocketJSONObject(SocketJSONObject.Type.OBJECT);
		data.AddField("pN","coupon");
		SocketJSONObject arg = new SocketJSONObject(SocketJSONObject.Type.ARRAY);
		data.AddField("arg",arg);
		arg.Add(Managers.I.UserInfo.AccountID);
		arg.Add(couponID);
		arg.Add(eventType);
		if(CFunc.isWebLog) Debug.Log("SendCoupon!!!!!");
		Emit("fromclient", data);
	}

	public void RecvCoupon(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvCoupon=>" + e.data);

		if(!e.data["e"].ToString().Equals("0"))
		{
			CFunc.Loading(false);
			PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.NetworkError,LangData.Get("Text_38"),CFunc.SetError(e.data["e"].ToString()),_check=>{},"","","");
			return;
		}
		CFunc.Loading(false);
		// Success only shows message Text_1232; the reward itself is not applied here.
		PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.None,LangData.Get("Text_38"),LangData.Get("Text_1232"),_check=>{},"","","");

	}
	#endregion

	#region 강퇴
	public void RecvKick(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvKick=>" + e.data);

		int accountID = int.Parse(e.data.GetField("AccountID").ToString());
		// Kick packets carry an account ID, and only a match with this client's own account opens
		// the popup. The Reason number is cast straight to the KickOut enum.
		if(accountID == Managers.I.UserInfo.AccountID)
		{
			EUtil.KickOut iKickOut = (EUtil.KickOut)(int.Parse(e.data.GetField("Reason").ToString()));
			UIKickPopup.SetActive(true , iKickOut);
		}
	}
	#endregion

	#region 유저레벨, 경험치 변경 정보 처리.
	/// <summary>
	/// Returns false and leaves the outputs at 0/false when "ChangeExp" is absent. Otherwise it
	/// reads the first array element, overwrites level and experience, and returns true.
	/// </summary>
	public bool ChangeExp(SocketJSONObject data, out int addExp, out bool isLevelUp)
	{
		addExp = 0;
		isLevelUp = false;

		SocketJSONObject changeExp = data.GetField("ChangeExp");
		if(changeExp != null)
		{
			Managers.I.UserInfo.UserLevel   	= int.Parse(changeExp[0].GetField("UserLevel").ToString());
			Managers.I.UserInfo.Exp 		  	= int.Parse(changeExp[0].GetField("Exp").ToString());
			isLevelUp 						   		= int.Parse(changeExp[0].GetField("IsLevelUp").ToString())==1;
			addExp  							   	= int.Parse(changeExp[0].GetField("AddExp").ToString());

			if(isLevelUp)
			{
				// Levels 1 to 12 set the content flag at level minus 1, e.g. level 5 sets
				// IsContent[4]. Higher levels set none.
				if(Managers.I.UserInfo.UserLevel <= 12)
					Managers.I.UserInfo.IsContent[Managers.I.UserInfo.UserLevel-1] = true;

				// "LevelUpInfo" is optional. Without it the action-point fields keep their old
				// values, but the HUD below still refreshes using the current remaining time.
				SocketJSONObject levelUpInfo = data.GetField("LevelUpInfo");
				if(levelUpInfo != null)
				{
					Managers.I.UserInfo.CurrentActionPoint = int.Parse(levelUpInfo[0].GetField("CurrentActionPoint").ToString());
					Managers.I.UserInfo.MaxActionPoint     = int.Parse(levelUpInfo[0].GetField("MaxActionPoint").ToString());
					Managers.I.UserInfo.ActionPointRemainTime	=int.Parse(levelUpInfo[0].GetField("RemainSec").ToString());
					Managers.I.UserInfo.TeamCost           = int.Parse(levelUpInfo[0].GetField("TeamCost").ToString());
				}
			         CFunc.GetHUDC().LevelCheckVillageHideMenuBtns();
				CFunc.GetHUDC().TopInfos.SetActionPoint(CFunc.SecToFullTime(Managers.I.UserInfo.ActionPointRemainTime,0));
			}

			CFunc.GetHUDC().TopInfos.SetProfileUpdate();
			if(CFunc.GetOption().etcData.DontOpenReview == 0)
			{
				// The review prompt is flagged only on a level up that lands on a multiple of 5
				// (5, 10, 15…) and only while the DontOpenReview option is 0.
				if(isLevelUp && Managers.I.UserInfo.UserLevel%5 == 0)
				{
					Managers.I.Stage.IsShowReview = true;
				}
			}
			return true;
		}
		return false;
	}

	// 보상 목록 처리
	public List<UserManager.RewardItem> GetRewardItems(SocketJSONObject data)
	{
		// Both lists are required; if either is missing, null is returned and nothing is applied.
		// RewardList becomes the returned display list. ChangeList holds the new totals, which are
		// written into UserInfo.
		SocketJSONObject RewardList = data.GetField("RewardList");
		SocketJSONObject ChangeList = data.GetField("ChangeList");
		if(RewardList == null || ChangeList == null)
		{
			Debug.LogError("Not Find RewardList, ChangeList");
			return null;
		}

		List<UserManager.RewardItem> rewardInfo = new List<UserManager.RewardItem>();

		// 획득 보상 클래스 리스트로
		for(int i = 0; i < RewardList.Count; i++)
		{
			UserManager.RewardItem reward = new UserManager.RewardItem();
			reward.rType 		= (EUtil.RewardType)(int.Parse(RewardList[i].GetField("Type").ToString()));
			reward.SubIndex 	= int.Parse(RewardList[i].GetField("SubIndex").ToString());
			reward.Value 		= int.Parse(RewardList[i].GetField("Value").ToString());
			reward.ReceiveType 	= (EUtil.RewardReceiveType)(int.Parse(RewardList[i].GetField("ReceiveType").ToString()));
			// Any reward sent by mail marks the post box as having new items.
			if(reward.ReceiveType == EUtil.RewardReceiveType.Mail)
			{
				Managers.I.UserInfo.IsNewPost = true;
			}
			rewardInfo.Add(reward);
		}

		// 변경된 값들을 클라이언트에 저장
		for(int i = 0; i < ChangeList.Count; i++)
		{
			EUtil.RewardType rType = (EUtil.RewardType)(int.Parse(ChangeList[i].GetField("Type").ToString()));
			switch(rType)
			{
			case EUtil.RewardType.Gold:
				int gold = int.Parse(ChangeList[i].GetField("Gold").ToString());
				// ChangeList values replace the stored amounts rather than being added to them.
				Managers.I.UserInfo.Gold = gold;
				break;

			case EUtil.RewardType.Ohoo:
				int ohoo = int.Parse(ChangeList[i].GetField("Ohoo").ToString());
				Managers.I.UserInfo.Ohoo = ohoo;
				break;

			case EUtil.RewardType.ActionPoint:
				int currAction = int.Parse(ChangeList[i].GetField("CurrentActionPoint").ToString());
				int maxAction   = int.Parse(ChangeList[i].GetField("MaxActionPoint").ToString());
				int remainSec  = int.Parse(ChangeList[i].GetField("RemainSec").ToString());
				Managers.I.UserInfo.CurrentActionPoint = currAction;
				Managers.I.UserInfo.MaxActionPoint       = maxAction;
				Managers.I.UserInfo.ActionPointRemainTime = remainSec;
				// The action-point timer text is refreshed right away from the new remaining
				// seconds.
				CFunc.GetHUDC().TopInfos.SetActionPoint(CFunc.SecToFullTime(Managers.I.UserInfo.ActionPointRemainTime,0));
				break;

			case EUtil.RewardType.FriendshipPoint:
				int friendPoint = int.Parse(ChangeList[i].GetField("FriendShipPoint").ToString());
				Managers.I.UserInfo.FriendShipPoint = friendPoint;
				break;

			case EUtil.RewardType.ReputationPoint:
				int repuPoint = int.Parse(ChangeList[i].GetField("ReputationPoint").ToString());
				Managers.I.UserInfo.ReputationPoint = repuPoint;
				break;

			case EUtil.RewardType.ClearTicket:
				int clearTic = int.Parse(ChangeList[i].GetField("ClearTicket").ToString());
				Managers.I.UserInfo.ClearTicket = clearTic;
				break;
			case EUtil.RewardType.DuelCoin:
				int duelCoin = int.Parse(ChangeList[i].GetField("DuelCoin").ToString());
				Managers.I.UserInfo.DuelCoin = duelCoin;
				break;
			case EUtil.RewardType.RaidCoin:
				int raidCoin = int.Parse(ChangeList[i].GetField("RaidCoin").ToString());
				Managers.I.UserInfo.RaidCoin = raidCoin;
				break;

			case EUtil.RewardType.EvolutionStoneBlue:
				int blueStone = int.Parse(ChangeList[i].GetField("EvolutionStoneBlue").ToString());
				Managers.I.UserInfo.EvolutionStoneBlue = blueStone;
				break;

			case EUtil.RewardType.EvolutionStoneRed:
				int redStone = int.Parse(ChangeList[i].GetField("EvolutionStoneRed").ToString());
				Managers.I.UserInfo.EvolutionStoneRed = redStone;
				break;

			case EUtil.RewardType.EvolutionStoneOrange:
				int orangeStone = int.Parse(ChangeList[i].GetField("EvolutionStoneOrange").ToString());
				Managers.I.UserInfo.EvolutionStoneOrange = orangeStone;
				break;
			case EUtil.RewardType.EvolutionStoneGreen:
				int greenStone = int.Parse(ChangeList[i].GetField("EvolutionStoneGreen").ToString());
				Managers.I.UserInfo.EvolutionStoneGreen = greenStone;
				break;
			case EUtil.RewardType.EvolutionStoneGray:
				int grayStone = int.Parse(ChangeList[i].GetField("EvolutionStoneGray").ToString());
				Managers.I.UserInfo.EvolutionStoneGray = grayStone;
				break;

			case EUtil.RewardType.Card:
				UserManager.HeroInfo tmp = new UserManager.HeroInfo();
				tmp.MobAccountID	= int.Parse(ChangeList[i].GetField("MobAccountID").ToString());
				tmp.AccountID   	= Managers.I.UserInfo.AccountID;
				tmp.MobLevel    	= int.Parse(ChangeList[i].GetField("MobLevel").ToString());
				tmp.MaxLevel    	= int.Parse(ChangeList[i].GetField("MaxLevel").ToString());
				tmp.MobExp      	= int.Parse(ChangeList[i].GetField("MobExp").ToString());
				tmp.MobIndex    	= int.Parse(ChangeList[i].GetField("MobIndex").ToString());
				// A new card starts with all three equip slots set to -1 and is marked new.
				tmp.EquipItem0 		= -1;
				tmp.EquipItem1 		= -1;
				tmp.EquipItem2 		= -1;
				tmp.IsNew       	= true;

				// A mob index missing from the local mob table is logged and the card skipped, so
				// the remaining changes are still applied.
				MobData.MobInfo? temp = MobData.I.GetMobInfo(tmp.MobIndex);
				if(temp == null) { Debug.LogError(tmp.MobIndex); break; }
				tmp.LeaderSkillIndex 	= temp.Value.LeaderSkillIndex;
				tmp.Avoid            	= temp.Value.Avoid;
				tmp.Accuracy         	= temp.Value.Accuracy;
				tmp.Rating           	= temp.Value.Rating;

				tmp.eProperty        	= temp.Value.eProperty;

				tmp.totalValue       	= 0f;

				// 초기 고정 스킬
				tmp.LeaderSkillIndex    = temp.Value.LeaderSkillIndex;
				tmp.Cost                = temp.Value.Cost;

				// index counts filled passive slots. The base mob's passives that are not -1 are
				// packed from slot 0, and the card's A–D skills follow. For example, base
				// [3,-1,7,-1] fills slots 0–1, leaving index at 2, so a card A of 9 goes into slot
				// 2.
				int index = 0;
				for(int mobPassiveIndex = 0; mobPassiveIndex < 4; mobPassiveIndex++)
				{
					if(temp.Value.PassiveSkillIndexs[mobPassiveIndex] != -1 && index < 4)
					{
						tmp.PassvieSkillIndexs[index] = temp.Value.PassiveSkillIndexs[mobPassiveIndex];
						index++;
					}
				}

				// 카드 획득으로 주어지는 카드들의 스킬 셋팅
				int cardPassiveIndex = int.Parse(ChangeList[i].GetField("PassiveSkillA").ToString());
				if(cardPassiveIndex != -1)
				{
					tmp.PassvieSkillIndexs[index] = cardPassiveIndex;
					index++;
				}
				cardPassiveIndex = int.Parse(ChangeList[i].GetField("PassiveSkillB").ToString());
				if(cardPassiveIndex != -1)
				{
					tmp.PassvieSkillIndexs[index] = cardPassiveIndex;
					index++;
				}
				cardPassiveIndex = int.Parse(ChangeList[i].GetField("PassiveSkillC").ToString());
				if(cardPassiveIndex != -1)
				{
					tmp.PassvieSkillIndexs[index] = cardPassiveIndex;
					index++;
				}
				cardPassiveIndex = int.Parse(ChangeList[i].GetField("PassiveSkillD").ToString());
				if(cardPassiveIndex != -1)
				{
					tmp.PassvieSkillIndexs[index] = cardPassiveIndex;
					index++;
				}

				Managers.I.UserInfo.AddHeros(tmp,true);
				break;

			case EUtil.RewardType.CardPiece:
				int mobIndex = int.Parse(ChangeList[i].GetField("MobIndex").ToString());
				int pieceCount = int.Parse(ChangeList[i].GetField("Count").ToString());

				// An existing piece entry has its count overwritten with the server total;
				// otherwise a new entry is appended.
				if(Managers.I.UserInfo.GetBookHeroPiece(mobIndex) == null)
				{
					UserManager.HeroBookPiece newPiece = new UserManager.HeroBookPiece();
					newPiece.MobIndex= mobIndex;
					newPiece.Count = pieceCount;
					Managers.I.UserInfo.heroBookPiece.Add(newPiece);
				}else{
					Managers.I.UserInfo.GetBookHeroPiece(mobIndex).Count = pieceCount;
				}
			break;

			case EUtil.RewardType.Sticker:
				Item itemInfo = new Item();
				itemInfo.ItemAccountID 	= int.Parse(ChangeList[i].GetField("SerialNumber").ToString());
				itemInfo.Index 			= int.Parse(ChangeList[i].GetField("ItemIndex").ToString());
				itemInfo.Category 		= (EUtil.ItemCategory)(int.Parse(ChangeList[i].GetField("Category").ToString()));
				itemInfo.Rating 		= (EUtil.ItemRating)(int.Parse(ChangeList[i].GetField("Rating").ToString()));
				itemInfo.Name 			= ChangeList[i].GetField("Name").str;
				itemInfo.IsEquip		= 0;

				// Ability indexes of -1 are skipped. Stat sets 1–2 go to AbilitySets and passive
				// sets 1–3 to PassiveAbilitySets, each looked up through ItemAbilityData.
				int tmpIndex = int.Parse(ChangeList[i].GetField("StatAbilitySetIndex1").ToString());
				if(tmpIndex != -1)
				{
					itemInfo.AbilitySets.Add(ItemAbilityData.I.GetAbility(tmpIndex).Value);
				}

				tmpIndex = int.Parse(ChangeList[i].GetField("StatAbilitySetIndex2").ToString());
				if(tmpIndex != -1)
				{
					itemInfo.AbilitySets.Add(ItemAbilityData.I.GetAbility(tmpIndex).Value);
				}

				tmpIndex = int.Parse(ChangeList[i].GetField("PassiveAbilitySetIndex1").ToString());
				if(tmpIndex != -1)
				{
					itemInfo.PassiveAbilitySets.Add(ItemAbilityData.I.GetAbility(tmpIndex).Value);
				}

				tmpIndex = int.Parse(ChangeList[i].GetField("PassiveAbilitySetIndex2").ToString());
				if(tmpIndex != -1)
				{
					itemInfo.PassiveAbilitySets.Add(ItemAbilityData.I.GetAbility(tmpIndex).Value);
				}

				tmpIndex = int.Parse(ChangeList[i].GetField("PassiveAbilitySetIndex3").ToString());
				if(tmpIndex != -1)
				{
					itemInfo.PassiveAbilitySets.Add(ItemAbilityData.I.GetAbility(tmpIndex).Value);
				}

				Managers.I.UserInfo.Inventory.Add(itemInfo);
				break;
			case EUtil.RewardType.Master :
				Managers.I.UserInfo.MasterIndexs.Add(int.Parse(ChangeList[i].GetField("MasterIndex").ToString()));
			break;
			default:
				// An unrecognised type is only logged, and the loop goes on to the next change.
				Debug.LogError("no type");
				break;
			}
		}

		// The HUD top values and profile are refreshed once, after all changes have been applied.
		CFunc.GetHUDC().TopInfos.SetValueUpdate();
		CFunc.GetHUDC().TopInfos.SetProfileUpdate();         // 보상 획득시 리플도 재조정 해줘야 함.

		return rewardInfo;
	}



	public UserManager.HeroInfo pInfo {get; set;}
	#endregion
}
