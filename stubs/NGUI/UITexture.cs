// Stand-in for NGUI's UITexture, with this game's mainTextureUnconvertedMaterial and gray state.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	protected Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	// The game's setter for a texture that keeps the current material (not turned gray).
	public Texture mainTextureUnconvertedMaterial { get { return mTexture; } set { mTexture = value; } }
}
