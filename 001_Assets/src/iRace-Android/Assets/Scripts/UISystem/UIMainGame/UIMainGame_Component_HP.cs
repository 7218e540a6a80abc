/*
 * Fills the HP bar with HP over MaxHP, clamped to 0..1.
 */
using UnityEngine;

public class UIMainGame_Component_HP : MonoBehaviour {

	public UISprite HPBar;

	public void SetHP(float HP, float MaxHP)
	{
		HPBar.fillAmount = Mathf.Clamp01(HP / MaxHP);
	}
}
