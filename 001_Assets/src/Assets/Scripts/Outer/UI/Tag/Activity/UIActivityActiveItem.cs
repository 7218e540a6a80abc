/*
 * One row in the active points task list. It is configured by ID and then refreshes its labels
 * every 0.1 s from the active data manager.
 */
using UnityEngine;

public class UIActivityActiveItem : Controller
{
	public UILabel mInfoLabel;
	public UILabel mStepLabel;
	public UILabel mValueLabel;

	public UISprite mSpriteBack;

	private uint mTaskMainType;
	private ActiveConfigInfo mData;

	// Use this for initialization
	public void InitWithID(uint ID)
	{
		mData = DataConfigActive.Singleton().GetConfigInfoWithID(ID);
		mTaskMainType = mData.Type;

		// The background alternates by ID parity to stripe the rows.
		mSpriteBack.spriteName = (ID % 2 == 0) ? "UICommonForm_1" : "UICommonForm_3";

		InvokeRepeating("UpdateLabelInfo", 0f, 0.1f);
	}

	private void UpdateLabelInfo()
	{
		if (mData == null) return;

		mInfoLabel.text = mData.Intro;

		int Step = ActivityActiveDataManager.Singleton().GetStepWithTaskID(mData.ID);
		// Target[0] is used while Step is below the last index of Act_Point, and Target[1] at the
		// last step. With Act_Point of length 3, steps 0 and 1 use Target[0] and step 2 uses
		// Target[1]. The player's current value for the task type fills the format.
		mStepLabel.text = string.Format((Step < mData.Act_Point.Length - 1) ? mData.Target[0] : mData.Target[1], ActivityActiveDataManager.Singleton().GetValueWithType(mData.Type));

		// Shows the points for the current step against the points of the final step.
		mValueLabel.text = "活跃度[76caff]+" + mData.Act_Point[Step] + "/" + mData.Act_Point[mData.Act_Point.Length - 1];
	}

	public void OnClickItem()
	{
		if (mData == null) return;

		// A guideID of 0 means the task has no guide, so the click is ignored.
		if (mData.guideID == 0)
			return;		

		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIActivity");
		UIGuideManager.Singleton().showGuideById(mData.guideID);
	}
}
