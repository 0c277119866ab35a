using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Card-piece production table keyed by the Index column and loaded lazily from szData.
/// </summary>
public class TrainingProductionData
{
	public IDictionary<int, TrainingProductionInfo> TrainingProductionInfos = new SortedDictionary<int, TrainingProductionInfo>();
	private static TrainingProductionData i;

	public static string szData = string.Empty;
	public static TrainingProductionData I {
		get {
			if (i == null) {
				i = new TrainingProductionData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.TrainingProductionData);
				i.TrainingProductionDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.TrainingProductionInfos.Clear();
			i.TrainingProductionInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// Null when unknown.
	/// </summary>
	public TrainingProductionInfo? GetTrainingProductionInfo(int Index)
	{
		TrainingProductionInfo info;
		if( TrainingProductionInfos.TryGetValue(Index, out info) )
		{
			return info;
		}
		return null;
	}

	public void TrainingProductionDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			TrainingProductionInfo info = new TrainingProductionInfo();

			Hashtable rowData = (Hashtable)pData[i];

			int index = int.Parse(rowData["Index"].ToString());
			// A LangData key.
			info.szPieceName = rowData["PieceName"].ToString();

			// A duplicate Index makes Add throw.
			TrainingProductionInfos.Add(index, info);
		}
	}

	public struct TrainingProductionInfo
	{
		public string szPieceName;
	}
}
