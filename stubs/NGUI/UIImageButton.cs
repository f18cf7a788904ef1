// Stand-in for NGUI's UIImageButton: a button that shows one of three sprite names on its target
// sprite, normalSprite while it rests, hoverSprite under the pointer, pressedSprite while pressed.
// Nothing hovers or presses a button here (a click is a message sent to its object), so the button
// always rests: setting normalSprite shows it on the target at once, and the hover and pressed names
// are kept for those states.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;

	[SerializeField]
	private string mNormalSprite = "";

	public string hoverSprite = "";
	public string pressedSprite = "";

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (target != null)
			{
				target.spriteName = value;
			}
		}
	}
}
