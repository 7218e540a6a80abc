/*
 * Reward marker on the active points bar. InitWithPosID places it along the bar and sets the icon,
 * the count and the points needed. Update re-evaluates the claimed, claimable and locked state
 * each frame. ClickItem sends the claim and plays a sound.
 */
using UnityEngine;

public class UIActivityActiveRewardItem : MonoBehaviour
{
	public UITexture mItemIcon;
	public UILabel mItemCountLabel;
	public UILabel mItemNeedLabel;
	public GameObject mAlreadyArchiveObject;
	public BoxCollider mClickButton;
	public GameObject mCouldArchiveEffect;

	private int mPosID;
	private ActiveRewardConfigInfo mDataInfo;
	private ActivityActiveDataManager mActiveNetManager;

	public void InitWithPosID(int PosID, Transform LeftPos, Transform RightPos)
	{
		mPosID = PosID;

		mActiveNetManager = ActivityActiveDataManager.Singleton();
		if (mActiveNetManager == null) return;
		// If the data manager is missing, the method returns before this line, mDataInfo stays
		// null, and Update does nothing.
		mDataInfo = DataConfigActiveReward.Singleton().GetConfigInfoWithID((uint)PosID);

		// Linear placement between LeftPos and RightPos using Act_Point[1] as the factor: 0 sits
		// at LeftPos and 1 at RightPos. Act_Point[0] holds the points required.
		transform.localPosition = (RightPos.localPosition - LeftPos.localPosition) * mDataInfo.Act_Point[1] + LeftPos.localPosition;
		mItemNeedLabel.text = mDataInfo.Act_Point[0].ToString();

		// Type 1 loads icons only for Reward_IDs 3 and 4. Type 2 loads an icon named by Reward_ID.
		// Any other type leaves the icon as authored.
		switch (mDataInfo.Reward_Type)
		{
			case 1:
				{
					switch (mDataInfo.Reward_ID)
					{
						case 3:
							mItemIcon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture("3");
							mItemIcon.MakePixelPerfect();
							break;
						case 4:
							mItemIcon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture("4");
							mItemIcon.MakePixelPerfect();
							break;
					}
				}
				break;
			case 2:
				mItemIcon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(mDataInfo.Reward_ID.ToString());
				mItemIcon.MakePixelPerfect();
				break;
		}
		// The count label is shown only for quantities above 1.
		if (mDataInfo.Reward_Value > 1)
		{
			mItemCountLabel.enabled = true;
			mItemCountLabel.text = mDataInfo.Reward_Value.ToString();
		}
		else
		{
			mItemCountLabel.enabled = false;
		}
	}

	public void Update()
	{
		if (mDataInfo == null) return;

		// The claimed state is checked first, so a claimed reward never shows as claimable even
		// though its points threshold is still met.
		if (mActiveNetManager.GetIsPlayerGetActiveItem(mPosID))
		{
			SetIsEnableArchiveButton(2);
		}
		else if (mActiveNetManager.GetPlayerTotalActiveValue() >= mDataInfo.Act_Point[0])
		{
			SetIsEnableArchiveButton(1);
		}
		else
		{
			SetIsEnableArchiveButton(0);
		}
	}
	/// <summary>
	/// State 2 is claimed, 1 is claimable and 0 is locked. The collider is enabled only in state 1,
	/// so clicks are accepted only while claimable.
	/// </summary>
	private void SetIsEnableArchiveButton(int ItemState)
	{
		if (ItemState == 2)
		{
			mCouldArchiveEffect.SetActive(false);
			mAlreadyArchiveObject.SetActive(true);
			mClickButton.enabled = false;
		}
		else if (ItemState == 1)
		{
			mAlreadyArchiveObject.SetActive(false);
			mClickButton.enabled = true;
			mCouldArchiveEffect.SetActive(true);
		}
		else
		{
			mAlreadyArchiveObject.SetActive(false);
			mClickButton.enabled = false;
			mCouldArchiveEffect.SetActive(false);
		}
	}

	public void ClickItem()
	{
		mActiveNetManager.SendGetActiveItem(mPosID);
		// Type 1 with Reward_ID other than 3 or 4 plays no sound.
		switch (mDataInfo.Reward_Type)
		{
			case 1:
				switch (mDataInfo.Reward_ID)
				{
					case 3:
						SoundManager.Singleton().m_SoundEffect.Play("Buy_Diamond");
						break;
					case 4:
						SoundManager.Singleton().m_SoundEffect.Play("Buy_Coin");
						break;
				}
				break;
			default:
				SoundManager.Singleton().m_SoundEffect.Play("Button_Normal");
				break;
		}
	}
}
