using System.Linq;
using System.Text;
using UnityEngine;

// What several test files share: tables as the data files hold them, and reading the open screens.
public static class TestKit
{
	// A table as the data files hold it: row 0 names the columns; a value a row leaves out is 0.
	public static string Table(string cols, params string[] rows)
	{
		StringBuilder sb = new StringBuilder("<Table>");
		string[] c = cols.Split(',');
		foreach (string row in new[] { cols }.Concat(rows))
		{
			string[] v = row.Split(',');
			sb.Append("<Row>");
			for (int n = 0; n < c.Length; n++)
				sb.Append('<').Append(c[n]).Append('>').Append(n < v.Length ? v[n] : "0").Append("</").Append(c[n]).Append('>');
			sb.Append("</Row>");
		}
		return sb.Append("</Table>").ToString();
	}

	public static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}

	public static string Label(Transform t, string path)
	{
		return t.FindChild(path).GetComponent<UILabel>().text;
	}

	// The open message box as "title: message", or null.
	public static string PopupMsg()
	{
		PopupManager p = Find<PopupManager>();
		return p ? Label(p.transform, "Title") + ": " + Label(p.transform, "Message") : null;
	}
}
