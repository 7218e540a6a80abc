/*
 * Online race result screen. ShowUI stores a UIResultPVPInfo, takes the ranked entry list and
 * sizes the background. Start makes this component the scroll view's delegate; CellGameObject and
 * CellCount build at most four staggered rank rows. The last row's tween fires OnAllItemShow,
 * which highlights the player's row and reveals the reward button. Clicking that button builds
 * gold, honour and first-place rewards, or sends a transfer request when there are none. Relogin
 * completion or a scene-enter reply outside reconnection closes the screen; the scene-enter case
 * also reopens the main interface and loads the starting level.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;
using System;
using static GameEvent;
using zenvodor.app.item;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app;
/// <summary>
/// Data passed into ShowUI; resultInfo supplies the entry list and the gold and honour amounts, and
/// carPlayerInfo supplies the car quality used for the first-place reward.
/// </summary>
public class UIResultPVPInfo
{
    public StructResult_Info resultInfo;
    public int m_CarPlayerRank = 0;
    public uint[] RankList = null;
    public uint m_PlayerNum;
    public bool m_IsFinish;
    public GameCarPlayer carPlayerInfo;

}
public class UIResultOnline : UIBase{
    public YWScrollView m_YWScrollView;
    public UIGrid m_Grid;
    public GameObject m_CellItem;
    public UIButton m_GetRewardButton;
    public UISprite m_bgSp;
    public UILabel m_GetRewardButtonLabel
    {
        get {
            return GameObjectTool.FindClosestComponentBranchDown<UILabel>(m_GetRewardButton.gameObject);
        }
    }
    public float m_Delay = 0.3f;
    public UIResultPVPInfo m_Info;
    public List<StructResult_Car_AI> m_RankItemInfoList;
    /// <summary>
    /// One-based position of the player's row, set while cells are built. It stays 0 if no built
    /// row belongs to the player, such as when the player is fifth of six.
    /// </summary>
    private int _playerRank;
    int _GetPlayerRank()
    {
        if( null == m_Info ) {
            // Fixed fallback when no result has been supplied.
            return 2;
        }
        return m_Info.m_CarPlayerRank;
    }
    
    public uint GetPlayerGoldCount()
    {
        if( null == m_Info ) {
            return 1000;
        }
        return m_Info.resultInfo.m_GoldCount;
    }
    public int m_CellCount{
        get{
            // Caps the rows at four; six entries give 4, three entries give 3.
            return m_RankItemInfoList.Count>4?4:m_RankItemInfoList.Count;
        }
    }

    public uint MainType
    {
        get
        {
            // More than four entries counts as a ladder match, otherwise a single match; this
            // selects the first-place reward config.
            return m_RankItemInfoList.Count > 4 ? (uint)GameMainType.COMPETITION_LADDER : (uint)GameMainType.COMPETITION_SINGLE;
        }
    }



    void Awake()
    {
        // The button stays hidden until every row has finished animating.
        m_GetRewardButton.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        m_YWScrollView.m_Delegate = this;
    }
   

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        LogManager.Log("ShowUI:" + pSender);
        if (pSender is UIResultPVPInfo)
        {
            m_Info = pSender as UIResultPVPInfo;
            m_RankItemInfoList = m_Info.resultInfo.m_AIInfo;
            LogManager.Log("m_RankItemInfoList:" + m_RankItemInfoList);
            // Each entry adds 200 units plus a 10 margin; four entries give 810.
            m_bgSp.height = 200 * m_RankItemInfoList.Count + 10;
        }
        SoundManager.Singleton().m_SoundEffect.Play("FinishGame");
    }

    private GameObject CellGameObject(GameObject vObj, int vIndex)
    {
        GameObject mPrefab = Instantiate (m_CellItem) as GameObject;
        var mRankItem = mPrefab.GetComponent<UIResultOnline_RankItem>();
        if (mRankItem != null)
        {
            var mItemInfo = m_RankItemInfoList[vIndex];
            var mIsMySelf = DataUserManager.Singleton().GetUserInfo().IsMySelf(mItemInfo.m_UserId);
            if(mIsMySelf)
            {
                mRankItem.SetIsMySelf();
                // Rank comes from list position, so the list order is taken as finishing order.
                _playerRank = vIndex + 1;
            }
            mRankItem.SetRank(vIndex + 1);
            if(mIsMySelf)
            {
                // The player's own portrait id comes from local user data rather than from the
                // entry.
                mRankItem.SetPlayerPortrait(DataUserManager.Singleton().GetUserInfo().pic_id);
            }
            else
            {
                mRankItem.SetPlayerPortrait(mItemInfo.m_picId);
            }
            mRankItem.SetPlayerName(UIResultRankAnimationHelper.PlayerNameColorPrefix(mIsMySelf) + mItemInfo.Name);

            var mHasCompleted = mItemInfo.m_CostTime > 0;
            // m_CostTime is in milliseconds; 83456 becomes 83.46 followed by the localized suffix.
            // A time of 0 or less is shown as not finished.
            var mCostTimeString = mHasCompleted ? ((float)Math.Round((decimal)(mItemInfo.m_CostTime / 1000.0f), 2)).ToString() + Localization.Get(CompetitionType.COMPETITION_LADDER.ToString(), true) : "未完成";
            mRankItem.SetPlayerScore(UIResultRankAnimationHelper.ScoreColorPrefix(mIsMySelf) + mCostTimeString);

            if(!mHasCompleted)
            {
                // Unfinished entries hide both rank displays.
                mRankItem.SetVisibleRank(false);
            }

            var mTween = mRankItem.m_TweenRotation;
            if(mTween != null)
            {
                // Rows flip in one after another; with the 0.3 s default, row index 2 waits 0.6 s.
                mTween.delay = vIndex * m_Delay;
            }
            // Only the last built row repositions the grid and hooks OnAllItemShow, so it fires
            // once when the final flip ends.
            if(vIndex == m_CellCount - 1)
            {
                m_Grid.repositionNow = true;
                EventDelegate.Set(mTween.onFinished, OnAllItemShow);
            }
        }
        return mPrefab;
    }
    
    private int CellCount()
    {
        return m_CellCount;
    }

    void OnAllItemShow()
    {
        // Reaches every child row's OnHandleLightUpMe, and only the player's row turns on its
        // highlight.
        BroadcastMessage("OnHandleLightUpMe", SendMessageOptions.DontRequireReceiver);

        // With no gold earned, the button label switches to alternate localized text.
        if(m_Info.resultInfo.m_GoldCount <= 0)
        {
            m_GetRewardButtonLabel.text = Localization.Get("UIResultRank_6", true);
        }

        m_GetRewardButton.gameObject.SetActive(true);
    }

    public void OnGetRewardButtonClicked()
    {
        LogManager.Log("OnGetRewardButtonClicked:");

        var rewardInfoList = new List<RewardElemInfo>();
        // Rewards apply when gold or honour is positive or the player finished first; otherwise
        // the reward screen is skipped.
        if(m_Info.resultInfo.m_GoldCount > 0 || m_Info.resultInfo.m_Honor > 0 || _playerRank == 1)
        {
            RewardElemInfo rewardInfo;
            if(_playerRank == 1)
            {
                // First-place reward is looked up by match type and the player's car quality and
                // is skipped if no config exists.
                var mConfigInfo = DataConfigPVPReward.Singleton().getPvpRewardInfo(this.MainType, (uint)m_Info.carPlayerInfo.mParameter.m_Info.Quality);
                if(mConfigInfo != null)
                {
                    rewardInfo = new RewardElemInfo ();
                    rewardInfo.type = AwardHandle.GetRewardType((zenvodor.app.item.ConfigRewardType)(int)mConfigInfo.RW_Type);
                    rewardInfo.value = mConfigInfo.RW_Value;
                    rewardInfo.id = mConfigInfo.RW_ID;
                    rewardInfoList.Add(rewardInfo);
                }
            }
            if(m_Info.resultInfo.m_GoldCount > 0)
            {
                rewardInfo = new RewardElemInfo ();
                rewardInfo.type = RewardType.ATTR;
                rewardInfo.value = m_Info.resultInfo.m_GoldCount;
                rewardInfo.id = (uint)(zenvodor.protocol.c2ss.AttributeType.GOLD);
                rewardInfoList.Add (rewardInfo);
            }

            if(m_Info.resultInfo.m_Honor > 0)
            {
                rewardInfo = new RewardElemInfo ();
                rewardInfo.type = RewardType.ATTR;
                rewardInfo.value = m_Info.resultInfo.m_Honor;
                rewardInfo.id = (uint)(zenvodor.protocol.c2ss.AttributeType.HONOUR);
                rewardInfoList.Add (rewardInfo);
            }
            // Only the rewarding branch runs dealList; the other branch returns before the reward
            // screen is built.
            rewardInfoList = ResultClassicHelper.dealList(rewardInfoList);
        }
        else
        {
            var reqTransfer = new ReqTransfer();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, reqTransfer);
            return;
        }

        ShowUIInfo showUIInfo = new ShowUIInfo ();
        showUIInfo.UIName = "UIResultCareerReward";
        UIResultRewardInfo rewardUIInfo = new UIResultRewardInfo ();
        rewardUIInfo.m_rewardInfoList = rewardInfoList;
        rewardUIInfo.m_IsPVP = true;
        showUIInfo.pSender = rewardUIInfo;
        
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,showUIInfo);
    }

    void OnEnable()
    {
        //网络重连时需要检查网络消息
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleWebReloginFinish);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleWebReloginFinish);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }


    object OnHandleWebReloginFinish(object arg)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, gameObject.name);
        return null;
    }

    object OnHandleEnterScene(object arg)
    {
        //网络是否下线，若通知删除界面后能再创建页面则不需要此处逻辑
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }
        
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, gameObject.name);
        // The main interface is shown before the starting level is loaded.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

        //创建第一个地图
        DataLevelSendInfo Info = new DataLevelSendInfo();
        Info.ID = 1000;
        Info.MainType = 12u;
        Info.SubType = 00u;
        Info.MapPrefab = "Scene_0_1";
        
        SendEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL, Info);
        return null;
    }
}
