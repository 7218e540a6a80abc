/*
 * Drives the car-team result screen. ShowUI stores the race result, looks up its level config,
 * runs the base display, then broadcasts the initial phase to child panels. Phase methods are
 * named in m_PhaseFuncStringArray. The left phase broadcasts a fresh phase info that carries the
 * result, duration and speed. IntegralByMoveTime turns a race time into points, and the panels use
 * it for scores and ranking.
 */
using UnityEngine;

using zenvodor.app.scene;

public class UIResultCarTeam : UIResultBase
{
    public UILabel m_1stTitleLabel;
    public UILabel m_2ndTitleLabel;

    //用于播放 杯子动画
    public GameObject m_CupAniObjParent;
    public GameObject m_CupLankAniObj;

    public GoldenResult_info m_Info;
    LevelDataInfo m_CurrentLevelInfo;

    private void Awake()
    {
        //所有阶段
        m_PhaseFuncStringArray = new string[]{
            "PhaseLeftShow",
            "",//合并到右边
            "",//合并到右边
            "",//合并到右边
            "PhaseRightShow"
        };
    }

    // Use this for initialization
    void Start()
    {
    }

    #region
    public override void ShowUI(object pSender)
    {
        m_Info = pSender as GoldenResult_info;
        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
        }
        base.ShowUI(pSender);
        PhaseInitShow();
    }

    /// <summary>
    /// 初始显示
    /// </summary>
    private void PhaseInitShow()
    {
        // m_CurrentLevelInfo is only set when the sender was a GoldenResult_info, so this line
        // needs that case.
        m_2ndTitleLabel.text = m_CurrentLevelInfo.Name;

        BroadcastMessage("OnHandlePhaseInitShow", SendMessageOptions.DontRequireReceiver);
    }

    private void PhaseLeftShow()
    {
        UIResultCarTeamItemInfo vInfo = new UIResultCarTeamItemInfo();

        vInfo.m_DurationPerPhase = m_DurationPerPhase;
        vInfo.m_PhaseSpeed = m_PhaseSpeed;
        vInfo.m_GoldenResult = m_Info;
        BroadcastMessage("OnHandlePhaseLeftShow", vInfo, SendMessageOptions.DontRequireReceiver);
        LogManager.Log("左边显示");
    }

    private void PhaseRightShow()
    {
    }
    #endregion

    #region IResultUI 成员

    protected override int GetLevelIndex()
    {
        return m_Info.resultInfo.m_LevelIndex;
    }

    #endregion

    /// <summary>
    /// 计算积分
    /// </summary>
    /// <param name="vMoveTime"></param>
    /// <returns></returns>
    public static uint IntegralByMoveTime(float vMoveTime)
    {
        // Every 2 s past 90 s costs a point from 255, and times under 90 s add points. For
        // example, 100 s gives 250, 91 s truncates to 255, and 60 s gives 270. The result is
        // floored at 0, which is reached from about 600 s.
        int vIntegral = 255 - (int)((vMoveTime - 90) / 2);
        if (vIntegral > 0)
        {
            return (uint)vIntegral;
        }
        return 0;
    }
}
