/*
 * Talks to the game server over one socket.io connection. Initialize binds one answer handler per
 * request name. Each Send builds a pN/arg request that starts with the account ID and emits it on
 * "fromclient", and the matching Recv handler reads the answer event. Answers with a nonzero "e"
 * end in IsError's popup, while successful ones update Managers.I.UserInfo, the HUD or an open
 * screen. Initialize must run before any Send or Delete, since both use the socket it fetches.
 */
using UnityEngine;
using SocketIO;
using System.Collections.Generic;

/// <summary>
/// The socket side of WebManager: registering the answer handlers, sending, and the requests and
/// answers that Managers and the screens use. Every answer is an event named after its request.
/// </summary>
public partial class WebManager : MonoBehaviour {
	/// <summary>
	/// Null until Initialize runs; every send and Delete go through it.
	/// </summary>
	SocketIOComponent socket;

	public void Initialize()
	{
		// The socket is a component on the same Managers object.
		socket = GetComponent<SocketIOComponent>();
		// Each event name is the pN its request sends, because the answer comes back as an event
		// of that name.
		socket.On("getdailydungeonindex", RecvGetdailydungeonindex);
		socket.On("facebooklogin", RecvFacebooklogin);
		socket.On("coupon", RecvCoupon);
		socket.On("kick", RecvKick);
		socket.On("actiontimeupdate", RecvActiontimeUpdate);
		socket.On("townstate", RecvTownstate);
		socket.On("quickdungeonclear", RecvQuickDungeonClear);
		socket.On("selectmaster", RecvSelectMaster);
		socket.On("equipheroitem", RecvEquipheroitem);
		socket.On("unequipheroitem", RecvUnEquipheroitem);
		socket.On("sellheroitem", RecvSellheroitem);
	}

	public void Delete()
	{
		socket.Close();
	}

	public void Emit(string ev, SocketJSONObject data)
	{
		socket.Emit(ev, data);
	}

	// The common start of a request: {"pN": name, "arg": [account, ...]}; the caller adds the rest.
	SocketJSONObject NewRequest(string pN, out SocketJSONObject arg)
	{
		SocketJSONObject data = new SocketJSONObject(SocketJSONObject.Type.OBJECT);
		data.AddField("pN", pN);
		arg = new SocketJSONObject(SocketJSONObject.Type.ARRAY);
		data.AddField("arg", arg);
		// The account always comes first, so a caller's own arguments start at index 1:
		// SendQuickDungeonClear(3, 2) sends arg [account, 3, 2].
		arg.Add(Managers.I.UserInfo.AccountID);
		return data;
	}

	// On an error code: closes the spinner, shows the code's text and returns true.
	bool IsError(SocketIOEvent e, EUtil.PopupID popupID)
	{
		// The code is compared as text: "0" means success and any other text counts as an error.
		if(e.data["e"].ToString().Equals("0")) return false;
		// The spinner is closed here too, so a failed request that opened it does not leave it up.
		CFunc.Loading(false);
		// Each handler passes its own PopupID; the message is CFunc.SetError of the code, and the
		// close callback does nothing.
		PopupManager.P.ShowPopup(EUtil.PopType.Decide, popupID, LangData.Get("Text_38"), CFunc.SetError(e.data["e"].ToString()), _check=>{}, "", "", "");
		return true;
	}

	#region 행동력, 마을 상태
	public void SendActiontimeUpdate(int type)
	{
		SocketJSONObject arg;
		SocketJSONObject data = NewRequest("actiontimeupdate", out arg);
		// The type follows the account; this request opens no spinner.
		arg.Add(type);
		if(CFunc.isWebLog) Debug.Log("SendActiontimeUpdate!!!!!");
		Emit("fromclient", data);
	}

	public void RecvActiontimeUpdate(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvActiontimeUpdate=>" + e.data);
		if(IsError(e, EUtil.PopupID.ActionPoint)) return;

		Managers.I.UserInfo.CurrentActionPoint = int.Parse(e.data.GetField("CurrentActionPoint").ToString());
		Managers.I.UserInfo.MaxActionPoint = int.Parse(e.data.GetField("MaxActionPoint").ToString());
		Managers.I.UserInfo.ActionPointRemainTime = int.Parse(e.data.GetField("RemainSec").ToString());
		// The HUD gets the time left (RemainSec, in seconds) as text from CFunc.SecToFullTime.
		CFunc.GetHUDC().TopInfos.SetActionPoint(CFunc.SecToFullTime(Managers.I.UserInfo.ActionPointRemainTime,0));
	}

	public void SendTownstate()
	{
		// No arguments follow the account, so arg is discarded.
		SocketJSONObject data = NewRequest("townstate", out _);
		if(CFunc.isWebLog) Debug.Log("SendTownstate!!!!!");
		Emit("fromclient", data);
	}

	public void RecvTownstate(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvTownstate=>" + e.data);
		if(IsError(e, EUtil.PopupID.NetworkError)) return;

		Managers.I.UserInfo.Gold = int.Parse(e.data.GetField("Gold").ToString());
		Managers.I.UserInfo.Ohoo = int.Parse(e.data.GetField("Ohoo").ToString());
		// Only 1 sets the flag; any other number clears it.
		Managers.I.UserInfo.IsNewPost = int.Parse(e.data.GetField("IsNewPost").ToString()) == 1;
		// Refreshes the HUD from the values just stored, so those writes must come first.
		CFunc.GetHUDC().TopInfos.SetValueUpdate();
	}
	#endregion

	#region 빠른 전투
	public void SendQuickDungeonClear(int chapter, int dungeon)
	{
		CFunc.Loading(true);
		SocketJSONObject arg;
		SocketJSONObject data = NewRequest("quickdungeonclear", out arg);
		arg.Add(chapter);
		arg.Add(dungeon);
		if(CFunc.isWebLog) Debug.Log("SendQuickDungeonClear!!!!!");
		Emit("fromclient", data);
	}

	public void RecvQuickDungeonClear(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvQuickDungeonClear=>" + e.data);
		// An error ends here, before any experience or reward is read.
		if(IsError(e, EUtil.PopupID.DungeonIn)) return;
		CFunc.Loading(false);

		// Experience first, then the rewards and the totals (tickets, gold, action points).
		int addExp;
		bool isLevelUp;
		ChangeExp(e.data, out addExp, out isLevelUp);
		List<UserManager.RewardItem> rewards = GetRewardItems(e.data);
		int clearGold = int.Parse(e.data.GetField("ClearGold").ToString());
		// Event flags arrive as numbers, and only 1 counts as an event.
		bool isEventGold = int.Parse(e.data.GetField("IsEventGold").ToString()) == 1;
		bool isEventExp = int.Parse(e.data.GetField("IsEventExp").ToString()) == 1;

		// The results go to the quick battle popup only while it is open; otherwise this handler
		// shows nothing.
		if(UIQuickBattlePopup.GetActive())
		{
			UIQuickBattlePopup.GetInst().SetResult(isLevelUp, clearGold, addExp, rewards, isEventGold, isEventExp);
		}
	}
	#endregion

	#region 마스터 선택
	public void SendSelectMaster(int masterIndex)
	{
		CFunc.Loading(true);
		SocketJSONObject arg;
		SocketJSONObject data = NewRequest("selectmaster", out arg);
		arg.Add(masterIndex);
		if(CFunc.isWebLog) Debug.Log("SendSelectMaster!!!!!");
		Emit("fromclient", data);
	}

	public void RecvSelectMaster(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvSelectMaster=>" + e.data);
		if(IsError(e, EUtil.PopupID.Common)) return;
		CFunc.Loading(false);

		// The stored index is the server's echo, not the value sent, so a refused choice keeps the
		// old one.
		Managers.I.UserInfo.SelectMasterIndex = int.Parse(e.data.GetField("SelectMasterIndex").ToString());
	}
	#endregion

	#region 스티커 장착, 해제, 판매
	public void SendEquipheroitem(int mobAccountID, int equipPos, int itemAccountID)
	{
		CFunc.Loading(true);
		SocketJSONObject arg;
		SocketJSONObject data = NewRequest("equipheroitem", out arg);
		arg.Add(mobAccountID);
		arg.Add(equipPos);
		arg.Add(itemAccountID);
		if(CFunc.isWebLog) Debug.Log("SendEquipheroitem!!!!!");
		Emit("fromclient", data);
	}

	public void RecvEquipheroitem(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvEquipheroitem=>" + e.data);
		if(IsError(e, EUtil.PopupID.EquipItem)) return;
		CFunc.Loading(false);

		// The item list writes the slot, the equip flag and the removed item into the user data.
		if(UIItemList.GetActive())
		{
			// DelItem is the sticker that was in the slot and is now gone, or -1 when the slot was
			// empty, the same mark HeroInfo uses for empty slots.
			UIItemList.GetInst().EquipItemResult(int.Parse(e.data.GetField("MobAccountID").ToString()),
				int.Parse(e.data.GetField("EquipPos").ToString()),
				int.Parse(e.data.GetField("EquipItem").ToString()),
				int.Parse(e.data.GetField("DelItem").ToString()));
		}
	}

	public void SendUnEquipheroitem(int mobAccountID, int equipPos, int itemAccountID)
	{
		CFunc.Loading(true);
		SocketJSONObject arg;
		SocketJSONObject data = NewRequest("unequipheroitem", out arg);
		arg.Add(mobAccountID);
		arg.Add(equipPos);
		arg.Add(itemAccountID);
		if(CFunc.isWebLog) Debug.Log("SendUnEquipheroitem!!!!!");
		Emit("fromclient", data);
	}

	public void RecvUnEquipheroitem(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvUnEquipheroitem=>" + e.data);
		if(IsError(e, EUtil.PopupID.EquipItem)) return;
		CFunc.Loading(false);

		// Ohoo is the total left after paying for the unequip.
		int ohoo = int.Parse(e.data.GetField("Ohoo").ToString());
		// Stored before the list check, so the HUD shows the new total even when the item list is
		// closed.
		Managers.I.UserInfo.Ohoo = ohoo;
		CFunc.GetHUDC().TopInfos.SetValueUpdate();
		if(UIItemList.GetActive())
		{
			UIItemList.GetInst().UnEquipItemResult(int.Parse(e.data.GetField("MobAccountID").ToString()),
				int.Parse(e.data.GetField("EquipPos").ToString()),
				int.Parse(e.data.GetField("UnEquipItem").ToString()),
				ohoo);
		}
	}

	public void SendSellheroitem(int itemAccountID)
	{
		CFunc.Loading(true);
		SocketJSONObject arg;
		SocketJSONObject data = NewRequest("sellheroitem", out arg);
		arg.Add(itemAccountID);
		if(CFunc.isWebLog) Debug.Log("SendSellheroitem!!!!!");
		Emit("fromclient", data);
	}

	public void RecvSellheroitem(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvSellheroitem=>" + e.data);
		if(IsError(e, EUtil.PopupID.SellItem)) return;
		CFunc.Loading(false);

		// Gold is the total after the sale; the list refreshes the HUD and removes the item.
		Managers.I.UserInfo.Gold = int.Parse(e.data.GetField("Gold").ToString());
		// Gold is stored whether or not the list is open, but only the list receives PlusGold, the
		// amount the sale added.
		if(UIItemList.GetActive())
		{
			UIItemList.GetInst().SellItemResult(int.Parse(e.data.GetField("SellItem").ToString()),
				int.Parse(e.data.GetField("PlusGold").ToString()));
		}
	}
	#endregion
}
