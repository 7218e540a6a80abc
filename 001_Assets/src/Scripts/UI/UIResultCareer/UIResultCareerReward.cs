/*
 * Shows the reward panel that ends a race result. It fills the title and button labels, puts one
 * reward item per entry into a grid and sizes the background to fit. Data arrives through ShowUI
 * as a UIResultRewardInfo. Its flags decide what the button does. They also decide which screen
 * OnHandleEnterScene opens, after starting level 1000, once the enter-scene reply arrives. The
 * handler is registered only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.item;

public class UIResultCareerReward : UIBase {

    public UILabel m_title_tf;

    public UILabel m_btn_tf;

    public UILabel m_Tip;

    public UIGrid m_grid;

    public UnityEngine.GameObject m_rewardItemPrefab;
    /// <summary>
    /// 奖励道具信息
    /// </summary>
    private List<RewardElemInfo> m_rewardInfoList;

    private UIResultRewardInfo m_Info;

    public UISprite m_bg;
    public UISprite m_shadow;

   
    #region 注册监听信息

    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }
    #endregion

    #region 来自于WebSocket的消息
    /// <summary>
    /// Ignored during a relogin. Otherwise it hides this panel, starts level 1000 on Scene_0_1 and
    /// picks the next screen from m_Info. The checks run in this order: distance, drift, return
    /// list, PVP, mad man.
    /// </summary>
    System.Object OnHandleEnterScene(System.Object pSender)				// 进入场景
    {
        LogManager.Log("OnHandleEnterScene1:" + pSender);
        if (NetReLoginFlow.Singleton().GetIsRelogin())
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


        if (m_Info.m_distanceChallenge)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDistanceChallengeInterface");
        }
        else if (m_Info.m_driftChallenge)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDriftChallengeInterface");
        }
        else
        {
            string[] list;
            for (int i = 0; i < DataConfigGame.m_ReturnMainList.Count; i++)
            {
                list = DataConfigGame.m_ReturnMainList[i];
                // Rows whose first cell is empty are skipped; a non-empty cell must parse as uint,
                // or uint.Parse throws. A row matching the pass ID goes straight to the main
                // interface.
                if (list[0] != string.Empty
                    && m_Info.m_PassID == uint.Parse(list[0]))
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
                    return null;
                }
            }
            if (m_Info.m_IsPVP)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
            }else if (m_Info.m_isMadMan)
            {
				// Only this branch leads somewhere other than the main interface, and madIndex is
				// passed through to the rank screen.
				ShowUIInfo showCrazyUIInfo = new ShowUIInfo();
				showCrazyUIInfo.UIName = "UICrazyMenRankInterface";
				showCrazyUIInfo.pSender = m_Info.madIndex;
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,showCrazyUIInfo);
            }
            else
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
            }
        }
        return null;
    }
    #endregion
    #region UI操作

    /// <summary>
    /// A chapter reward only closes the panel, and rank data plays the rank animation first. A
    /// car-team result shows a notice whose confirm button sends the transfer. Every other case
    /// sends the transfer at once; the screen that follows is chosen in OnHandleEnterScene.
    /// </summary>
    public void RewardButtonOnClick(System.Object pSender)
	{
		LogManager.Log("关闭！");
		if (m_Info.m_IsChapterReward)
		{
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIResultCareerReward");
            return;
		}
		if (m_Info != null && m_Info.m_RankInfo != null)
		{
			ShowUIInfo sendInfo = new ShowUIInfo();
			sendInfo.UIName = "UIResultRankAnimation_B";
			sendInfo.pSender = m_Info.m_RankInfo;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,sendInfo);
			SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,"UIResultCareerReward");
		}
		else if (m_Info.m_IsPVP)
		{
			ReqTransfer Req = new ReqTransfer();
			SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
		}
		else if (m_Info.m_IsCarTeam)
		{
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("提示", "您已不在车队了！！！", new string[] { "确定" }, null, OnUITipButtonClicked1, null,true,true));
		}
		else
		{
			ReqTransfer Req = new ReqTransfer();
			SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
		}
    }

    /// <summary>
    /// 按关闭按钮
    /// </summary>
    /// <param name="index"></param>
    /// <param name="vObj"></param>
    private void OnUITipButtonClicked1(int index, System.Object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        // The tip was given a single button, so index 0 is the confirm and sends the transfer
        // request.
        if (index == 0)
        {
            ReqTransfer Req = new ReqTransfer();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
        }
    }

    /// <summary>
    /// Reads m_Info directly, so ShowUI must have set it first. The tip label shows only when there
    /// are no rewards. Each reward is made clickable before its item displays it, and the grid is
    /// repositioned once all items exist.
    /// </summary>
    private void fillInfo()
    {
        if (m_Info.m_IsChapterReward)
        {
            if (m_Info.m_Param)
            {
                m_btn_tf.text = "已领取";
            }
            else
            {
                m_btn_tf.text = "确定";
            }
            m_title_tf.text = "通关奖励";
        }
        else
        {
            m_btn_tf.text = "领取";
			m_title_tf.text = "奖励";
        }
        if (m_rewardInfoList != null && m_rewardInfoList.Count > 0)
        {
            m_Tip.gameObject.SetActive(false);
        }
        else
        {
            m_Tip.gameObject.SetActive(true);
        }
        GameObject item;
        RewardElemInfo elem;
        for (var i = 0; i < m_rewardInfoList.Count; i++)
        {
            item = CreateItem(i);
            elem = m_rewardInfoList[i];
            elem.canClick = true;
            item.GetComponent<UIGetRewardItem>().show(elem);
        }
        m_grid.Reposition();
        showBg();
    }

    private void showBg()
    {
        // From three items up, the width is 370 per item plus 200, e.g. 4 items give 1680. Fewer
        // than three keep 1210.
        if (m_rewardInfoList.Count >= 3)
        {
            m_bg.width = 370 * m_rewardInfoList.Count + 200;
            m_shadow.width = 370 * m_rewardInfoList.Count + 200;
        }
        else
        {
            m_bg.width = 1210;
            m_shadow.width = 1210;
        }
    }

    /// <summary>
    /// 创建奖品
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private GameObject CreateItem(int index)
    {
        GameObject go = UnityEngine.GameObject.Instantiate(m_rewardItemPrefab) as GameObject;
        // Parented to the grid and put on the grid's layer. Local position and scale are reset
        // because assigning the parent keeps the prefab's world values.
        go.transform.parent = m_grid.transform;
        NGUITools.SetLayer(go,m_grid.gameObject.layer);
        go.transform.localPosition = UnityEngine.Vector3.zero;
        go.transform.localScale = UnityEngine.Vector3.one;
        return go;
    }
    #endregion

    #region 外部调用

    public override void ShowUI(System.Object pSender)
	{
		base.ShowUI(pSender);
		// If pSender is not a UIResultRewardInfo, m_Info becomes null and the reward list keeps
		// its previous value.
		m_Info = pSender as UIResultRewardInfo;
		if (m_Info != null)
		{
			m_rewardInfoList = m_Info.m_rewardInfoList;
		}
		fillInfo();
        SoundManager.Singleton().m_SoundEffect.Play("UIWindowOpen", -1.0f);
    }
	
	public override void HideUI(string Name)
	{
		base.HideUI(Name);
	}
	#endregion
}
