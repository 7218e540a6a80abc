/*
 * Builds one career chapter page. It instantiates a node per configured level and picks each
 * node's state from the current, last-reached and newly unlocked level IDs. It also draws path
 * segments up to the last reached level, totals earned stars and sets up the chapter reward. A
 * newly unlocked level is animated later by WaitLastShowAni, whose path animation calls
 * PathAniCallback with the cached node and data. WaitTimeHideMask brackets each animation with
 * m_AniCallBack(true) and m_AniCallBack(false). The reward button either opens the reward screen
 * or sends a claim, and OnHandleGetRewardResult completes a pending claim while the page is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICareerMapPageManager : Controller
{
    public GameObject NodePrefab;
    public Transform InitNode;

    /// <summary>
    /// Set at the end of InitLevelWithInfoList; InitPlayersInfo needs that call to have run first.
    /// </summary>
    UICareerLevelPlayersInfo m_PlayersInfoControl;
    List<UICareerMapNodeControl> m_NodeList = new List<UICareerMapNodeControl>();

	/// <summary>
	/// Chapter ID kept for the claim request built in GetRewardOnClick.
	/// </summary>
	uint storyID;
	/// <summary>
	/// True only between sending a claim and receiving its reply, so replies at other times are
	/// ignored.
	/// </summary>
	bool canGetReward;
	/// <summary>
	/// True when all stars are earned and the chapter's flag bit is still clear; a click then
	/// claims instead of only showing the reward list.
	/// </summary>
	bool canSendReward;
	/// <summary>
	/// Passed to the reward screen through rewardInfo.m_Param.
	/// </summary>
	bool hadGetReward;

	public UILabel chapterLabel;
	public Transform TargetArrow;
	public UITexture m_BgSprite;

	public UILabel rewardLabel;
	public GameObject m_GotReward;
	public GameObject rewardPanel;
	public UIButton getRewardButton;
	public GameObject effect;
	UIResultRewardInfo rewardInfo;
	public UILabel m_StarCount;
	
	void Start()
	{
		
	}

	void OnEnable()
	{
		// Reward replies are handled only while this page is enabled; OnDisable removes the same
		// handler.
		RegistEvent((ushort)GameEvent.WebEvent.kMSGIDX_REP_CARRER_CHATER_REWARD, OnHandleGetRewardResult);
	}

	void OnDisable()
	{
		UnRegistEvent((ushort)GameEvent.WebEvent.kMSGIDX_REP_CARRER_CHATER_REWARD, OnHandleGetRewardResult);
	}

    UICareerMapPathManager m_PathControl;
    public RegistFunction m_AniCallBack;
    /// <summary>
    /// CurrentRefresh, CurrentLastLevel and CurrentUnLockLevel are level IDs compared against each
    /// configured ID. A CurrentUnLockLevel of zero or less means no unlock animation. Nodes
    /// accumulate in m_NodeList, so a second call adds nodes rather than replacing them.
    /// </summary>
    public void InitLevelWithInfoList(uint StoryID, UICareerLevelPlayersInfo PlayersInfoControl, UICareerMapPathManager PathControl, int CurrentRefresh, int CurrentLastLevel, int CurrentUnLockLevel = -1, RegistFunction CallBack=null)
    {
        List<LevelDataInfo> InfoList = DataConfigLevel.Singleton().GetLevelInfoByChapterID(StoryID);
        m_PathControl = PathControl;
        GameObject TempGo;
        int StarCount = 0;
        TargetArrow.gameObject.SetActive(false);
        m_AniCallBack = CallBack;
        storyID = StoryID;

        for (int i = 0; i < InfoList.Count; i++)
        {
            TempGo = Instantiate(NodePrefab) as GameObject;
            TempGo.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            m_NodeList.Add(TempGo.GetComponent<UICareerMapNodeControl>());
            TempGo.name = InfoList[i].ID.ToString();
            TempGo.GetComponent<UIButtonMessage>().ButtonID = "Button_" + StoryID.ToString() + "_" + i.ToString();

            OtherTool.FixTransformParent(transform, m_NodeList[m_NodeList.Count - 1].transform);

            m_NodeList[m_NodeList.Count - 1].transform.localPosition = InfoList[i].position;

            // Branch order matters: a node equal to CurrentRefresh is shown as Current even when
            // it is also at or below CurrentLastLevel. Example with last level 5 and refresh 3: ID
            // 3 is Current, IDs 1, 2, 4 and 5 are LastUnlock, ID 5 also gets the arrow, and IDs
            // above 5 are Lock.
            if (CurrentRefresh == InfoList[i].ID)
            {
                zenvodor.app.unit.CarrerClientEle _Carrerinfo = DataUserManager.Singleton()
                    .GetUserInstance().GetCarrerInfoWithID(InfoList[i].ID);
                StarCount += _Carrerinfo == null ? 0 : (int)_Carrerinfo.pass_info.star;
                m_NodeList[m_NodeList.Count - 1].ShowStar(this, InfoList[i], ECareerMapNodeType.Current, _Carrerinfo == null ? 0 : _Carrerinfo.pass_info.star,
                    _Carrerinfo == null ? 0 : (int)_Carrerinfo.times);
                // Without an unlock animation the mask lasts 0.2 s per star, so 3 stars give 0.6 s
                // and a missing record gives 0 s.
                if (CurrentUnLockLevel <= 0)
                {
					StartCoroutine(WaitTimeHideMask(_Carrerinfo == null ? 0 : _Carrerinfo.pass_info.star * 0.2f));
                }
            }
            else
                if (CurrentLastLevel >= InfoList[i].ID)
                {
                    if (CurrentLastLevel == InfoList[i].ID)
                    {
                        TargetArrow.gameObject.SetActive(true);
                        TargetArrow.transform.localPosition = InfoList[i].position;
                        // During an unlock animation, rotation is left to PathAniCallback.
                        if (CurrentUnLockLevel <= 0)
                        {
                            m_NodeList[m_NodeList.Count - 1].ShowIsRotation(true);
                        }
                    }
                    zenvodor.app.unit.CarrerClientEle _Carrerinfo = DataUserManager.Singleton()
                        .GetUserInstance().GetCarrerInfoWithID(InfoList[i].ID);
                    StarCount += _Carrerinfo == null ? 0 : (int)_Carrerinfo.pass_info.star;
                    m_NodeList[m_NodeList.Count - 1].ShowStar(this, InfoList[i], ECareerMapNodeType.LastUnlock, _Carrerinfo == null ? 0 : _Carrerinfo.pass_info.star,
                                    _Carrerinfo == null ? 0 : (int)_Carrerinfo.times);

                }
                else
                    if (CurrentLastLevel < InfoList[i].ID)
                    {
                        m_NodeList[m_NodeList.Count - 1].ShowStar(this, InfoList[i], ECareerMapNodeType.Lock, 0, 0);
                    }

            // A segment joins the previous node to this one only up to the last reached level; the
            // first node has none.
            if (i > 0 && CurrentLastLevel >= InfoList[i].ID)
            {
                m_PathControl.SetPath(InfoList[i - 1].position, InfoList[i].position, i, m_NodeList[m_NodeList.Count - 1].transform);
            }
            // For an unlocked level that is not first, the node and data are cached and the arrow
            // is hidden. The segment animates after 1.3 s, and its callback then switches the node
            // to UnLock under a 4.2 s mask. The first level has no incoming path, so it switches
            // to UnLock at once with a 1.9 s mask.
            if (CurrentUnLockLevel > 0 && CurrentUnLockLevel == InfoList[i].ID)
            {
                if (i > 0)
                {
                    CacheCurrentAniNode = m_NodeList[m_NodeList.Count - 1];
                    CacheCurrentData = InfoList[i];
                    TargetArrow.gameObject.SetActive(false);
                    StartCoroutine(WaitLastShowAni(InfoList[i - 1].position, InfoList[i].position, i, m_NodeList[m_NodeList.Count - 1].transform));
                    StartCoroutine(WaitTimeHideMask(4.2f));
                }
                else
                {
                    m_NodeList[m_NodeList.Count - 1].ShowStar(this, InfoList[i], ECareerMapNodeType.UnLock, 0, 0);
					StartCoroutine(WaitTimeHideMask(1.9f));
                }
            }
        }

        m_PlayersInfoControl = PlayersInfoControl;

		string bgName = "CareerMap_";
		// Cycles three backgrounds by chapter: chapter 1 uses CareerMap_1, 2 uses CareerMap_2, 3
		// uses CareerMap_3, and 4 returns to CareerMap_1.
		switch (StoryID % 3) {
			case 0:
				bgName += 3;
				break;
			case 1:
				bgName += 1;
				break;
			case 2:
				bgName += 2;
				break;
		}
		Texture bg = ResourcesManager.Singleton ().LoadMapBGTextureInResources (bgName);
		m_BgSprite.mainTexture = bg;
		
		// The reward is offered only when the page's stars total exactly 30. Bit StoryID-1 of
		// chapterRewardFlag marks a claimed chapter: chapter 3 tests mask 4, and a clear bit means
		// the reward is still unclaimed.
		if (StarCount == 30) {
			int mask = 1 << ((int)StoryID - 1);
			bool hasReward = ((DataUserManager.Singleton().GetUserInfo().chapterRewardFlag & mask) == 0) ? true : false;
			if (hasReward) {
				canSendReward = true;
				m_GotReward.SetActive (false);
				effect.SetActive(true);
			} else {
				canSendReward = false;
				m_GotReward.SetActive (true);
				effect.SetActive(false);
				hadGetReward = true;
			}
		} else {
			canSendReward = false;
			m_GotReward.SetActive (false);
			effect.SetActive(false);
		}
		ChapterGiftConfigInfo giftInfo = DataConfigChapterGift.Singleton ().GetGiftInfo (StoryID);
		List<RewardElemInfo> rewardInfoList = new List<RewardElemInfo> ();
		rewardInfo = new UIResultRewardInfo ();
		rewardInfo.m_IsChapterReward = true;
		rewardInfo.m_rewardInfoList = rewardInfoList;
		rewardInfo.m_Param = hadGetReward;
		RewardElemInfo info;
		// GiftType and GiftValue are indexed by the GiftID length, so all three arrays need at
		// least that many entries.
		for (int i = 0; i < giftInfo.GiftID.Length; ++i) {
			info = new RewardElemInfo();
			info.type = AwardHandle.GetRewardType(giftInfo.GiftType[i]);
			info.value = giftInfo.GiftValue[i];
			info.id = giftInfo.GiftID[i];
			info.showNum = true;
			rewardInfoList.Add(info);
		}

		// Assigns rather than adds the click handler, so repeated initialisation leaves a single
		// handler.
		UIEventListener.Get (getRewardButton.gameObject).onClick = GetRewardOnClick;
    }

    UICareerMapNodeControl CacheCurrentAniNode;
    LevelDataInfo CacheCurrentData;
    IEnumerator WaitLastShowAni(Vector3 LastPos, Vector3 CurrentPos, int Index, Transform TargetFather)
    {
        yield return new WaitForSeconds(1.3f);
        m_PathControl.StartPathAni(LastPos, CurrentPos, Index, PathAniCallback, TargetFather);
    }

    /// <summary>
    /// Called by the path animation when it ends. It relies on CacheCurrentAniNode and
    /// CacheCurrentData set in InitLevelWithInfoList.
    /// </summary>
    object PathAniCallback(object pSender)
    {
        CacheCurrentAniNode.ShowStar(this, CacheCurrentData, ECareerMapNodeType.UnLock, 0, 0);
        CacheCurrentAniNode.ShowIsRotation(true);
        TargetArrow.gameObject.SetActive(true);
        TargetArrow.transform.localPosition = CacheCurrentData.position;
        return null;
    }


	/// <summary>
	/// Signals true to m_AniCallBack at once and false after WaitTime seconds. With no callback it
	/// only waits.
	/// </summary>
	IEnumerator WaitTimeHideMask(float WaitTime)
	{
		if (m_AniCallBack != null)
		{
			m_AniCallBack(true);
		}
		yield return new WaitForSeconds(WaitTime);
		if (m_AniCallBack != null)
		{
			m_AniCallBack(false);
		}

	}
    /// <summary>
    /// Nodes that can be entered open the race start screen for the level. Other nodes show a tip
    /// made by joining the level's Unlock_Intro strings without separators.
    /// </summary>
    public void ClickNodeItem(uint LevelIndexID, bool canEnter)
    {

        if (canEnter)
        {
            ShowUIInfo pUIInfo = new ShowUIInfo();
            pUIInfo.UIName = "UICareerRacingStartInterface";
            pUIInfo.pSender = LevelIndexID;

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, pUIInfo);
        }
        else
        {
            LevelDataInfo pLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(LevelIndexID);
            string str = string.Empty;
            for (int i = 0; i < pLevelInfo.Unlock_Intro.Length; ++i)
            {
                str += pLevelInfo.Unlock_Intro[i];
            }
            UITipShowInfo pTipInfo = new UITipShowInfo(Localization.Get("RACE_CAREER_CONDITION"), str,
                new string[]{Localization.Get("COMMON_KNOW")},null,null,null,true,true);
            pTipInfo.m_Pivot = UIWidget.Pivot.Left;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, pTipInfo);
        }
    }

	public void InitPlayersInfo(List<FriendInfo> friends)
	{
		m_PlayersInfoControl.InitLevelPlayers (friends);
	}

	private void GetRewardOnClick(GameObject pSender)
	{
		// With no claim available, a click only shows the reward list, whether the reward is
		// already claimed or not yet earned.
		if (!canSendReward) {
			ShowUIInfo pUIInfo = new ShowUIInfo();
			pUIInfo.UIName = "UIResultCareerReward";
			pUIInfo.pSender = rewardInfo;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, pUIInfo);
		} else {
			LogManager.Log("领取奖励");
			// Sets the pending flag, clears canSendReward and disables the button, so a second
			// click cannot send another claim.
			canGetReward = true;
			canSendReward = false;
			zenvodor.protocol.c2ss.ReqChaterReward req = new zenvodor.protocol.c2ss.ReqChaterReward();
			// The gift rule ID is narrowed to a byte for the request.
			req.rule_idx = (byte)DataConfigChapterGift.Singleton().GetGiftInfo(storyID).ID;
			SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHATER_REWARD, req);
			getRewardButton.SetEnable(false);
		}
	}
	
	private object OnHandleGetRewardResult(object pSender)
	{
		// Ignores replies when no claim from this page is pending.
		if (!canGetReward) {
			return null;
		}
		LogManager.Log("获得新道具:" + rewardInfo.m_rewardInfoList[0].id);
		zenvodor.protocol.ss2c.RepCarrerChaterReward data = pSender as zenvodor.protocol.ss2c.RepCarrerChaterReward;
		// Only a success value of 1 marks the reward as claimed and opens the reward screen.
		// Either way the pending flag is cleared afterwards.
		if (data.is_success == 1) {
			m_GotReward.SetActive (true);
			effect.SetActive(false);
			hadGetReward = true;
			rewardInfo.m_Param = hadGetReward;
			ShowUIInfo pUIInfo = new ShowUIInfo();
			pUIInfo.UIName = "UIResultCareerReward";
			pUIInfo.pSender = rewardInfo;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, pUIInfo);
		}
		canGetReward = false;
		return null;
	}
}
