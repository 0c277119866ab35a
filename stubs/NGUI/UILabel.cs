// Stand-in for NGUI's UILabel: a widget that shows a text (kept, not rendered).
public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}
