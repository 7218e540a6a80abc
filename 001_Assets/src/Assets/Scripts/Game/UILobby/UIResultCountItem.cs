/*
 * Result-count row holding a title, a value and a background sprite; twEnd swaps the background
 * sprite and restores it after 0.15 s.
 */
using UnityEngine;

public class UIResultCountItem : MonoBehaviour
{
	public UILabel m_title_tf;

	public UILabel m_value_tf;

	public UISprite m_bg;

	public TweenAlpha_Extern m_AlphaTW;

	public TweenPosition_Extern m_PosTW;

private void Start ()
	{
	}

	public void setIndex(int index)
	{
	}

	public void alphaTWEnd()
	{
	}

	private void twEnd()
	{
		m_bg.spriteName = "UIResultCount_ItemWriteBar";
		base.Invoke("showBg", 0.15f);
	}

	private void showBg()
	{
		m_bg.spriteName = "UIResultCount_ItemBar";
	}
}
