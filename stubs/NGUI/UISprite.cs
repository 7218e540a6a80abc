// Stand-in for NGUI's UISprite: keeps the sprite name (no atlas, no rendering).
public class UISprite : UIBasicSprite
{
	protected string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
