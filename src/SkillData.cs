using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Skill table keyed by the Index column and loaded lazily from szData.
/// </summary>
public class SkillData
{
	public IDictionary<int, SkillInfo> SkillInfos = new SortedDictionary<int, SkillInfo>();
	private static SkillData i;

	public static string szData = string.Empty;
	public static SkillData I {
		get {
			if (i == null) {
				i = new SkillData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.Skill);
				i.SkillDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.SkillInfos.Clear();
			i.SkillInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// Null when unknown.
	/// </summary>
	public SkillInfo? GetSkill(int Index)
	{
		SkillInfo info;
		if( SkillInfos.TryGetValue(Index, out info) )
		{
			return info;
		}
		return null;
	}

	public void SkillDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			SkillInfo info = new SkillInfo();

			Hashtable rowData = (Hashtable)pData[i];

			int index = int.Parse(rowData["Index"].ToString());
			info.attackType = (EUtil.AttackType)(int.Parse(rowData["AttackType"].ToString()));
			// Name and content are LangData keys.
			info.SkillName = rowData["SkillName"].ToString();
			info.SkillContent = rowData["SkillContent"].ToString();

			// A duplicate Index makes Add throw.
			SkillInfos.Add(index, info);
		}
	}

	public struct SkillInfo
	{
		public EUtil.AttackType attackType;
		public string SkillName;
		public string SkillContent;
	}
}
