// Stand-ins for Unity's small enums: LogType, SystemLanguage, SendMessageOptions, FontStyle,
// TextAnchor, TouchPhase (only the values the scripts name, and a style's defaults).
namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Warning,
		Log,
		Exception
	}

	public enum SystemLanguage
	{
		Korean
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	public enum TextAnchor
	{
		UpperLeft,
		MiddleCenter
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}
}
