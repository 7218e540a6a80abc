/*
 * Shows a right panel that lists the level's account conditions and animates a value on each one
 * in turn. OnHandlePhaseRightShow reads the level config, builds one grid row per account and
 * slides the panel in. When that slide ends, the rows are filled one by one, and each finished row
 * animation starts the next by parsing the row's name as its index. The continue collider is
 * hidden at Start and shown by OnHandle0stFinishAnimation. Clicking it slides the panel out, then
 * raises the slide-out event that carries the same phase info.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;

public class UIResultCarTeamRight0stMgr_B : UIResultRight0stMgrBase
{
    public GameObject m_ContinueBoxClider;

    private UIResultCarTeamItemInfo m_Info;
    private LevelDataInfo m_CurrentLevelInfo;

    /// <summary>
    /// Reads through m_CurrentLevelInfo, so it can only be used after OnHandlePhaseRightShow has
    /// set that field.
    /// </summary>
    private List<LevelDataInfo.Accounts> m_AccoutList
    {
        get 
        {
            return m_CurrentLevelInfo.m_AccoutList;
        }
    }

    protected override void Start()
    {
        base.Start();
        m_ContinueBoxClider.SetActive(false);
        UIEventListener.Get(m_ContinueBoxClider).onClick = OnContinueClicked;
    }


    private void OnHandlePhaseRightShow(UIResultCarTeamItemInfo arg)
    {
        m_Info = arg;
        m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_GoldenResult.resultInfo.m_ID);

        InitGridItem();

        TweenPosition_Extern tp = SlideIn(m_Info.m_DurationPerPhase, 0);
        EventDelegate.Set(tp.onFinished, OnSlideInFinish);
    }

    private void InitGridItem()
    {
        for (int i = 0; i < m_AccoutList.Count; i++)
        {
            GameObject vObj = Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(vObj, m_Grid.gameObject);
            NGUITools.SetLayer(vObj, m_Grid.gameObject.layer);
            // The row's name is its index, and OnHandleItemAniFinish parses it back to find the
            // next row.
            vObj.name = i.ToString();

            LevelDataInfo.Accounts vAccount = m_AccoutList[i];
            UIResultRight0stItem vItem = vObj.GetComponent<UIResultRight0stItem>();
            vItem.SetType((InsConditionType)vAccount.m_Type);
            vItem.SetDes(vAccount.m_Description);

        }

        // Resets the static counter on the item class before this new set of rows animates.
        UIResultRight0stItem.m_LabelFinishSlideCount = 0;
        m_Grid.Reposition();
    }

    private void OnSlideInFinish()
    {
        SetValueByIndex(0);
    }

    private void SetValueByIndex(int vIndex)
    {
        LevelDataInfo.Accounts vAcc = m_AccoutList[vIndex];
        GameObject vObj = m_Grid.transform.GetChild(vIndex).gameObject;
        UIResultRight0stItem vItem = vObj.GetComponent<UIResultRight0stItem>();

        // The target value is the account's m_Max by default. For the beat-rival and beat-all
        // conditions, an m_Max of -1 makes the winner's time the target instead.
        int vValue = vAcc.m_Max;
        if (vAcc.m_Type == (int)InsConditionType.INS_COND_BEAT_RIVAL || vAcc.m_Type == (int)InsConditionType.INS_COND_BEAT_ALL)
        {
            if (vAcc.m_Max == -1)
            {
                // Rank 1 means the player won, so the player's own move time is used. Otherwise
                // the first car's time is used, or 3000 when no first car is recorded.
                if (m_Info.m_GoldenResult.carPlayerInfo.mCurrentRankNumber == 1)
                {
                    vValue = (int)m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime;//玩家
                    LogManager.Log("自己第一名 time:" + vValue);
                }
                else if (m_Info.m_GoldenResult.m_FirstCar == null)
                {
                    vValue = 3000;
                    LogManager.Log("程序出bug，找不到第一名 time:" + vValue);
                }
                else
                {
                    vValue = (int)m_Info.m_GoldenResult.m_FirstCar.mCurrentMoveTime;//NPC
                    LogManager.Log("NPC第一名：" + m_Info.m_GoldenResult.m_FirstCar + " time:" + vValue);
                }
            }
        }

        
        // The row's maximum is the race points scaled by the car-team power setting: a 100 s race
        // gives 250 × m_CarTeamPower.
        float vMaxValue = UIResultCarTeam.IntegralByMoveTime(m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime) * DataConfigGame.m_CarTeamPower;

        vItem.SetValue((int)vMaxValue, vValue, vAcc.m_DirectRatio, (InsConditionType)vAcc.m_Type, OnHandleItemAniFinish, 0.4f);

    }

    private void OnHandleItemAniFinish(GameObject vObj)
    {
        int vCurrentIndex = int.Parse(vObj.name);
        vCurrentIndex++;

        // The chain stops at the last grid child, so each row is filled once.
        if (vCurrentIndex < m_Grid.transform.childCount)
        {
            SetValueByIndex(vCurrentIndex);
        }
    }

    private void OnHandle0stFinishAnimation()
    {
        m_ContinueBoxClider.SetActive(true);
    }

    private void OnContinueClicked(GameObject vGo)
    {
        // Hiding the collider keeps a second click from starting another slide-out.
        vGo.SetActive(false);
        TweenPosition_Extern tp = SlideOut();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Out", -1f);
        EventDelegate.Set(tp.onFinished, OnSlideOutFinish);
    }


    protected void OnSlideOutFinish()
    {
        // The ranking panel in UIResultCarTeamRight1stMgr_B listens for this event to start its
        // own display.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_UIRESULT_RELAY0ST_RIGHT_SLIDE_OUTED, m_Info);
    }
}
