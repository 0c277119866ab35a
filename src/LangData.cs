using System.Collections.Generic;

/// <summary>
/// Localized texts by key. ReadDataManager loads the text tables (Text_0, Text_1, Text_UI,
/// Text_Error) into one list and the buff texts (Text_Buff) into another.
/// </summary>
public class LangData
{
	private static Dictionary<string, string> Texts = new Dictionary<string, string>();
	private static Dictionary<string, string> BuffTexts = new Dictionary<string, string>();

	/// <summary>
	/// Stores one row of a text table. A literal backslash-n becomes a real newline, and a later
	/// row with the same key replaces the earlier one.
	/// </summary>
	public static void Set(EUtil.CSVType type, string key, string value)
	{
		value = value.Replace("\\n", "\n");
		if( type == EUtil.CSVType.Text_Buff )
			BuffTexts[key] = value;
		else
			Texts[key] = value;
	}

	/// <summary>
	/// The text loaded for the key, or the key itself when none is loaded.
	/// </summary>
	public static string Get(string key)
	{
		string text;
		if( Texts.TryGetValue(key, out text) )
			return text;
		return key;
	}

	/// <summary>
	/// The buff text (Text_Buff) loaded for the key, or the key itself when none is loaded.
	/// </summary>
	public static string GetBuff(string key)
	{
		string text;
		if( BuffTexts.TryGetValue(key, out text) )
			return text;
		return key;
	}

	public static void Delete()
	{
		Texts.Clear();
		BuffTexts.Clear();
	}
}
