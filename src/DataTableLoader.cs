using System.Collections.Generic;
using UnityEngine;
using SocketIO;

/// <summary>
/// Loads game data from the game server: WebLoad asks for the named data, and the answer (an event
/// of the same name) hands its text to the table of the DataType asked for. The server status
/// ("ManagementServerStatus") answers with the server's OverhaulState instead, kept in ServerState.
/// </summary>
public class DataTableLoader : MonoBehaviour
{
	// The server's state from the last server-status answer.
	internal EUtil.OverhaulState ServerState;

	// The data type asked for under each request name.
	Dictionary<string, EUtil.DataType> requests = new Dictionary<string, EUtil.DataType>();

	public void Initialize()
	{
	}

	public void Delete()
	{
	}

	/// <summary>
	/// Asks the server every time (the only caller forces the load); the version goes along.
	/// </summary>
	public void WebLoad(EUtil.DataType type, string name, EUtil.FileData fileData, int version)
	{
		if(!requests.ContainsKey(name))
			Managers.I.Socket.On(name, RecvWebLoad);
		requests[name] = type;

		SocketJSONObject data = new SocketJSONObject(SocketJSONObject.Type.OBJECT);
		data.AddField("pN", name);
		SocketJSONObject arg = new SocketJSONObject(SocketJSONObject.Type.ARRAY);
		data.AddField("arg", arg);
		arg.Add(version);
		Managers.I.Web.Emit("fromclient", data);
	}

	public void RecvWebLoad(SocketIOEvent e)
	{
		if(e.data == null) return;
		if(CFunc.isWebLog) Debug.Log("RecvWebLoad=>" + e.data);

		if(!e.data["e"].ToString().Equals("0"))
		{
			PopupManager.P.ShowPopup(EUtil.PopType.Decide, EUtil.PopupID.NetworkError, LangData.Get("Text_38"), CFunc.SetError(e.data["e"].ToString()), _check=>{}, "", "", "");
			return;
		}

		EUtil.DataType type = requests[e.name];
		if(type == EUtil.DataType.ServerStatus)
		{
			ServerState = (EUtil.OverhaulState)int.Parse(e.data.GetField("State").ToString());
			Debug.Log("ServerStatus => " + ServerState);
			return;
		}

		// A table reads its text at its first use (or the first after its Delete).
		string text = e.data.GetField("Data").str;
		switch(type)
		{
		case EUtil.DataType.AchievementData: AchievementData.szData = text; break;
		case EUtil.DataType.BattlePosAdvantageData: BattlePosAdvantageData.szData = text; break;
		case EUtil.DataType.ActiveBuffData: BuffData.szData = text; break;
		case EUtil.DataType.CaptureData: CaptureData.szData = text; break;
		case EUtil.DataType.DailyDungeonData: DailyDungeonData.szData = text; break;
		case EUtil.DataType.DailyEventRewardData: DailyEventRewardData.szData = text; break;
		case EUtil.DataType.DungeonData: DungeonData.szData = text; break;
		case EUtil.DataType.EtcData: EtcData.szData = text; break;
		case EUtil.DataType.EventNoticeData: EventNoticeData.szData = text; break;
		case EUtil.DataType.ItemAbilityData: ItemAbilityData.szData = text; break;
		case EUtil.DataType.MasterData: MasterData.szData = text; break;
		case EUtil.DataType.MobData: MobData.szData = text; break;
		case EUtil.DataType.Skill: SkillData.szData = text; break;
		case EUtil.DataType.TrainingEvolutionData: TrainingEvolutionData.szData = text; break;
		case EUtil.DataType.TrainingEvolutionConfigData: TrainingEvolutionData.szConfigData = text; break;
		case EUtil.DataType.TrainingProductionData: TrainingProductionData.szData = text; break;
		default: Debug.LogError("DataTableLoader: no table for " + type); break;
		}
	}
}
