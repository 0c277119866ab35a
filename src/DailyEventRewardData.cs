/*
 * Loads daily event rewards from the text in szData on the first read of I, and then empties
 * szData. Each row gives a reward type, sub-index, value and receive type, stored under the row's
 * Index column.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class DailyEventRewardData
{
	public IDictionary<int, UserManager.RewardItem> DailyEventRewardInfos = new SortedDictionary<int, UserManager.RewardItem>();
	private static DailyEventRewardData i;

	public static string szData = string.Empty;
	public static DailyEventRewardData I {
		get {
			if (i == null) {
				i = new DailyEventRewardData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.DailyEventRewardData);
				i.DailyEventRewardDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	/// <summary>
	/// Returns null for an unknown index. Because it can return null, RewardItem is a reference
	/// type, so the caller gets the stored object itself, and changes to it show in the table.
	/// </summary>
	public UserManager.RewardItem GetRewardItem(int RewardIndex)
	{
		if(DailyEventRewardInfos.ContainsKey(RewardIndex))
			return DailyEventRewardInfos[RewardIndex];
		return null;
	}

	public void DailyEventRewardDataTable(ArrayList pData)
	{
		for(int i = 1; i < pData.Count; i++)
		{
			UserManager.RewardItem info = new UserManager.RewardItem();
			
			Hashtable rowData = (Hashtable)pData[i];
			
			string szValue = rowData["Index"].ToString();
			int index = int.Parse(szValue);
			
			szValue = rowData["Prize_Type"].ToString();
			info.rType = (EUtil.RewardType)(int.Parse(szValue));
			
			szValue = rowData["Prize_SubIndex"].ToString();
			info.SubIndex = int.Parse(szValue);
			
			szValue = rowData["Prize_Values"].ToString();
			info.Value = int.Parse(szValue);
			
			szValue = rowData["Prize_ReceiveType"].ToString();
			info.ReceiveType = (EUtil.RewardReceiveType)(int.Parse(szValue));
			
			// Add throws if two rows share an Index.
			DailyEventRewardInfos.Add(index, info);
		}
	}

	public void Delete() {
		DailyEventRewardInfos.Clear();
		DailyEventRewardInfos = null;
		i = null;
		GC.Collect();
	}
}
