using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Monster (card) table keyed by the Index column and loaded lazily from szData. HP, Attack and
/// Defense are the level-1 values; HPUp, AttackUp and DefenseUp are added once per level above 1.
/// </summary>
public class MobData
{
	public IDictionary<int, MobInfo> MobInfos = new SortedDictionary<int, MobInfo>();
	private static MobData i;

	public static string szData = string.Empty;
	public static MobData I {
		get {
			if (i == null) {
				i = new MobData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.MobData);
				i.MobDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.MobInfos.Clear();
			i.MobInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// The level-1 record. Null when unknown.
	/// </summary>
	public MobInfo? GetMobInfo(int Index)
	{
		MobInfo info;
		if( MobInfos.TryGetValue(Index, out info) )
		{
			return info;
		}
		return null;
	}

	/// <summary>
	/// The record with HP, Attack and Defense grown to the given level; for example HP 100 with
	/// HPUp 10 gives 190 at level 10. Null when unknown.
	/// </summary>
	public MobInfo? GetMobInfo(int Index, int Level)
	{
		MobInfo info;
		if( MobInfos.TryGetValue(Index, out info) )
		{
			info.HP += info.HPUp * (Level - 1);
			info.Attack += info.AttackUp * (Level - 1);
			info.Defense += info.DefenseUp * (Level - 1);
			return info;
		}
		return null;
	}

	public void MobDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			MobInfo info = new MobInfo();
			info.PassiveSkillIndexs = new int[4];

			Hashtable rowData = (Hashtable)pData[i];

			info.Index = int.Parse(rowData["Index"].ToString());
			info.Name = rowData["Name"].ToString();
			info.Icon = rowData["Icon"].ToString();
			info.Rating = int.Parse(rowData["Rating"].ToString());
			info.eProperty = (EUtil.MobProperty)(int.Parse(rowData["Property"].ToString()));
			info.LeaderSkillIndex = int.Parse(rowData["LeaderSkillIndex"].ToString());
			for(int n = 0; n < 4; n++)
			{
				info.PassiveSkillIndexs[n] = int.Parse(rowData["PassiveSkill" + (n + 1)].ToString());
			}
			info.Cost = int.Parse(rowData["Cost"].ToString());
			info.HP = int.Parse(rowData["HP"].ToString());
			info.Attack = int.Parse(rowData["Attack"].ToString());
			info.Defense = int.Parse(rowData["Defense"].ToString());
			info.HPUp = int.Parse(rowData["HPUp"].ToString());
			info.AttackUp = int.Parse(rowData["AttackUp"].ToString());
			info.DefenseUp = int.Parse(rowData["DefenseUp"].ToString());
			info.CriticalPercent = float.Parse(rowData["CriticalPercent"].ToString());
			info.CriticalDamage = float.Parse(rowData["CriticalDamage"].ToString());
			info.Avoid = float.Parse(rowData["Avoid"].ToString());
			info.Accuracy = float.Parse(rowData["Accuracy"].ToString());
			info.EquipItemCount = int.Parse(rowData["EquipItemCount"].ToString());
			info.Height = float.Parse(rowData["Height"].ToString());

			// A duplicate Index makes Add throw.
			MobInfos.Add(info.Index, info);
		}
	}

	public struct MobInfo
	{
		public int Index;
		public string Name;
		public string Icon;
		public int Rating;
		public EUtil.MobProperty eProperty;
		public int LeaderSkillIndex;
		/// <summary>
		/// Four fixed passive skills; -1 marks an empty slot.
		/// </summary>
		public int[] PassiveSkillIndexs;
		public int Cost;
		public int HP;
		public int Attack;
		public int Defense;
		public int HPUp;
		public int AttackUp;
		public int DefenseUp;
		public float CriticalPercent;
		public float CriticalDamage;
		public float Avoid;
		public float Accuracy;
		public int EquipItemCount;
		/// <summary>
		/// Model height, used to place the HP bar above the monster.
		/// </summary>
		public float Height;
	}
}
