// Stand-in for NGUI's UIWidget, the base of UILabel/UISprite/UITexture. Nothing is drawn: it keeps
// the colour (alpha is its a) and the size in pixels that the screens set and read.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = Mathf.Clamp01(value); color = c; }
	}

	/// <summary>Whole-pixel position and unit scale (keeping any mirroring); widgets with a
	/// native size also take it (see UITexture).</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(s.x < 0f ? -1f : 1f, s.y < 0f ? -1f : 1f, 1f);
	}
}
