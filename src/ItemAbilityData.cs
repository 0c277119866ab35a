using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sticker ability table keyed by the Index column and loaded lazily from szData.
/// </summary>
public class ItemAbilityData
{
	public IDictionary<int, AbilityInfo> AbilityInfos = new SortedDictionary<int, AbilityInfo>();
	private static ItemAbilityData i;

	public static string szData = string.Empty;
	public static ItemAbilityData I {
		get {
			if (i == null) {
				i = new ItemAbilityData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.ItemAbilityData);
				i.AbilityDataTable(arrayList);

				// No member here resets i, so the text is parsed once and can be dropped.
				szData = string.Empty;
			}

			return i;
		}
	}

	/// <summary>
	/// Null when unknown.
	/// </summary>
	public AbilityInfo? GetAbility(int Index)
	{
		AbilityInfo info;
		if( AbilityInfos.TryGetValue(Index, out info) )
		{
			return info;
		}
		return null;
	}

	public void AbilityDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			AbilityInfo info = new AbilityInfo();

			Hashtable rowData = (Hashtable)pData[i];

			int index = int.Parse(rowData["Index"].ToString());
			info.Rarity = int.Parse(rowData["Rarity"].ToString());
			info.AddType = (EUtil.ItemAddType)(int.Parse(rowData["AddType"].ToString()));
			info.StatCategory = (EUtil.ItemAbility)(int.Parse(rowData["StatCategory"].ToString()));
			info.AddValue = float.Parse(rowData["AddValue"].ToString());

			// A repeated Index makes Add throw.
			AbilityInfos.Add(index, info);
		}
	}

	public struct AbilityInfo
	{
		public int Rarity;
		/// <summary>
		/// Plus adds AddValue as it is. PercentInc adds that percent of the hero's HP, attack or
		/// defence: AddValue 10 on an Attack of 200 gives 20.
		/// </summary>
		public EUtil.ItemAddType AddType;
		public EUtil.ItemAbility StatCategory;
		public float AddValue;
	}
}
