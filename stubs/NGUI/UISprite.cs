// Stand-in for NGUI's UISprite: a widget showing one sprite of an atlas, named by spriteName.
// There is no atlas here, so MakePixelPerfect has no native sprite size to take.
public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}
