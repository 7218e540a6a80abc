/*
 * Fills and animates two left-panel rows for a car-team race: race time and points for this race.
 * OnHandlePhaseInitShow moves the rows off to the right. OnHandlePhaseLeftShow sets both labels to
 * zero and slides the rows in. When each row's tween ends, OnTweenPosFinish picks the row by its
 * object name and scrolls its value up from zero.
 */
using UnityEngine;
using zenvodor.app.scene;

public class UIResultCarTeamLeftMgr_B : UIResultLeftMgrBase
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
        SlideItemInFromRight(vInfo.m_PhaseSpeed, vInfo.m_DurationPerPhase);
    }
    /// <summary>
    /// 对第一项和第二项 赋值
    /// </summary>
    /// <param name="vInfo"></param>
    private void SetItemInfo(UIResultCarTeamItemInfo vInfo)
    {
        // Rows are found by child order here but by object name in OnTweenPosFinish, so child 0
        // and child 1 must be the rows named "0" and "1".
        Transform vChildTransform = m_Grid.transform.GetChild(0);
        UIResultLeftItem vItem = vChildTransform.GetComponent<UIResultLeftItem>();
        //计算  用时

        vItem.m_DescriptionLabel.text = Localization.Get("比赛用时");
        vItem.m_ValueLabel.text = "0" + Localization.Get("秒");

        LogManager.Log("des1:" + vItem.m_DescriptionLabel.text + " value:" + vItem.m_ValueLabel.text);

        vChildTransform = m_Grid.transform.GetChild(1);
        vItem = vChildTransform.GetComponent<UIResultLeftItem>();
        vItem.m_DescriptionLabel.text = Localization.Get("本场积分");
        vItem.m_ValueLabel.text = "0";

        LogManager.Log("des2:" + vItem.m_DescriptionLabel.text + " value:" + vItem.m_ValueLabel.text);

    }



    protected override void OnTweenPosFinish()
    {
        UIResultLeftItem vItemComp = UITweener_Extern.current.gameObject.GetComponent<UIResultLeftItem>();
        switch (vItemComp.gameObject.name)
        {
            case "0":
                // The uint cast drops the fraction of a second. The points row uses
                // IntegralByMoveTime: for example, 100 s gives 255 - 5 = 250.
                vItemComp.ScrollValueTo(0, (uint)m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime, Localization.Get("秒"));
                break;
            case "1":
                vItemComp.ScrollValueTo(0, UIResultCarTeam.IntegralByMoveTime(m_Info.m_GoldenResult.carPlayerInfo.mCurrentMoveTime), string.Empty);
                break;
            default:
                break;
        }
    }
}  
