// Stand-in for NGUI's UIWidget: the common base of the widgets the scripts use; it keeps the
// widget's tint, which UILabel.color and UISprite.color (UIImageButton.target.color) set.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
