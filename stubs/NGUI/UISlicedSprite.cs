// Stand-in for NGUI's UISlicedSprite: a sprite drawn in nine slices so it can stretch; here it is
// a UISprite like any other (spriteName, color).
public class UISlicedSprite : UISprite
{
}
