/*
 * Runs the bounty screen's left rows. On init it resets the tween counter and moves the items to
 * the right. On the left phase it looks up the level, puts the wanted level in row 0 and the first
 * reward value in row 1, and slides the items in. After the second finished position tween it
 * waits m_PhaseSpeed and shows the continue collider. A continue click forwards the same info to
 * m_ObjectNextShow as OnHandlePhaseRightShow.
 */
using UnityEngine;
using System.Collections;
using zenvodor.app.scene;

public class UIResultBountyLeftMgr : UIResultLeftMgrBase
{
    public UIResultBountyItemInfo m_Info;
    public LevelDataInfo m_CurrentLevelInfo;
    int count = 0;
    void OnHandlePhaseInitShow()
    {
        count = 0;
        MoveItemToRight();
    }
    void OnHandlePhaseLeftShow(UIResultBountyItemInfo vInfo)
    {
        m_Info = vInfo;
        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_ResultInfo.resultInfo.m_ID);
        }
        SetItemInfo(m_Info);
        SlideItemInFromRight(vInfo.m_PhaseSpeed, vInfo.m_DurationPerPhase);
    }

    void SetItemInfo(UIResultBountyItemInfo vInfo)
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform root = m_Grid.transform.GetChild(i);
            UIResultLeftItem comp = root.GetComponent<UIResultLeftItem>();
            // Only rows 0 and 1 get values. Any further rows keep their existing labels.
            if (i == 0)
            {
                comp.m_ValueLabel.text = m_CurrentLevelInfo.WantedLevelByExtype;
            }
            if (i== 1)
            {
                comp.m_ValueLabel.text = m_CurrentLevelInfo.RewardResource_Value[0].ToString();
            }
        }
    }

    protected override void OnTweenPosFinish()
    {
        base.OnTweenPosFinish();
        // count is reset only in OnHandlePhaseInitShow. A second left show without a new init
        // would never reach 2 again.
        if (++count == 2)
        {
            StartCoroutine(OnWaitTimeSetContinueBoxCliderVisible(m_Info.m_PhaseSpeed));
        }
    }
    IEnumerator OnWaitTimeSetContinueBoxCliderVisible(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        SetContinueBoxCliderVisible();
    }
    protected override void OnContinueClicked(GameObject vGo)
    {
        base.OnContinueClicked(vGo);
        m_ObjectNextShow.SendMessage("OnHandlePhaseRightShow", m_Info);
    }
}
