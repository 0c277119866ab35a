using System;
using System.Collections;
using System.Collections.Generic;

public class CaptureData
{
	public IDictionary<int, CaptureInfo> CaptureInfos = new SortedDictionary<int, CaptureInfo>();
	private static CaptureData i;

	public static string szData = string.Empty;
	public static CaptureData I {
		get {
			if (i == null) {
				i = new CaptureData();

				ArrayList arrayList = XMLMiniParser.ParseString(szData, EUtil.DataType.CaptureData);
				i.CaptureDataTable(arrayList);

				szData = string.Empty;
			}

			return i;
		}
	}

	public static void Delete() {
		if (i != null) {
			i.CaptureInfos = null;
			i = null;
			GC.Collect();
		}
	}

	public void CaptureDataTable(ArrayList pData)
	{
		for(int i = 1; i < pData.Count; i++)
		{
			CaptureInfo info = new CaptureInfo();
			
			Hashtable rowData = (Hashtable)pData[i];
			
			string szValue = rowData["Index"].ToString();
			info.Index = int.Parse(szValue);
			
			szValue = rowData["Base"].ToString();
			info.Base = float.Parse(szValue);
			
			szValue = rowData["Coefficient"].ToString();
			info.Coefficient = float.Parse(szValue);

			szValue = rowData["Max"].ToString();
			info.Max = int.Parse(szValue);

			// The key is the loop position i, so a lookup by the Index column finds the right
			// entry only when the two agree.
			CaptureInfos.Add(i, info);
		}
	}

	public struct CaptureInfo
	{
		public int Index;
		public float Base;
		public float Coefficient;
		public int Max;
		/// <summary>
		/// Sets Index to -1, which distinguishes an empty value from a loaded one; the parser does
		/// not call this method.
		/// </summary>
		public void Init(){
			Index = -1;
			Base = 0.0f;
			Coefficient = 0.0f;
			Max = 0;
		}
	}
}
