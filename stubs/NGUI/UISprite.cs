// Stand-in for NGUI's UISprite: a widget showing the atlas sprite named spriteName. There is no
// atlas here, so the sprite is known by its name only.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName = "";

	// Snaps the widget onto the screen's pixel grid: its position is rounded to whole pixels. (NGUI
	// also sizes it to the sprite's pixels in the atlas; there is no atlas here, so the size stays.)
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}
