using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Story dungeon table (a chapter holds numbered dungeons), loaded lazily from szData. Rows are
/// keyed by row position and found by their Chapter and Dungeon columns.
/// </summary>
public class DungeonData
{
	public IDictionary<int, DungeonInfo> DungeonInfos = new SortedDictionary<int, DungeonInfo>();
	private static DungeonData i;

	public static string szData = string.Empty;
	public static DungeonData I {
		get {
			if (i == null) {
				i = new DungeonData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.DungeonData);
				i.DungeonDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	/// <summary>
	/// Null when the chapter has no such dungeon.
	/// </summary>
	public DungeonInfo? GetDungeonInfo(int Chapter, int Dungeon)
	{
		foreach( DungeonInfo info in DungeonInfos.Values )
		{
			if( info.Chapter == Chapter && info.Dungeon == Dungeon )
				return info;
		}
		return null;
	}

	public void DungeonDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			DungeonInfo info = new DungeonInfo();

			Hashtable rowData = (Hashtable)pData[i];

			info.Chapter = int.Parse(rowData["Chapter"].ToString());
			info.Dungeon = int.Parse(rowData["Dungeon"].ToString());
			// A LangData key.
			info.DungeonName = rowData["DungeonName"].ToString();

			DungeonInfos.Add(i, info);
		}
	}

	public struct DungeonInfo
	{
		public int Chapter;
		public int Dungeon;
		public string DungeonName;
	}
}
