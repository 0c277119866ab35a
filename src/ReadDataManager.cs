using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the text tables shipped with the game. Each table is the TextAsset
/// Resources/Data/&lt;EUtil.CSVType name&gt; (src/Resources/Data/Text_0.csv and so on): one
/// "key,text" row a line, the key up to the first comma and the text after it (a text may hold
/// commas; a literal \n in it becomes a newline). Text_0, Text_1, Text_UI, Text_Error and
/// Text_Buff go to LangData, Text_Words to DData's word filter.
/// </summary>
public class ReadDataManager : MonoBehaviour
{
	// Each text flag is true once its table is loaded; LoadedStep1 once the rest of step 1
	// (the buff texts and the word list) is. Managers polls all five.
	public bool LoadedStep1;
	public bool Text_0;
	public bool Text_1;
	public bool Text_Error;
	public bool Text_UI;

	public void Initialize()
	{
		Text_0 = Load(EUtil.CSVType.Text_0);
		Text_1 = Load(EUtil.CSVType.Text_1);
		Text_Error = Load(EUtil.CSVType.Text_Error);
		Text_UI = Load(EUtil.CSVType.Text_UI);

		bool buff = Load(EUtil.CSVType.Text_Buff);
		bool words = Load(EUtil.CSVType.Text_Words);
		LoadedStep1 = buff && words;
	}

	public void Delete()
	{
		LoadedStep1 = false;
		Text_0 = false;
		Text_1 = false;
		Text_Error = false;
		Text_UI = false;
	}

	/// <summary>
	/// A table that is not shipped is logged and leaves its flag false.
	/// </summary>
	bool Load(EUtil.CSVType type)
	{
		TextAsset asset = Resources.Load("Data/" + type.ToString(), typeof(TextAsset)) as TextAsset;
		if( asset == null )
		{
			Debug.LogError("ReadDataManager: no table Data/" + type.ToString());
			return false;
		}

		// DData.Delete drops the word list, so a load after it starts a new one.
		if( type == EUtil.CSVType.Text_Words && DData.Words == null )
			DData.Words = new Hashtable();

		foreach( string line in asset.text.Split('\n') )
		{
			string row = line.TrimEnd('\r');
			int comma = row.IndexOf(',');
			if( comma <= 0 )
				continue;

			string key = row.Substring(0, comma);
			string text = row.Substring(comma + 1);
			if( type == EUtil.CSVType.Text_Words )
				DData.Set(key, text);
			else
				LangData.Set(type, key, text);
		}
		return true;
	}
}
