/*
 * Base for result screens. ShowUI schedules each named phase method with Invoke at its index times
 * m_PhaseSpeed and hides the buttons until a phase shows them again. The back and replay buttons
 * both send the same transfer request and record which one was pressed in isReplay. When the
 * enter-scene reply arrives outside a relogin, the screen hides itself, initialises the same level
 * data and shows either the main interface or the start interface for the current mode. Subclasses
 * supply the car id, level index and car list that some modes pass along.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIResultBase : UIBase
{
    /// <summary>
    /// Names of methods on this component, run in array order by Invoke from ShowUI.
    /// </summary>
    protected String[] m_PhaseFuncStringArray;
    public List<UIResultPahseInfo> m_PhaseInfoContainer;

    public float m_PhaseSpeed = 0.4f;
    public float m_DurationPerPhase = 0.4f;

    /// <summary>
    /// Static, so it is shared by every result panel; ShowUI resets it to 0.
    /// </summary>
    public static float m_AccumulateTime;//当前Phase上的所有面板的累积时间

    public UIButton[] m_ButtonList; //返回按钮

    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }
    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    public override void ShowUI(object pSender)
    {
        if (m_PhaseFuncStringArray != null)
        {
            for (int vIndex = 0; vIndex < m_PhaseFuncStringArray.Length; ++vIndex)
            {
                String vTempPhase = m_PhaseFuncStringArray[vIndex];
                // A skipped empty entry still uses its slot in the timing. For example, ["A", "",
                // "B"] with speed 0.4 runs A at 0 and B at 0.8.
                if(String.IsNullOrEmpty(vTempPhase))continue;
                Invoke(vTempPhase, vIndex * m_PhaseSpeed);
            }
        }

        // The buttons stay hidden until a phase runs OnHandlePhaseButtonShow.
        IsShowButton(false);
        m_AccumulateTime = 0;
    }

    void OnHandlePhaseButtonShow()
    {
        IsShowButton(true);
    }
    protected void IsShowButton(bool vIsShow)
    {
        foreach (UIButton tempButton in m_ButtonList)
        {
            tempButton.gameObject.SetActive(vIsShow);
        }
    }

    /// <summary>
    /// Records which button sent the transfer request, so OnHandleEnterScene knows where to go when
    /// the reply arrives.
    /// </summary>
    bool isReplay;
    //返回按钮click处理
    public void OnHandleButtonBackClick()
    {
        isReplay = false;
        zenvodor.protocol.c2ss.ReqTransfer transInfo = new zenvodor.protocol.c2ss.ReqTransfer();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, transInfo);
    }
    
    //替代赛click处理
    public void OnHandleButtonReplayClick()
    {
        isReplay = true;
        zenvodor.protocol.c2ss.ReqTransfer transInfo = new zenvodor.protocol.c2ss.ReqTransfer();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, transInfo);
    }

    //返回房间
    object OnHandleEnterScene(object pSender)
    {
        LogManager.Log("OnHandleEnterScene1:" + pSender);
        // During a relogin the reply is ignored and the screen stays as it is.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }
        LogManager.Log("OnHandleEnterScene2:" + pSender);
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);

        zenvodor.protocol.ss2c.EnterScene pInfo = pSender as zenvodor.protocol.ss2c.EnterScene;
        // Back initialises the level first and then shows the main interface. Replay shows the
        // mode's start interface first and then initialises the same level data.
        if (!isReplay)
        {
            DataLevelSendInfo vInfo = new DataLevelSendInfo();
            vInfo.ID = 1000;
            vInfo.MainType = 12;
            vInfo.SubType = 0;
            vInfo.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, vInfo);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, ShowUIInfoByMainType());

            DataLevelSendInfo vInfo = new DataLevelSendInfo();
            vInfo.ID = 1000;
            vInfo.MainType = 12;
            vInfo.SubType = 0;
            vInfo.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, vInfo);
        }
        return null;
    }
    
    //根据MainType显示相应的UI
    public ShowUIInfo ShowUIInfoByMainType()
    {
        ShowUIInfo vShowInfo = new ShowUIInfo();
        // Each mode picks its start UI and argument. Classic and match leave pSender unset, and an
        // unknown mode falls back to the main interface.
        switch(GameSceneManager.Singleton().mCurrentLevel.MainType)
        {
            //生涯赛
            case zenvodor.app.scene.CompetitionType.TMode_Competition:
                {
                    vShowInfo.UIName = "UICareerRacingStartInterface";
                    vShowInfo.pSender = GameSceneManager.Singleton().mCurrentLevel.m_ID;
                    break;
                }
            //车主赛
            case zenvodor.app.scene.CompetitionType.TMode_Drifting:
                {
                    vShowInfo.UIName = "UIOwnersRacingStartInterface";
                    vShowInfo.pSender = GetCarId();
                    break;
                    
                }
            //经典赛
            case zenvodor.app.scene.CompetitionType.TMode_Classic:
                {
                    vShowInfo.UIName = "UIClassicRacingStartInterface";
                    //不需要参数
                    break;
                }
            //组队赛
            case zenvodor.app.scene.CompetitionType.TMode_Relay:
                {
                    vShowInfo.UIName = "UIRelayRacingStartInterface";
                    vShowInfo.pSender = GetCarListId();
                    break;
                }
            //赛事赛
            case zenvodor.app.scene.CompetitionType.TMode_Match:
                {
                    vShowInfo.UIName = "UIRewardRacingStartInterface";
                    break;
                }
            //锦标赛
            case zenvodor.app.scene.CompetitionType.TMode_Team:
                {
                    vShowInfo.UIName = "UITeamRacingStartInterface";
                    vShowInfo.pSender = GetLevelIndex();
                    break;
                }
                default:
                {
                    vShowInfo.UIName = "UIMainInterface";
                    Debug.LogError("unhandle type:" + GameSceneManager.Singleton().mCurrentLevel.MainType);
                    break;
                }
        }
        return vShowInfo;
    }
    
    //返回车辆ID
    protected virtual uint GetCarId()
    {
        // The base version only logs and returns 0, so modes that use it must override it.
        Debug.LogError("u should inherit this method");
        return 0;
    }
    //返回章节ID
    protected virtual int GetLevelIndex()
    {
        Debug.LogError("u should inherit this method");
        return 0;
    }
    //返回组队列表中的车辆ID
    protected virtual List<uint> GetCarListId()
    {
        Debug.LogError("u should inherit this method");
        // Returns null unless overridden, and that null becomes the relay start UI's argument.
        return null;
    }
}

/// <summary>
/// Orders transforms by name with culture-aware string comparison, so "Item10" sorts before
/// "Item2".
/// </summary>
public class UIResultItemSortor : IComparer<Transform>
{
    public int Compare(Transform x, Transform y)
    {
        return x.name.CompareTo(y.name);
    }
}
