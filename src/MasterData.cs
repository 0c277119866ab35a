using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Master (commander) table keyed by the Index column and loaded lazily from szData.
/// </summary>
public class MasterData
{
	public IDictionary<int, MasterInfo> MasterInfos = new SortedDictionary<int, MasterInfo>();
	private static MasterData i;

	public static string szData = string.Empty;
	public static MasterData I {
		get {
			if (i == null) {
				i = new MasterData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.MasterData);
				i.MasterDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.MasterInfos.Clear();
			i.MasterInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// Null when unknown.
	/// </summary>
	public MasterInfo? GetMasterInfo(int Index)
	{
		MasterInfo info;
		if( MasterInfos.TryGetValue(Index, out info) )
		{
			return info;
		}
		return null;
	}

	public void MasterDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			MasterInfo info = new MasterInfo();
			info.Buffs = new int[4];

			Hashtable rowData = (Hashtable)pData[i];

			int index = int.Parse(rowData["Index"].ToString());
			info.Name = rowData["Name"].ToString();
			info.Desc = rowData["Desc"].ToString();
			info.Resources = rowData["Resources"].ToString();
			info.Texture = rowData["Texture"].ToString();
			info.ActiveSkillIndex1 = int.Parse(rowData["ActiveSkillIndex1"].ToString());
			info.ActiveSkillIndex2 = int.Parse(rowData["ActiveSkillIndex2"].ToString());
			info.ActiveSkillIcon1 = rowData["ActiveSkillIcon1"].ToString();
			info.ActiveSkillIcon2 = rowData["ActiveSkillIcon2"].ToString();
			for(int n = 0; n < 4; n++)
			{
				info.Buffs[n] = int.Parse(rowData["Buff" + (n + 1)].ToString());
			}

			// A duplicate Index makes Add throw.
			MasterInfos.Add(index, info);
		}
	}

	public struct MasterInfo
	{
		public string Name;
		public string Desc;
		/// <summary>
		/// Prefab name under Player/.
		/// </summary>
		public string Resources;
		public string Texture;
		/// <summary>
		/// -1 marks an empty skill slot.
		/// </summary>
		public int ActiveSkillIndex1;
		public int ActiveSkillIndex2;
		public string ActiveSkillIcon1;
		public string ActiveSkillIcon2;
		/// <summary>
		/// Four passive buffs (BuffData keys); -1 marks an empty slot.
		/// </summary>
		public int[] Buffs;
	}
}
