/*
 * Active points header: shows the player's total active value as a number and a bar, and places
 * one reward marker per configured reward. The value is polled every 0.1 s.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIActivityActiveInfo : MonoBehaviour
{
	public UILabel mActiveNumLabel;
	public UISlider mActiveNumBar;

	public GameObject mRewardItemPrefab;
	public Transform mInitTargetNode;
	public Transform LeftPos;
	public Transform RightPos;

	private bool mIsInit = false;
	private List<UIActivityActiveRewardItem> mItemList = new List<UIActivityActiveRewardItem>();


	// Use this for initialization
	void Start()
	{
		InitReward();
		// Polls every 0.1 s, starting immediately, rather than reacting to events.
		InvokeRepeating("UpdateInfo", 0f, 0.1f);
	}

	private void UpdateInfo()
	{
		uint ActiveValue = ActivityActiveDataManager.Singleton().GetPlayerTotalActiveValue();
		mActiveNumLabel.text = ActiveValue.ToString();
		// The bar is full at 100 points, so 45 points gives 0.45.
		mActiveNumBar.value = ActiveValue / 100f;
	}

	/// <summary>
	/// 奖励
	/// </summary>
	private void InitReward()
	{
		if (mIsInit) return;
		mIsInit = true;

		int RewardCount = DataConfigActiveReward.Singleton().GetRewardCount();
		for (int i = 0; i < RewardCount; ++i)
		{
			Transform mNodeTransform = (Instantiate(mRewardItemPrefab) as GameObject).transform;
			OtherTool.FixTransformParent(mInitTargetNode, mNodeTransform);
			// Reward position IDs are 1-based. LeftPos and RightPos let each item place itself
			// along the bar.
			mNodeTransform.GetComponent<UIActivityActiveRewardItem>().InitWithPosID(i + 1, LeftPos, RightPos);
			mItemList.Add(mNodeTransform.GetComponent<UIActivityActiveRewardItem>());
		}
	}
}
