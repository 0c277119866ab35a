// Stand-in for NGUI's UITextList: keeps the last paragraphHistory lines added and shows them,
// one per line, on its label.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;

	public readonly List<string> lines = new List<string>();

	public void Add(string text)
	{
		lines.Add(text);
		while (lines.Count > paragraphHistory) lines.RemoveAt(0);
		Show();
	}

	public void Clear()
	{
		lines.Clear();
		Show();
	}

	void Show()
	{
		if (textLabel == null) textLabel = GetComponent<UILabel>();
		if (textLabel != null) textLabel.text = string.Join("\n", lines);
	}
}
