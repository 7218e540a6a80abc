/*
 * Left panel for the car-team result, with three rows: race time, points for this race and team
 * points. The phase handlers move the rows aside, set every label to zero and slide the rows in.
 * As each row's tween ends, OnTweenPosFinish picks the row by its name and scrolls its value up.
 * The team-points row also updates the fleet's stored points in FleetMyData and shows the continue
 * collider. Clicking continue forwards the phase info to the next panel's right-show handler.
 */
using UnityEngine;
using zenvodor.app.scene;
using System;

public class UIResultCarTeamLeftMgr : UIResultLeftMgrBase
{
    public UIResultCarTeamItemInfo m_Info;
    public LevelDataInfo m_CurrentLevelInfo;

    private void OnHandlePhaseInitShow()
    {
        MoveItemToRight();
    }

    private void OnHandlePhaseLeftShow(UIResultCarTeamItemInfo vInfo)
    {
        m_Info = vInfo;
        if (m_Info != null)
        {
            if (m_Info.m_GoldenResult != null)
            {
                m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_GoldenResult.resultInfo.m_ID);
            }
            SetItemInfo(m_Info);
        }
        SlideItemInFromRight(vInfo.m_PhaseSpeed,vInfo.m_DurationPerPhase);
    }
    /// <summary>
    /// 对第一项、第二项和第三项 赋值
    /// </summary>
    /// <param name="vInfo"></param>
    private void SetItemInfo(UIResultCarTeamItemInfo vInfo)
    {
        Transform vChildTransform = m_Grid.transform.GetChild(0);
        UIResultLeftItem vItem = vChildTransform.GetComponent<UIResultLeftItem>();
        //计算  用时

        vItem.m_DescriptionLabel.text = Localization.Get("比赛用时");
        vItem.m_ValueLabel.text = "0" + Localization.Get("秒");

        LogManager.Log("des1:" + vItem.m_DescriptionLabel.text + " value:" + vItem.m_ValueLabel.text);

        vChildTransform = m_Grid.transform.GetChild(1);
        vItem = vChildTransform.GetComponent<UIResultLeftItem>();
        vItem.m_DescriptionLabel.text = Localization.Get("本场积分");
        vItem.m_ValueLabel.text =  "0";

        LogManager.Log("des2:" + vItem.m_DescriptionLabel.text + " value:" + vItem.m_ValueLabel.text);

        // A third grid child must exist. Like the first two, it is found by order here and by name
        // in OnTweenPosFinish.
        vChildTransform = m_Grid.transform.GetChild(2);
        vItem = vChildTransform.GetComponent<UIResultLeftItem>();
        vItem.m_DescriptionLabel.text = Localization.Get("队伍积分");
        vItem.m_ValueLabel.text = "0";
    }



    protected override void OnTweenPosFinish()
    {
        UIResultLeftItem vItemComp = UITweener_Extern.current.gameObject.GetComponent<UIResultLeftItem>();
        switch (vItemComp.gameObject.name)
        {
            case "0":
                vItemComp.ScrollValueTo(0, (uint)m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime,Localization.Get("秒"));
                break;
            case "1":
                //将时间换成的积分赋给未赋值0
                int integer0 = 255 - (int)((m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime - 90) / 2);
                vItemComp.ScrollValueTo(0, integer0, string.Empty);
                break;
            case "2":
                uint currentValue = UIResultCarTeam.IntegralByMoveTime(m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime);
                //如果比原先的值还大
                if (currentValue > FleetMyData.Instance().integer)
                {
                    //如果原先的值尚未赋过
                    if (FleetMyData.Instance().integer == 0)
                    {
                        FleetMyData.Instance().integer = currentValue;
                    }
                    else
                    {
                        LevelRankInfo vPlayRankTable = CarTeamDataManager.Instance.GetCarTeamFriendRank(
                           CompetitionType.ECT_CAR, (uint)m_Info.m_GoldenResult.resultInfo.m_LevelIndex, false);

                        //先定为随机减少车队成绩 再在排行榜里找到
                        int FriendRandomValue = (int)UnityEngine.Random.Range(currentValue - 5, currentValue);
                        if (vPlayRankTable != null)
                        {
                            RankItemInfo vRankInfo = vPlayRankTable.RankItemInfoByPlayerID(FleetMyData.Instance().fleet_id);
                            if (vRankInfo != null)
                            {
                                FriendRandomValue = (int)vRankInfo.score;
                            }
                            else
                            {
                                LogManager.Log("找不到车队对应的成绩:" + FleetMyData.Instance().fleet_id);
                            }
                        }
                        else
                        {
                            LogManager.Log("找不到历史数据");
                        }
                        // Only the gain over the friend value is added, never a negative amount.
                        // For example, race points of 250 and a ranked score of 240 add 10, while
                        // a ranked score of 250 or more adds 0.
                        FleetMyData.Instance().integer += (uint)Mathf.Max(0, (int)currentValue - FriendRandomValue);
                    }
                }
                vItemComp.ScrollValueTo(0, FleetMyData.Instance().integer, string.Empty);
                LogManager.Log("队伍积分：" + FleetMyData.Instance().integer);
                // The continue collider appears once the team-points row has finished its tween.
                SetContinueBoxCliderVisible();
                break;
            default:
                break;
        }
    }


    protected override void OnContinueClicked(GameObject vGo)
    {
        base.OnContinueClicked(vGo);
        // The next panel receives the same phase info that this panel used.
        m_ObjectNextShow.SendMessage("OnHandlePhaseRightShow", m_Info);
    }

}
