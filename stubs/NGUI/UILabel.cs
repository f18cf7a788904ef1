// Stand-in for NGUI's UILabel: a text widget. Its text is what the screen shows; nothing is drawn
// here, so a reader of the scene (the example's "show") prints `text`.
public class UILabel : UIWidget
{
	public string text = "";
}
