/*
 * Result screen for the GreenHand flow. Start loads a level whose id is fixed in code and fills
 * five star-rule rows. A chain of one-second Invoke delays then plays the rows' show animations,
 * and only after that does a tap on the mask open the new-car screen.
 */
using UnityEngine;

public class UIGameResult_GreenHand : UIBase
{
	private bool m_needShowNext;

	public UIResultCareerItem[] m_itemList;

	public UISprite m_cupSp;

	private LevelDataInfo m_CurrentLevelInfo;

	private int itemInfoCount = 5;

	private void Start()
	{
		m_needShowNext = false;
		uint num = 2000001u;
		if (num != 0u)
		{
			m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(num);
			this.initItems();
		}
	}

	private void initItems()
	{
		// Assumes m_itemList and the level's StarsRule each have at least five entries; fewer
		// throws an index error.
		this.itemInfoCount = 5;
		UIResultCareerItem uIResultCareerItem;
		for (int i = 0; i < this.itemInfoCount; i++)
		{
			uIResultCareerItem = m_itemList[i];
			uIResultCareerItem.SetStarSprite(1);
			uIResultCareerItem.m_tf.text = m_CurrentLevelInfo.StarsRule[i];
		}
		base.Invoke("OnCallbackShowMainAniOver", 1f);
	}

	public override void ShowUI(object pSender)
	{
		base.ShowUI(pSender);
		SoundManager.Singleton().m_SoundEffect.Play("FinishGame", -1f);
	}

	public override void HideUI(string Name)
	{
		base.HideUI(Name);
	}

	public void OnCallbackShowMainAniOver()
	{
		for (int i = 0; i < this.itemInfoCount; i++)
		{
			UIResultCareerItem uIResultCareerItem = m_itemList[i];
			// Staggers the rows by 0.2 s each: row 0 starts at once and row 4 at 0.8 s.
			uIResultCareerItem.showView((float)(0.2 * (double)i));
		}
		base.Invoke("setCanClick", 1f);
	}

	private void setCanClick()
	{
		m_needShowNext = true;
	}

	public void OnClickMaskBg()
	{
		LogManager.Log("点击了界面");
		// Taps before setCanClick has run are ignored.
		if (!m_needShowNext)
		{
			return;
		}
		ShowUIInfo showUIInfo = new ShowUIInfo();
		showUIInfo.UIName = "UIGetNewCarInterface_GreenHand";
		showUIInfo.pSender = DataConfigCar.Singleton().getCarConfigInfo(1001u);
		base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
		SoundManager.Singleton().m_SoundBackground.Stop();
	}
}
