using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game constants from the Etc table, one row each: its Name column names the constant, its
/// Value column holds the integer. Loaded lazily from szData on the first read of a constant; a
/// constant the table lacks reads 0.
/// </summary>
public class EtcData
{
	public IDictionary<string, int> EtcInfos = new Dictionary<string, int>();
	private static EtcData i;

	public static string szData = string.Empty;
	private static EtcData I {
		get {
			if (i == null) {
				i = new EtcData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.EtcData);
				i.EtcDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.EtcInfos.Clear();
			i.EtcInfos = null;
			i = null;
			GC.Collect();
		}
	}

	public static int MonsterBasicMAXLevel { get { return I.GetValue("MonsterBasicMAXLevel"); } }
	public static int TranscendenceMAXLevel { get { return I.GetValue("TranscendenceMAXLevel"); } }
	public static int MAXMasterRefUserLevel { get { return I.GetValue("MAXMasterRefUserLevel"); } }
	public static int UseClearTicketCount { get { return I.GetValue("UseClearTicketCount"); } }
	public static int ConsumeAPMonsterBattle { get { return I.GetValue("ConsumeAPMonsterBattle"); } }
	public static int UnequipCost { get { return I.GetValue("UnequipCost"); } }

	int GetValue(string Name)
	{
		int value;
		EtcInfos.TryGetValue(Name, out value);
		return value;
	}

	public void EtcDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			Hashtable rowData = (Hashtable)pData[i];

			// A duplicate Name makes Add throw.
			EtcInfos.Add(rowData["Name"].ToString(), int.Parse(rowData["Value"].ToString()));
		}
	}
}
