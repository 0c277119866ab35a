using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Evolution lines (szData, keyed by the Index column: the mob index of each of the four stages)
/// and their material costs (szConfigData, keyed by row position: a cost for each config index
/// and mob property). Both are loaded lazily on the first access to I.
/// </summary>
public class TrainingEvolutionData
{
	public IDictionary<int, EvolutionInfo> EvolutionInfos = new SortedDictionary<int, EvolutionInfo>();
	public IDictionary<int, EvolutionConfigInfo> EvolutionConfigInfos = new SortedDictionary<int, EvolutionConfigInfo>();
	private static TrainingEvolutionData i;

	public static string szData = string.Empty;
	public static string szConfigData = string.Empty;
	public static TrainingEvolutionData I {
		get {
			if (i == null) {
				i = new TrainingEvolutionData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.TrainingEvolutionData);
				i.EvolutionDataTable(arrayList);

				arrayList = XMLMiniParser.ParseString(szConfigData, EUtil.DataType.TrainingEvolutionConfigData);
				i.EvolutionConfigDataTable(arrayList);

				szData = string.Empty;
				szConfigData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.EvolutionInfos.Clear();
			i.EvolutionInfos = null;
			i.EvolutionConfigInfos.Clear();
			i.EvolutionConfigInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// The evolution line that holds the mob, with the mob's stage (0 to 3) in CurrentStage. Null
	/// (and stage 0) when no line holds it.
	/// </summary>
	public EvolutionInfo? GetEvolutionInfo(int MobIndex, out int CurrentStage)
	{
		foreach( EvolutionInfo info in EvolutionInfos.Values )
		{
			int stage = Array.IndexOf(info.MobIndexs, MobIndex);
			if( stage != -1 )
			{
				CurrentStage = stage;
				return info;
			}
		}
		CurrentStage = 0;
		return null;
	}

	/// <summary>
	/// The material cost of a config index for a mob property. Null when unknown.
	/// </summary>
	public EvolutionConfigInfo? GetEvolutionConfigInfo(int Index, EUtil.MobProperty Property)
	{
		foreach( EvolutionConfigInfo info in EvolutionConfigInfos.Values )
		{
			if( info.Index == Index && info.Property == Property )
				return info;
		}
		return null;
	}

	public void EvolutionDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			EvolutionInfo info = new EvolutionInfo();
			info.MobIndexs = new int[4];

			Hashtable rowData = (Hashtable)pData[i];

			int index = int.Parse(rowData["Index"].ToString());
			// A stage whose mob is not in MobData (such as -1) is shown as missing.
			for(int n = 0; n < 4; n++)
			{
				info.MobIndexs[n] = int.Parse(rowData["MobIndex" + (n + 1)].ToString());
			}

			// A duplicate Index makes Add throw.
			EvolutionInfos.Add(index, info);
		}
	}

	public void EvolutionConfigDataTable(ArrayList pData)
	{
		for(int i = 1; i < pData.Count; i++)
		{
			EvolutionConfigInfo info = new EvolutionConfigInfo();

			Hashtable rowData = (Hashtable)pData[i];

			info.Index = int.Parse(rowData["Index"].ToString());
			info.Property = (EUtil.MobProperty)(int.Parse(rowData["Property"].ToString()));
			info.Material1_Type = int.Parse(rowData["Material1_Type"].ToString());
			info.Material1_Quantity = int.Parse(rowData["Material1_Quantity"].ToString());

			// Keyed by row position: an Index appears once for each property.
			EvolutionConfigInfos.Add(i, info);
		}
	}

	public struct EvolutionInfo
	{
		/// <summary>
		/// The mob index of each stage, first to last.
		/// </summary>
		public int[] MobIndexs;
	}

	public struct EvolutionConfigInfo
	{
		public int Index;
		public EUtil.MobProperty Property;
		/// <summary>
		/// Reward icon number of the material (Image/RewardIcon/&lt;n&gt;).
		/// </summary>
		public int Material1_Type;
		public int Material1_Quantity;
	}
}
