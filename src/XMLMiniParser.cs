using System.Collections;
using System.Xml;

/// <summary>
/// Reads a data table in its plainest XML form: one element per row under the root, one child
/// element per column, the column's text as its value. For example
/// &lt;Table&gt;&lt;Row&gt;&lt;Index&gt;Index&lt;/Index&gt;&lt;/Row&gt;&lt;Row&gt;&lt;Index&gt;1&lt;/Index&gt;&lt;/Row&gt;&lt;/Table&gt;.
/// </summary>
public class XMLMiniParser
{
	/// <summary>
	/// Returns one Hashtable (column name -> string value) a row, in document order. Row 0 is the
	/// table's column-description row and is returned like any other; every table skips it. An
	/// empty text gives no rows. The DataType names the table; every table is read the same way.
	/// </summary>
	public static ArrayList ParseString(string szText, EUtil.DataType type)
	{
		ArrayList rows = new ArrayList();
		if( string.IsNullOrEmpty(szText) )
			return rows;

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(szText);

		foreach( XmlNode rowNode in doc.DocumentElement.ChildNodes )
		{
			if( rowNode.NodeType != XmlNodeType.Element )
				continue;

			Hashtable row = new Hashtable();
			foreach( XmlNode column in rowNode.ChildNodes )
			{
				if( column.NodeType == XmlNodeType.Element )
					row[column.Name] = column.InnerText;
			}
			rows.Add(row);
		}
		return rows;
	}
}
