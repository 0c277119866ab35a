using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Event notices in table order, loaded lazily from szData. Dates are "yyyy-MM-dd/HH:mm:ss";
/// an EndDate of "-1" means the event does not end.
/// </summary>
public class EventNoticeData
{
	public List<EventNoticeInfo> EventNoticeInfos = new List<EventNoticeInfo>();
	private static EventNoticeData i;

	public static string szData = string.Empty;
	public static EventNoticeData I {
		get {
			if (i == null) {
				i = new EventNoticeData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.EventNoticeData);
				i.EventNoticeDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.EventNoticeInfos.Clear();
			i.EventNoticeInfos = null;
			i = null;
			GC.Collect();
		}
	}

	/// <summary>
	/// The Index of the first enabled notice in table order, or -1 when none is enabled.
	/// </summary>
	public int GetFirstIndex()
	{
		foreach( EventNoticeInfo info in EventNoticeInfos )
		{
			if( info.Enable > 0 )
				return info.Index;
		}
		return -1;
	}

	/// <summary>
	/// The notice with this Index. Null when unknown.
	/// </summary>
	public EventNoticeInfo? GetData(int Index)
	{
		foreach( EventNoticeInfo info in EventNoticeInfos )
		{
			if( info.Index == Index )
				return info;
		}
		return null;
	}

	public void EventNoticeDataTable(ArrayList pData)
	{
		// Index 0 of the parsed list is the column-description row.
		for(int i = 1; i < pData.Count; i++)
		{
			EventNoticeInfo info = new EventNoticeInfo();

			Hashtable rowData = (Hashtable)pData[i];

			info.Index = int.Parse(rowData["Index"].ToString());
			info.Enable = int.Parse(rowData["Enable"].ToString());
			// Title and Contents are LangData keys.
			info.Title = rowData["Title"].ToString();
			info.Contents = rowData["Contents"].ToString();
			info.StartDate = rowData["StartDate"].ToString();
			info.EndDate = rowData["EndDate"].ToString();
			info.NewDate = rowData["NewDate"].ToString();

			EventNoticeInfos.Add(info);
		}
	}

	public struct EventNoticeInfo
	{
		public int Index;
		/// <summary>
		/// Above 0 lists the notice.
		/// </summary>
		public int Enable;
		public string Title;
		public string Contents;
		public string StartDate;
		public string EndDate;
		/// <summary>
		/// The notice is marked new until this date.
		/// </summary>
		public string NewDate;
	}
}
