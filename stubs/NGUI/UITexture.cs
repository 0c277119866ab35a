// Stand-in for NGUI's UITexture: a widget showing a whole texture; MakePixelPerfect gives it the
// texture's own size.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture != null)
		{
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}
