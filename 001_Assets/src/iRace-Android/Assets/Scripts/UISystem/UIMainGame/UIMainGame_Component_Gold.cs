/*
 * Shows a gold count on a label; init stores the two type ids and shows 0.
 */
using UnityEngine;

public class UIMainGame_Component_Gold : MonoBehaviour {

	public UILabel GoldLabel;
	private uint mMainType;
	private uint mSubType;

	public void InitWithComponent(uint MainType, uint SubType)
	{
		mMainType = MainType;
		mSubType = SubType;
		SetGold(0);
	}

	public void SetGold(uint Gold)
	{
		GoldLabel.text = Gold.ToString();
	}
}
