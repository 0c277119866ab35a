using System;
using System.Collections;
using System.Collections.Generic;

public class AchievementData
{
	/// <summary>
	/// Sorted by Index, so enumerating Values yields achievements in ascending Index order.
	/// </summary>
	public IDictionary<int, AchievementInfo> AchievementInfos = new SortedDictionary<int, AchievementInfo>();
	private static AchievementData i;

	public static string szData = string.Empty;
	public static AchievementData I {
		get {
			if (i == null) {
				i = new AchievementData();

				// The parsed list is handed straight to AchievementDataTable, which skips its
				// element 0.
				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.AchievementData);
				i.AchievementDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.AchievementInfos.Clear();
			i.AchievementInfos = null;
			i = null;
			GC.Collect();
		}
	}

	public void Init(EUtil.AssignCategory category)
	{
		// Iterates over a copy of the keys so that entries can be written back while the loop
		// runs, without enumerating the live key collection.
		foreach( int key in new List<int>(AchievementInfos.Keys) )
		{
			// The indexer returns a copy of the struct, so Init changes only the local value until
			// it is assigned back below.
			AchievementInfo info = AchievementInfos[key];
			if( info.Category == category )
			{
				info.Init();
				AchievementInfos[key] = info;
			}
		}
	}
	/// <summary>
	/// Returns true only when the updated entry is complete and unclaimed. For example, with
	/// MaxCount 10, passing count 10 and reward false returns true, but count 11 returns false
	/// because the test needs exact equality. An unknown Index changes nothing and returns false.
	/// </summary>
	public bool SetAchievementInfo(int Index, int count, bool reward)
	{
		if( AchievementInfos.ContainsKey(Index) )
		{
			// Builds a fresh value from the stored one because a struct read from the dictionary
			// cannot be changed in place.
			AchievementInfo selectedInfo = new AchievementInfo();
			selectedInfo.Index = AchievementInfos[Index].Index;
			selectedInfo.Category = AchievementInfos[Index].Category;
			selectedInfo.Type = AchievementInfos[Index].Type;
			selectedInfo.MaxCount = AchievementInfos[Index].MaxCount;
			selectedInfo.RewardIndex = AchievementInfos[Index].RewardIndex;
			selectedInfo.Desc = AchievementInfos[Index].Desc;
			selectedInfo.Name = AchievementInfos[Index].Name;

			selectedInfo.Count = count;
			selectedInfo.IsReward = reward;


			AchievementInfos[Index] = selectedInfo;
			if( false == selectedInfo.IsReward && selectedInfo.MaxCount == selectedInfo.Count )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True if any achievement has Count exactly equal to MaxCount and its reward not yet claimed.
	/// </summary>
	public bool IsHaveAchievementReward()
	{
		foreach( AchievementInfo info in AchievementInfos.Values )
		{
			if( info.Count == info.MaxCount && false == info.IsReward )
				return true;
		}
		return false;
	}
	/// <summary>
	/// Updates only Count and keeps the stored IsReward. An unknown Index is ignored.
	/// </summary>
	public void SetAchievementInfo(int Index, int count)
	{
		if( AchievementInfos.ContainsKey(Index) )
		{
			AchievementInfo selectedInfo = new AchievementInfo();
			selectedInfo.Index = AchievementInfos[Index].Index;
			selectedInfo.Category = AchievementInfos[Index].Category;
			selectedInfo.Type = AchievementInfos[Index].Type;
			selectedInfo.MaxCount = AchievementInfos[Index].MaxCount;
			selectedInfo.RewardIndex = AchievementInfos[Index].RewardIndex;
			selectedInfo.Desc = AchievementInfos[Index].Desc;
			selectedInfo.Name = AchievementInfos[Index].Name;
			
			selectedInfo.Count = count;
			selectedInfo.IsReward = AchievementInfos[Index].IsReward;

			AchievementInfos[Index] = selectedInfo;
		}
	}
	/// <summary>
	/// Updates only IsReward and keeps the stored Count. An unknown Index is ignored.
	/// </summary>
	public void SetAchievementInfo(int Index, bool reward)
	{
		if( AchievementInfos.ContainsKey(Index) )
		{
			AchievementInfo selectedInfo = new AchievementInfo();
			selectedInfo.Index = AchievementInfos[Index].Index;
			selectedInfo.Category = AchievementInfos[Index].Category;
			selectedInfo.Type = AchievementInfos[Index].Type;
			selectedInfo.MaxCount = AchievementInfos[Index].MaxCount;
			selectedInfo.RewardIndex = AchievementInfos[Index].RewardIndex;
			selectedInfo.Count = AchievementInfos[Index].Count;
			selectedInfo.Desc = AchievementInfos[Index].Desc;
			selectedInfo.Name = AchievementInfos[Index].Name;

			selectedInfo.IsReward = reward;
			
			AchievementInfos[Index] = selectedInfo;
		}
	}

	/// <summary>
	/// Null signals an unknown Index; otherwise the caller gets a copy, so changes to it do not
	/// reach the table.
	/// </summary>
	public AchievementInfo? GetAchievementInfo(int Index)
	{
		AchievementInfo selectedInfo;
		if( AchievementInfos.TryGetValue(Index, out selectedInfo) )
		{
			return selectedInfo;
		}
		return null;
	}

	/// <summary>
	/// Returns copies in ascending Index order; the list is empty when no achievement has that
	/// category.
	/// </summary>
	public List<AchievementInfo> GetAchievementList(EUtil.AssignCategory category)
	{
		List<AchievementInfo> infos = new List<AchievementInfo>();
		foreach( AchievementInfo info in AchievementInfos.Values )
		{
			if( info.Category == category )
				infos.Add(info);
		}
		return infos;
	}

	public void AchievementDataTable(ArrayList pData)
	{
		// Starts at element 1, so the first parsed element never becomes an achievement.
		for(int i = 1; i < pData.Count; i++)
		{
			AchievementInfo info = new AchievementInfo();
			// Starts every achievement with Count 0 and unclaimed, whatever the data text holds.
			info.Init();

			Hashtable rowData = (Hashtable)pData[i];

			string szValue = rowData["Index"].ToString();
			info.Index = int.Parse(szValue);

			szValue = rowData["Category"].ToString();
			// An int cast to an enum is not range-checked, so any number in the data is accepted
			// here.
			info.Category = (EUtil.AssignCategory)(int.Parse(szValue));

			szValue = rowData["Type"].ToString();
			info.Type = (EUtil.AchieveType)(int.Parse(szValue));

			szValue = rowData["MaxCount"].ToString();
			info.MaxCount = int.Parse(szValue);

			szValue = rowData["RewardIndex"].ToString();
			info.RewardIndex = int.Parse(szValue);

			info.Name = rowData["AchievementTitle"].ToString();

			info.Desc = rowData["AchievementDesc"].ToString();

			// Add throws if two rows share an Index.
			AchievementInfos.Add(info.Index, info);
		}
	}

	public struct AchievementInfo
	{
		public int Index;
		public EUtil.AssignCategory Category;
		public EUtil.AchieveType Type;
		public int MaxCount;
		public int RewardIndex;
		public int Count;
		public bool IsReward;
		public string Name;
		public string Desc;
		/// <summary>
		/// Clears only progress; the definition fields loaded from data stay as they are.
		/// </summary>
		public void Init(){
			Count = 0;
			IsReward = false;
		}

	}
}
