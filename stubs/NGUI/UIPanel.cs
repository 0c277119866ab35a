// Stand-in for NGUI's UIPanel: the container that draws the widgets below it. Its alpha fades them
// all; Refresh (rebuilding what it draws) has nothing to do, as nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public void Refresh()
	{
	}
}
