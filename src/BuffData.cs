/*
 * Loads buff definitions from the text in szData on the first read of I, and then empties szData.
 * Each row becomes a BuffInfo with exactly two condition slots, two target slots and two
 * attribute-change slots, filled from numbered columns. Entries are keyed by their position in the
 * parsed list, not by the Index column, and GetBuffInfo looks them up by that position. BuffInfo
 * is a struct, but its three arrays are shared by every copy of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BuffData
{
	public IDictionary<int, BuffInfo> BuffInfos = new SortedDictionary<int, BuffInfo>();
	private static BuffData i;

	public static string szData = string.Empty;
	public static BuffData I {
		get {
			if (i == null) {
				i = new BuffData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.ActiveBuffData);
				i.BuffDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.BuffInfos.Clear();
			i.BuffInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// Looks up by key, which is the row position (see BuffDataTable). Null when unknown.
	/// </summary>
	public BuffInfo? GetBuffInfo(int Index)
	{
		BuffInfo info;
		if( BuffInfos.TryGetValue(Index, out info) )
		{
			return info;
		}
		return null;
	}

	/// <summary>
	/// For each row from element 1 onward, reads the name, type, effect, the two conditions, the
	/// two targets, the two attribute changes, the turn settings and the display fields.
	/// </summary>
	public void BuffDataTable(ArrayList pData)
	{
		for(int i = 1; i < pData.Count; i++)
		{
			BuffInfo info = new BuffInfo();
			// Each array is given exactly two slots, which the numbered columns below fill; code
			// reading them must not go past index 1.
			info.BuffConditionInfo = new BuffConditionInfo[2];
			info.BuffTargetInfo = new BuffTargetInfo[2];
			info.BuffAttType = new BuffAttributeInfo[2];
			
			Hashtable rowData = (Hashtable)pData[i];
			
			string szValue = rowData["Index"].ToString();
			info.Index = int.Parse(szValue);

			info.Name = rowData["Name"].ToString();
			
			szValue = rowData["BuffType"].ToString();
			// The enum casts do not check the range, so any integer in the data is stored as it
			// is.
			info.BuffType = (EUtil.BuffType)(int.Parse(szValue));

			szValue = rowData["EffectKind"].ToString();
			info.BuffEffectKind = (EUtil.BuffEffectKind)(int.Parse(szValue));
			
			szValue = rowData["EffectType"].ToString();
			info.BuffEffect = (EUtil.BuffEffect)(int.Parse(szValue));
			
			szValue = rowData["Condition1_Property"].ToString();
			info.BuffConditionInfo[0].Property = (EUtil.MobProperty)(int.Parse(szValue));
			
			szValue = rowData["Condition1_MainType"].ToString();
			info.BuffConditionInfo[0].MainType = (EUtil.MobMainType)(int.Parse(szValue));
			
			szValue = rowData["Condition1_SubType"].ToString();
			info.BuffConditionInfo[0].SubType = (EUtil.MobSubType)(int.Parse(szValue));
			
			szValue = rowData["Condition1_Count"].ToString();
			info.BuffConditionInfo[0].Count = int.Parse(szValue);
			
			szValue = rowData["Condition2_Property"].ToString();
			info.BuffConditionInfo[1].Property = (EUtil.MobProperty)(int.Parse(szValue));
			
			szValue = rowData["Condition2_MainType"].ToString();
			info.BuffConditionInfo[1].MainType = (EUtil.MobMainType)(int.Parse(szValue));
			
			szValue = rowData["Condition2_SubType"].ToString();
			info.BuffConditionInfo[1].SubType = (EUtil.MobSubType)(int.Parse(szValue));
			
			szValue = rowData["Condition2_Count"].ToString();
			info.BuffConditionInfo[1].Count = int.Parse(szValue);
			
			szValue = rowData["Target1_Property"].ToString();
			info.BuffTargetInfo[0].Property = (EUtil.MobProperty)(int.Parse(szValue));
			
			szValue = rowData["Target1_MainType"].ToString();
			info.BuffTargetInfo[0].MainType = (EUtil.MobMainType)(int.Parse(szValue));
			
			szValue = rowData["Target1_SubType"].ToString();
			info.BuffTargetInfo[0].SubType = (EUtil.MobSubType)(int.Parse(szValue));
			
			szValue = rowData["Target2_Property"].ToString();
			info.BuffTargetInfo[1].Property = (EUtil.MobProperty)(int.Parse(szValue));
			
			szValue = rowData["Target2_MainType"].ToString();
			info.BuffTargetInfo[1].MainType = (EUtil.MobMainType)(int.Parse(szValue));
	
			szValue = rowData["Targe2t_SubType"].ToString();
			info.BuffTargetInfo[1].SubType = (EUtil.MobSubType)(int.Parse(szValue));


			szValue = rowData["AddType1"].ToString();
			info.BuffAttType[0].AddType = (EUtil.BuffAddType)(int.Parse(szValue));
			
			szValue = rowData["AttributeType1"].ToString();
			info.BuffAttType[0].AttrType = (EUtil.AttributeType)(int.Parse(szValue));
			
			szValue = rowData["AddValue1"].ToString();
			// float.Parse reads with the current culture's number format.
			info.BuffAttType[0].AddValue = float.Parse(szValue);
			
			szValue = rowData["AddType2"].ToString();
			info.BuffAttType[1].AddType = (EUtil.BuffAddType)(int.Parse(szValue));
			
			szValue = rowData["AttributeType2"].ToString();
			info.BuffAttType[1].AttrType = (EUtil.AttributeType)(int.Parse(szValue));
			
			szValue = rowData["AddValue2"].ToString();
			info.BuffAttType[1].AddValue = float.Parse(szValue);			

		
			szValue = rowData["TurnCheckType"].ToString();
			info.TurnCheck = (EUtil.BuffTurnCheckType)(int.Parse(szValue));
			
			szValue = rowData["TurnCnt"].ToString();
			info.TurnCnt = int.Parse(szValue);

			szValue = rowData["ImageIndex"].ToString();
			info.ImageIndex = int.Parse(szValue);

			info.Desc = rowData["Desc"].ToString();

			info.IconIndex = int.Parse(rowData["Icon"].ToString());

			// The key is the loop position: the first data row gets key 1, the next key 2, and so
			// on, whatever Index says. Two rows may share an Index without a clash.
			BuffInfos.Add(i, info);
		}
	}

	/// <summary>
	/// One requirement a buff checks for. Count carries two special values that the methods below
	/// test.
	/// </summary>
	public struct BuffConditionInfo
	{
		public EUtil.MobProperty Property;
		public EUtil.MobMainType MainType;
		public EUtil.MobSubType SubType;
		public int Count;
		
		/// <summary>
		/// A Count of 0 makes IsDontFind true.
		/// </summary>
		public bool IsDontFind() { return Count == 0; }
		/// <summary>
		/// A Count of -1 makes IsFindEceptionMe true.
		/// </summary>
		public bool IsFindEceptionMe() { return Count == -1; }
	}

	
	public struct BuffTargetInfo
	{
		public EUtil.MobProperty Property;
		public EUtil.MobMainType MainType;
		public EUtil.MobSubType SubType;
	}
	
	public struct BuffAttributeInfo
	{
		public EUtil.BuffAddType AddType;
		public EUtil.AttributeType AttrType;
		public float AddValue;
	}
	
	/// <summary>
	/// A value type that holds array references, so copying a BuffInfo shares the condition, target
	/// and attribute arrays rather than duplicating them.
	/// </summary>
	public struct BuffInfo
	{
		public int Index;
		public string Name;
		public EUtil.BuffType BuffType;
		public EUtil.BuffEffectKind BuffEffectKind;
		public EUtil.BuffEffect BuffEffect;
		public BuffConditionInfo[] BuffConditionInfo;
		public BuffTargetInfo[] BuffTargetInfo;
		public EUtil.BuffTurnCheckType TurnCheck;
		public int TurnCnt;
		public BuffAttributeInfo[] BuffAttType;
		public int IconIndex;
		public int ImageIndex;
		public string Desc;
	}
}
