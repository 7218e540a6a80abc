/*
 * Drives the bounty result screen. ShowUI keeps the UIResultBountyInfo passed in, looks up its
 * level data by result ID, calls the base, and then fills the title labels at once. The phase-name
 * array set in Awake names PhaseLeftShow and PhaseRightShow. PhaseLeftShow wraps the shared result
 * and the phase timing into a UIResultBountyItemInfo and broadcasts it to child objects. m_Info
 * and m_CurrentLevelInfo are set in ShowUI and read by the phase methods.
 */
using UnityEngine;
using zenvodor.app.scene;
public class UIResultBountyInfo
{
    public StructResult_Info resultInfo;
    public GameCarPlayer carPlayerInfo;
    public GameCarProps m_FirstCar;
}

public class UIResultBountyItemInfo : PhaseInfomation
{
    public UIResultBountyInfo m_ResultInfo;
}
public class UIResultBounty : UIResultBase
{
    public UILabel m_1stTitleLabel, m_2ndTitleLabel;
    public UIResultBountyInfo m_Info;
    LevelDataInfo m_CurrentLevelInfo;
    void Awake()
    {
        m_PhaseFuncStringArray = new string[] { "PhaseLeftShow", string.Empty, string.Empty, string.Empty, "PhaseRightShow" };
    }
    public override void ShowUI(object pSender)
    {
        m_Info = pSender as UIResultBountyInfo;
        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
        }
        base.ShowUI(pSender);
        PhaseInitShow();
    }
  
    void PhaseInitShow()
    {
        // The first localization key is used when at least one robber car was destroyed
        // (mCurrentDestroyCarRob > 0), and the second otherwise.
        m_1stTitleLabel.text = m_Info.carPlayerInfo.mCurrentDestroyCarRob > 0 ? Localization.Get("捉拿归案") : Localization.Get("匪徒逃脱");
        m_2ndTitleLabel.text = m_CurrentLevelInfo.Name;
        // Children such as UIResultBountyLeftMgr react to this message. DontRequireReceiver means
        // children without the handler are skipped without an error.
        BroadcastMessage("OnHandlePhaseInitShow", SendMessageOptions.DontRequireReceiver);
    }
    void PhaseLeftShow()
    {
        UIResultBountyItemInfo info = new UIResultBountyItemInfo();
        info.m_DurationPerPhase = m_DurationPerPhase;
        info.m_PhaseSpeed = m_PhaseSpeed;
        info.m_ResultInfo = m_Info;
        BroadcastMessage("OnHandlePhaseLeftShow", info, SendMessageOptions.DontRequireReceiver);
        LogManager.Log(("左边显示"));
    }
    void PhaseRightShow()
    {
       
    }
}
