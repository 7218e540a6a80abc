/*
 * Shows the career-level result: one star row per condition, lit where the server's star details
 * match, and a cup lit only at five stars. ShowUI looks up the level and tip config, initItems
 * fills the rows and picks which missed condition to hint at, and showResultItems reveals the rows
 * before clicks are allowed. A click opens the lack-star tip or the reward panel, or requests a
 * transfer when there is nothing to show. The enter-scene reply then leads to the main interface.
 */
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

public class UIResultCareerNew : UIBase {

    UIResultCareerInfo resultInfo;

    private LevelDataInfo m_CurrentLevelInfo;

    public UIResultCareerItem[] m_itemList;
    public UISprite m_cupSp;

    /// <summary>
    /// Overwritten with 1 in showResultItems before it is used.
    /// </summary>
    float delayTime = 2f;

    /// <summary>
    /// Replaced by the number of star details in initItems; stays 5 when ShowUI gets no result.
    /// </summary>
    int itemInfoCount = 5;

    /// <summary>
    /// Set true 1 s after the rows start showing; until then, clicks on the mask do nothing.
    /// </summary>
    bool m_needShowNext;

    private CareerTipConfigInfo m_tipInfo;

    private UILackStarTipInfo m_LackStarTipInfo;

    /// <summary>
    /// True only when the transfer was sent without opening another panel. In that case alone, the
    /// enter-scene handler does nothing during a relogin.
    /// </summary>
    private bool mIsRequest;

    void Awake()
    {

    }

    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    // Use this for initialization
    void Start () {
        m_needShowNext = false;
        SoundManager.Singleton().m_SoundEffect.Play("FinishGame", -1.0f);
    }

    /// <summary>
    /// 初始化item
    /// </summary>
    void initItems()
    {
        // m_itemList, StarsRule, StarsContent and StarsContent_Value must each have at least this
        // many entries.
        itemInfoCount = resultInfo.resultInfo.m_StarDetail.Length;
        UIResultCareerItem item;
        //保存没达到星级的下标
        List<int> StarIndexList = new List<int>();
        //保存没达到星级的值
        List<int> StarValueList = new List<int>();
        bool isHasStar = false;
        for (int i = 0; i < itemInfoCount; i++)
        {
            item = m_itemList[i];
            item.m_tf.text = m_CurrentLevelInfo.StarsRule[i];

            isHasStar = false;
            for (int j = 0; j < resultInfo.resultInfo.m_StarDetail.Length; j++)
            {
                InsResultEle result = resultInfo.resultInfo.m_StarDetail[j];
                if (result == null)
                {
                    continue;
                }
                // A star counts only when a detail matches both the condition code and its target
                // value; null details are skipped.
                if (m_CurrentLevelInfo.StarsContent[i] == result.condition && result.condition_val == m_CurrentLevelInfo.StarsContent_Value[i])
                {
                    item.SetStarSprite(1);
                    isHasStar = true;
                    break;
                }
            }
            if (!isHasStar)
            {
                StarIndexList.Add(i);
                uint code = m_CurrentLevelInfo.StarsContent[i];
                // Stores the player's current score for the missed condition, for the tip. The
                // returned object must be a boxed int for the cast to work.
                System.Object obj = resultInfo.m_CarPlayer.GetPlayerScoreValue(code);
                StarValueList.Add((int)obj);
            }
        }

        m_LackStarTipInfo = new UILackStarTipInfo();
        m_LackStarTipInfo.tipInfo = m_tipInfo;
        m_LackStarTipInfo.index = -1;
        m_LackStarTipInfo.passId = resultInfo.resultInfo.m_ID;
        m_LackStarTipInfo.m_carPlayer = resultInfo.m_CarPlayer;
        for (int i = 0; i < StarIndexList.Count; i++)
        {
            // Picks the missed condition with the highest weight, and the strict comparison keeps
            // the earlier one on ties. E.g. missed slots 1 and 3 weighted 2 and 5 give index 3.
            // With no misses, index stays -1.
            if (m_LackStarTipInfo.index == -1)
            {
                m_LackStarTipInfo.index = StarIndexList[i];
                m_LackStarTipInfo.value = StarValueList[i];
            }
            else
            {
                if (int.Parse(m_tipInfo.StarsWeight_arr[m_LackStarTipInfo.index]) < int.Parse(m_tipInfo.StarsWeight_arr[StarIndexList[i]]))
                {
                    m_LackStarTipInfo.index = StarIndexList[i];
                    m_LackStarTipInfo.value = StarValueList[i];
                }
            }
        }
        // The cup stays grey below five stars.
        if (resultInfo.m_RepResult.star >= 5)
        {
            m_cupSp.SetIsGray(false);
        }
        else
        {
            m_cupSp.SetIsGray(true);
        }
    }

    #region 外部调用

    /// <summary>
    /// 弹出界面时调用
    /// </summary>
    /// <param name="pSender"></param>
    public override void ShowUI(System.Object pSender)
    {
        base.ShowUI(pSender);
        resultInfo = pSender as UIResultCareerInfo;
        if (resultInfo != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(resultInfo.resultInfo.m_ID);
            m_tipInfo = DataConfigCareerTip.Singleton().getConfigInfo(resultInfo.resultInfo.m_ID);
            initItems();
        }

        // Scheduled even when pSender is not a UIResultCareerInfo; in that case five rows are
        // shown.
        Invoke("showResultItems", 0.4f);
    }

    public override void HideUI(string Name)
    {
        base.HideUI(Name);
    }

    void showResultItems()
    {
        UIResultCareerItem item;
        for (int i = 0; i < itemInfoCount; i++)
        {
            item = m_itemList[i];
            // Rows start 0.15 s apart, so the fifth begins at 0.6 s. Clicks are enabled 1 s after
            // this call.
            item.showView(0.15f * i);
        }
        delayTime = 1f;
        Invoke("setCanClick", delayTime);
    }

    void setCanClick()
    {
        m_needShowNext = true;
    }

    /// <summary>
    /// 点击关闭结果面板
    /// </summary>
    public void OnClickMaskBg()
    {
        LogManager.Log("点击了界面");
        if (!m_needShowNext)
        {
            return;
        }

        if (resultInfo == null || resultInfo.m_RepResult == null)
        {
            return;
        }

        //副本奖励
        List<RewardElemInfo> rewardInfoList = new List<RewardElemInfo>();

        //首通 
        RewardElemInfo elem;
        // The first-clear reward comes from the level config, with its count shown.
        if (resultInfo.m_RepResult.material_id > 0)
        {
            elem = new RewardElemInfo();
            elem.type = AwardHandle.GetRewardType(m_CurrentLevelInfo.ExRW_Type);
            elem.value = m_CurrentLevelInfo.ExRW_Value;
            elem.id = m_CurrentLevelInfo.ExRW_ID;
            elem.showNum = true;
            rewardInfoList.Add(elem);
        }
        //金币 
        if (resultInfo.m_RepResult.copper > 0)
        {
            elem = new RewardElemInfo();
            elem.type = RewardType.ATTR;
            elem.value = resultInfo.m_RepResult.copper;
            elem.id = 4;
            rewardInfoList.Add(elem);
        }

        //道具奖励
        Dictionary<int, int> propsDict = resultInfo.m_CarPlayer.GetPickItemList();
        if (propsDict != null)
        {
            int num;
            foreach (var key in propsDict.Keys)
            {
                elem = new RewardElemInfo();
                num = propsDict[key];
                //兼容经验值和金币值
                if (key == 3)
                {
                    elem.type = RewardType.ATTR;
                    elem.value = (uint)num;
                    elem.id = 3;
                    rewardInfoList.Add(elem);
                    continue;
                }
                if (key == 4)
                {
                    elem.type = RewardType.ATTR;
                    elem.value = (uint)num;
                    elem.id = 4;
                    rewardInfoList.Add(elem);
                    continue;
                }

                elem.type = RewardType.ITEM;
                elem.value = (uint)num;
                elem.id = (uint)key;
                rewardInfoList.Add(elem);
            }
        }
        // Gold collected during the run is added as another attribute-4 entry, next to the copper
        // entry above.
        if (resultInfo.m_CarPlayer.mCurrentGold > 0)
        {
            elem = new RewardElemInfo();
            elem.type = RewardType.ATTR;
            elem.value = (uint)resultInfo.m_CarPlayer.mCurrentGold;
            elem.id = 4;
            rewardInfoList.Add(elem);
        }
        rewardInfoList = ResultClassicHelper.dealList(rewardInfoList);
        ShowUIInfo showUIInfo = new ShowUIInfo();

        // The tip takes priority when a condition was missed and the star count is below the
        // configured limit; the rewards built above are then not shown.
        if (m_LackStarTipInfo.index != -1 && resultInfo.m_RepResult.star < m_LackStarTipInfo.tipInfo.ShowStarLimit)
        {
            showUIInfo.UIName = "UILackStarTip";
            showUIInfo.pSender = m_LackStarTipInfo;

            mIsRequest = false;

        }else
        {
            if (rewardInfoList.Count <= 0)
            {
                mIsRequest = true;

                ReqTransfer Req = new ReqTransfer();
                SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
                return;
            }
            mIsRequest = false;

            showUIInfo.UIName = "UIResultCareerReward";
            UIResultRewardInfo info = new UIResultRewardInfo();
            info.m_rewardInfoList = rewardInfoList;
            // The pass ID lets the reward panel send the player to the main interface when this
            // level is in the return list.
            info.m_PassID = m_CurrentLevelInfo.ID;
            showUIInfo.pSender = info;

        }

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }

    private System.Object OnHandleEnterScene(System.Object pSender)              // 进入场景
    {
        LogManager.Log("OnHandleEnterScene1:" + pSender);
        // During a relogin the handler stops only if this panel sent the transfer itself.
        // Otherwise it hides the panel and returns to the main interface.
        if (NetReLoginFlow.Singleton().GetIsRelogin() && mIsRequest)
        {
            return null;
        }
        LogManager.Log("OnHandleEnterScene2:" + pSender);

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, this.name);
        DataLevelSendInfo sendxInfo = new DataLevelSendInfo();
        sendxInfo.ID = 1000;
        sendxInfo.MainType = 12;
        sendxInfo.SubType = 0;
        sendxInfo.MapPrefab = "Scene_0_1";
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, sendxInfo);

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

        return null;
    }
    #endregion
}
