using System;
using System.Collections;
using System.Collections.Generic;

public class BattlePosAdvantageData
{
	public IDictionary<int, AdvantageInfo> AdvantageInfos = new SortedDictionary<int, AdvantageInfo>();
	private static BattlePosAdvantageData i;

	public static string szData = string.Empty;
	public static BattlePosAdvantageData I {
		get {
			if (i == null) {
				i = new BattlePosAdvantageData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.BattlePosAdvantageData);
				i.AdvantageInfoDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.AdvantageInfos = null;
			i = null;
			GC.Collect();
		}
	}

	public AdvantageInfo? GetPosAdvantageInfosInfo(int index)
	{
		AdvantageInfo info;
		if( AdvantageInfos.TryGetValue(index, out info) )
		{
			return info;
		}

		return null;
	}

	/// <summary>
	/// An unknown index yields 0, the same value as a stored probability of 0, so callers cannot
	/// tell the two cases apart.
	/// </summary>
	public int GetPosAdvantageBeAttacted(int index)
	{
		AdvantageInfo info;
		if( AdvantageInfos.TryGetValue(index, out info) )
		{
			return info.ProbabilityBeAttacted;
		}

		return 0;
	}

	public void AdvantageInfoDataTable(ArrayList pData)
	{
		// Skips element 0 of the parsed list; every later element must be a Hashtable holding all
		// five columns.
		for(int i = 1; i < pData.Count; i++)
		{
			AdvantageInfo info = new AdvantageInfo();
			
			Hashtable rowData = (Hashtable)pData[i];
			
			string szValue = rowData["PositionIndex"].ToString();
			info.PositionIndex = int.Parse(szValue);
			
			szValue = rowData["ProbabilityBeAttacted"].ToString();
			info.ProbabilityBeAttacted = int.Parse(szValue);
			
			szValue = rowData["DamageBonus"].ToString();
			// float.Parse reads with the current culture's number format.
			info.DamageBonus = float.Parse(szValue);
			
			szValue = rowData["DefenceBonus"].ToString();
			info.DefenceBonus = float.Parse(szValue);
			
			szValue = rowData["StaminaBonus"].ToString();
			info.StaminaBonus = float.Parse(szValue);
			
			// Add throws if two rows share a PositionIndex.
			AdvantageInfos.Add(info.PositionIndex, info);
		}
	}

	public struct AdvantageInfo
	{
		public int PositionIndex;
		public int ProbabilityBeAttacted;
		public float DamageBonus;
		public float DefenceBonus;
		public float StaminaBonus;
	}
}
