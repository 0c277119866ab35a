/*
 * Keeps a static table of words. Set stores the first value given for each key. CheckContain and
 * CheckCompare return the first stored word found within, or equal to, the input, or null if none
 * matches. GetEqual masks text.
 */
using System.Collections;

public class DData
{
	public static Hashtable Words = new Hashtable();
	
	public static void Delete() {
		Words.Clear();
		Words = null;
	}

	public static void Set(string key, string value)
	{
		if( false == Words.ContainsKey(key) )
		{
			// Turns the two-character sequence backslash-n into a real newline. A key that is
			// already present keeps its first value.
			value = value.Replace("\\n", "\n");
			Words.Add(key,value);
		}
	}

	public static string CheckContain(string Value)
	{
		// Hashtable order is undefined, so when several words match, which one is returned is not
		// fixed.
		foreach( string s in Words.Values )
		{
			if(Value.Contains(s))
				return s;
		}
		return null;
	}
	
	public static string CheckCompare(string Value)
	{
		foreach( string s in Words.Values )
		{
			if(Value.Equals(s))
				return s;
		}
		return null;
	}

	public static string GetEqual(string Value, string sz)
	{
		// String.Replace throws on an empty search string, so an empty sz returns Value unchanged
		// instead.
		if(!sz.Equals(string.Empty))
		{
			Value = Value.Replace(sz, "**");
		}

		return Value;
	}
}
