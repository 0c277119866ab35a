// Stand-in for NGUI's UIPanel: the container that draws the widgets below it. Its alpha fades them
// all; Refresh gathers the widgets it draws again (after children were added or removed).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	/// <summary>The widgets drawn by this panel, as of the last Refresh.</summary>
	public readonly List<UIWidget> widgets = new List<UIWidget>();

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public void Refresh()
	{
		widgets.Clear();
		widgets.AddRange(GetComponentsInChildren<UIWidget>());
	}
}
