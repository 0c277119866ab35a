using System;
using System.Collections;
using System.Collections.Generic;

public class DailyDungeonData
{
	public IDictionary<int, DungeonInfo> DungeonInfos = new SortedDictionary<int, DungeonInfo>();
	private static DailyDungeonData i;

	public static string szData = string.Empty;
	public static DailyDungeonData I {
		get {
			if (i == null) {
				i = new DailyDungeonData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.DailyDungeonData);
				i.DungeonDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.DungeonInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// Scans the values in ascending key order and returns the first whose Index matches. Because
	/// entries are stored under their own Index, this finds the same entry a direct key lookup
	/// would.
	/// </summary>
	public DungeonInfo? GetDungeon(int Index)
	{
		foreach( DungeonInfo info in DungeonInfos.Values )
		{
			if(info.Index == Index)
				return info;
		}
		return null;
	}

	public void DungeonDataTable(ArrayList pData)
	{
		// Starts at element 1, so element 0 of the parsed list never becomes a dungeon.
		for(int i = 1; i < pData.Count; i++)
		{
			DungeonInfo info = new DungeonInfo();
			
			Hashtable rowData = (Hashtable)pData[i];
			
			string szValue = rowData["Index"].ToString();
			info.Index = int.Parse(szValue);
			
			info.Symbol = rowData["Symbol"].ToString();
			
			info.DungeonName = rowData["DungeonName"].ToString();
			
			info.DungeonDesc = rowData["DungeonDesc"].ToString();
			
			info.Easy_Mapimage = rowData["Easy_Mapimage"].ToString();

			szValue = rowData["Easy_MapIndex"].ToString();
			info.Easy_MapIndex = int.Parse(szValue);
			
			szValue = rowData["Easy_ClearGold"].ToString();
			info.Easy_ClearGold = int.Parse(szValue);
			
			szValue = rowData["Easy_RewardIndex"].ToString();
			info.Easy_RewardIndex = int.Parse(szValue);
			
			info.Normal_Mapimage = rowData["Normal_Mapimage"].ToString();

			szValue = rowData["Normal_MapIndex"].ToString();
			info.Normal_MapIndex = int.Parse(szValue);
			
			szValue = rowData["Normal_ClearGold"].ToString();
			info.Normal_ClearGold = int.Parse(szValue);
			
			szValue = rowData["Normal_RewardIndex"].ToString();
			info.Normal_RewardIndex = int.Parse(szValue);

			info.Hard_Mapimage = rowData["Hard_Mapimage"].ToString();
			
			szValue = rowData["Hard_MapIndex"].ToString();
			info.Hard_MapIndex = int.Parse(szValue);
			
			szValue = rowData["Hard_ClearGold"].ToString();
			info.Hard_ClearGold = int.Parse(szValue);
			
			szValue = rowData["Hard_RewardIndex"].ToString();
			info.Hard_RewardIndex = int.Parse(szValue);

			szValue = rowData["MasterSkillPoint"].ToString();
			info.MasterSkillPoint = int.Parse(szValue);

			// Add throws if two rows share an Index.
			DungeonInfos.Add(info.Index, info);
		}
	}
	
	public struct DungeonInfo
	{
		public int Index;
		public string Symbol;
		public string DungeonName;
		public string DungeonDesc;
		public string Easy_Mapimage;
		public int Easy_MapIndex;
		public int Easy_ClearGold;
		public int Easy_RewardIndex;
		public string Normal_Mapimage;
		public int Normal_MapIndex;
		public int Normal_ClearGold;
		public int Normal_RewardIndex;
		public string Hard_Mapimage;
		public int Hard_MapIndex;
		public int Hard_ClearGold;
		public int Hard_RewardIndex;
		public int MasterSkillPoint;
		
		/// <summary>
		/// Sets Index to -1 and every other field to empty or 0. The parser does not call it, since
		/// every field is assigned from the row.
		/// </summary>
		public void Init(){
			Index = -1;
			Symbol = string.Empty;
			DungeonName = string.Empty;
			DungeonDesc = string.Empty;
			Easy_Mapimage = string.Empty;
			Easy_MapIndex = 0;
			Easy_ClearGold = 0;
			Easy_RewardIndex = 0;
			Normal_Mapimage = string.Empty;
			Normal_MapIndex = 0;
			Normal_ClearGold = 0;
			Normal_RewardIndex = 0;
			Hard_Mapimage = string.Empty;
			Hard_MapIndex = 0;
			Hard_ClearGold = 0;
			Hard_RewardIndex = 0;
			MasterSkillPoint = 0;
		}
	}	
}
