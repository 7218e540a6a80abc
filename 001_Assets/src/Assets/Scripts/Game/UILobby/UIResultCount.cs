/*
 * Post-race statistics screen shown before each mode's own result screen. ResultCountInfo carries
 * a race-type code plus one payload field per mode. ShowUI builds five rows, fills them with
 * drift, top-speed, boost, chain-boost and collision figures, and enables taps 1.5 s later.
 * OnClickMaskBg then uses m_RaceType to pick both the next screen and the payload field sent to
 * it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ResultCountInfo
{
	/// <summary>
	/// Selects which of the payload fields below OnClickMaskBg forwards; only the matching field
	/// needs to be set.
	/// </summary>
	public uint m_RaceType;

	public StructResult_Info m_ResultInfo;

	public GameCarPlayer carPlayerInfo;

	public UIResultCareerInfo m_CareerInfo;

	public GoldenResult_info m_CarTeamInfo;

	public ClassicResult_info m_ClassicInfo;

	public GoldenResult_info m_GrandPrixInfo;

	public GoldenResult_info m_DriftChallengeInfo;

	public GoldenResult_info m_DistanceChallengeInfo;

	public UIResultRelayInfo m_RelayInfo;

	public UIResultPVPInfo m_PVPInfo;

	public GoldenResult_info m_MadManInfo;

	public GoldenResult_info m_CarHostInfo;

	public UIResultBountyInfo m_BountyInfo;
}

public class UIResultCount : UIBase
{
	public GameObject m_itemPrefab;

	public UILabel m_titleTF;

	public UILabel m_timeTF;

	public UIGrid m_grid;

	private ResultCountInfo m_Info;

	private bool canClickNext;

	public List<UIResultCountItem> m_itemList = new List<UIResultCountItem>();

	private void Start()
	{
		canClickNext = false;
		SoundManager.Singleton().m_SoundEffect.Play("UIResultCount", -1f);
	}

	private void fillInfo()
	{
		m_timeTF.text = "时间  " + TimeUtils.GetTimeFormat((uint)m_Info.carPlayerInfo.mCurrentMoveTime);
		// creatList supplies five rows before this runs from ShowUI; with fewer rows, both the row
		// text and the click timer are skipped, so taps stay ignored.
		if (m_itemList.Count < 5)
		{
			return;
		}
		UIResultCountItem uIResultCountItem = m_itemList[0];
		uIResultCountItem.m_title_tf.text = "漂移";
		// NGUI colour tags wrap each value, and the drift distance is rounded to two decimals, so
		// 12.346 shows as 12.35.
		uIResultCountItem.m_value_tf.text = "[f0ee40]" + (float)decimal.Round((decimal)m_Info.carPlayerInfo.mCurrentDriftDistance, 2) + "米[-]";
		uIResultCountItem = m_itemList[1];
		uIResultCountItem.m_title_tf.text = "极速";
		uIResultCountItem.m_value_tf.text = "[ec971f]" + (float)decimal.Round((decimal)m_Info.carPlayerInfo.GetNo2MaxSpeed(3), 2) + "km/h[-]";
		uIResultCountItem = m_itemList[2];
		uIResultCountItem.m_title_tf.text = "喷火";
		// The total boost count is the plain sum of the three levels, unlike the weighted count on
		// the classic result screen.
		int num = m_Info.carPlayerInfo.mCurrentNo2Times_3 + (int)m_Info.carPlayerInfo.mCurrentNo2Times_2 + m_Info.carPlayerInfo.mCurrentNo2Times_1;
		uIResultCountItem.m_value_tf.text = "[685df9]" + num + " 次[-]";
		uIResultCountItem = m_itemList[3];
		uIResultCountItem.m_title_tf.text = "连喷";
		uIResultCountItem.m_value_tf.text = "[d98ff7]" + m_Info.carPlayerInfo.mCurrentNo2Times_3 + " 次[-]";
		uIResultCountItem = m_itemList[4];
		uIResultCountItem.m_title_tf.text = "碰撞";
		uIResultCountItem.m_value_tf.text = "[ec1f45]" + m_Info.carPlayerInfo.mCollideTimes + " 次[-]";
		base.Invoke("setCanClick", 1.5f);
	}

	private void setCanClick()
	{
		canClickNext = true;
	}

	private void creatList()
	{
		// Rebuilds the five rows each time ShowUI runs; Reposition lays them out once all of them
		// are parented to the grid.
		m_itemList.Clear();
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject = this.CreateItem(i);
			m_itemList.Add(gameObject.GetComponent<UIResultCountItem>());
		}
		m_grid.Reposition();
	}

	private GameObject CreateItem(int index)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(m_itemPrefab);
		// Assigning transform.parent keeps the world transform, so local position and scale are
		// reset afterwards. The grid's layer is copied so the row renders with the grid.
		gameObject.transform.parent = m_grid.transform;
		NGUITools.SetLayer(gameObject, m_grid.gameObject.layer);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		UIResultCountItem component = gameObject.GetComponent<UIResultCountItem>();
		component.setIndex(index);
		return gameObject;
	}

	public void upPosTWEnd()
	{
		LogManager.Log("upPosTWEnd");
	}

	public override void ShowUI(object pSender)
	{
		base.ShowUI(pSender);
		// A null payload leaves m_Info unset and never starts the click timer.
		if (pSender == null)
		{
			return;
		}
		m_Info = (pSender as ResultCountInfo);
		this.creatList();
		this.fillInfo();
	}

	public void OnClickMaskBg()
	{
		LogManager.Log("OnClickNextButton");
		// canClickNext is set only by the timer that fillInfo starts after it has read m_Info, so
		// m_Info is non-null past this point.
		if (!canClickNext)
		{
			return;
		}
		SoundManager.Singleton().m_SoundEffect.Play("Button_Normal", -1f);
		// Codes 0 and 20 both lead to the career screen; a code not listed sends nothing and
		// leaves this screen open.
		switch (m_Info.m_RaceType)
		{
		case 0u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCareerNew", m_Info.m_CareerInfo));
			break;
		case 20u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCareerNew", m_Info.m_CareerInfo));
			break;
		case 3u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultClassicNew", m_Info.m_ClassicInfo));
			break;
		case 2u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCarHost", m_Info.m_CarHostInfo));
			break;
		case 5u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultBounty", m_Info.m_BountyInfo));
			break;
		case 4u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultRelayNew", m_Info.m_RelayInfo));
			break;
		case 6u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCarTeamNew", m_Info.m_CarTeamInfo));
			break;
		case 8u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultGrandPrix", m_Info.m_GrandPrixInfo));
			break;
		case 10u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultDriftChallenge", m_Info.m_DriftChallengeInfo));
			break;
		case 9u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultDistanceChallenge", m_Info.m_DistanceChallengeInfo));
			break;
		case 7u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultOnline", m_Info.m_PVPInfo));
			break;
		case 11u:
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultMad", m_Info.m_MadManInfo));
			break;
		}
	}
}
