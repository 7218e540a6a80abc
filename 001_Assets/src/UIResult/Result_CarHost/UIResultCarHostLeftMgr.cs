/*
 * Runs the car-host left rows. On init it creates m_ItemCount cells, lays them out and shifts each
 * one right by m_SlideDelta. On the left phase it looks up the level, fills the time and reward
 * rows, and slides every row back into place with a staggered delay and a matching sound. After
 * each row lands, row 0 counts its time up from 0. The last row then waits m_PhaseSpeed more and
 * shows the continue collider. A continue click sends the same info on as OnHandlePhaseRightShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zenvodor.app.scene;

public class UIResultCarHostLeftMgr : UIResultLeftMgrBase
{
    public UIResultCarHostItemInfo m_Info;
    public LevelDataInfo m_CurrentLevelInfo;
    /// <summary>
    /// Set in SetItemInfo and later read by the row 0 count-up.
    /// </summary>
    int m_CostTime;
    void OnHandlePhaseInitShow()
    {
        for (int i = 0; i < m_ItemCount; i++)
        {
            GameObject obj = Instantiate(m_CellItem) as GameObject;
            GameObjectTool.AttachToFatherWithRestore(obj, m_Grid.gameObject);
            NGUITools.SetLayer(obj, m_Grid.gameObject.layer);
            obj.name = i.ToString();
        }
        m_Grid.Reposition();
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform root = m_Grid.transform.GetChild(i);
            // The layout comes first, then the offset. SlideItemInFromRight subtracts the same
            // m_SlideDelta, so each row ends exactly on its grid position.
            root.transform.localPosition = new Vector3(root.transform.localPosition.x + m_SlideDelta, root.transform.localPosition.y, root.transform.localPosition.z);
        }
    }

    void OnHandlePhaseLeftShow(UIResultCarHostItemInfo vInfo)
    {
        m_Info = vInfo;

        if (m_Info != null)
        {
            m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.m_GoldenResult.resultInfo.m_ID);
            SetItemInfo(m_Info);
        }
        SlideItemInFromRight(vInfo);


    }

    void SlideItemInFromRight(UIResultCarHostItemInfo vInfo)
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform root = m_Grid.transform.GetChild(i);
            TweenPosition_Extern comp = root.GetComponent<TweenPosition_Extern>();
            comp.from = root.transform.localPosition;
            comp.to = new Vector3(root.transform.localPosition.x - m_SlideDelta, root.transform.localPosition.y, root.transform.localPosition.z);
            // With m_PhaseSpeed 0.2, rows start sliding at 0, 0.2, 0.4 seconds and so on.
            comp.delay = i * vInfo.m_PhaseSpeed;
            StartCoroutine(WaitTimePlaySlideInSound(comp.delay));
            comp.duration = vInfo.m_DurationPerPhase;
            // Fires when the row has landed. For row 1 with speed 0.2 and duration 0.5, that is at
            // 0.7 seconds.
            StartCoroutine(WaitTimePlayFontAni(comp.delay + comp.duration, i, root.GetComponent<UIResultLeftItem>()));
            comp.enabled = true;
            comp.PlayForward();
        }
    }
    IEnumerator WaitTimePlaySlideInSound(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert",-1);
    }
    IEnumerator WaitTimePlayFontAni(float vTime, int vIndex, UIResultLeftItem vItemComp)
    {
        yield return new WaitForSeconds(vTime);
        // Only row 0 gets a number animation. Row 1 keeps the static text set in SetItemInfo.
        if (vIndex == 0)
        {
            LogManager.Log("WaitTimePlayFontAni vItemComp:" + vItemComp);
            vItemComp.ScrollValueTo(0, m_CostTime, Localization.Get("秒"));
        }
        // The continue reveal hangs off the last row's landing, plus one more m_PhaseSpeed.
        if (vIndex == m_ItemCount - 1)
        {
            StartCoroutine(OnWaitTimeSetContinueBoxCliderVisible(m_Info.m_PhaseSpeed));
        }
    }
    void SetItemInfo(UIResultCarHostItemInfo vInfo)
    {
        // Writes children 0 and 1, so at least two cells must already exist from
        // OnHandlePhaseInitShow.
        Transform root = m_Grid.transform.GetChild(0);
        UIResultLeftItem comp = root.GetComponent<UIResultLeftItem>();
        comp.m_DescriptionLabel.text = Localization.Get("完成时间");
        // Integer division drops the remainder, for example 12345 gives 123.
        m_CostTime = vInfo.m_GoldenResult.resultInfo.m_PlayerInfo.m_CostTime / 100;
        // Starts at "0" because WaitTimePlayFontAni later scrolls from 0 up to m_CostTime.
        comp.m_ValueLabel.text = "0";
        LogManager.Log(("des1:" + comp.m_DescriptionLabel.text + " value:" + comp.m_ValueLabel.text));
        root = m_Grid.transform.GetChild(1);
        ItemConfigInfo icInfo = DataConfigItem.Singleton().getItemConfigInfo(m_CurrentLevelInfo.RewardParam_Type);
        comp = root.GetComponent<UIResultLeftItem>();
        comp.m_DescriptionLabel.text = Localization.Get("获得奖励");
        LogManager.Log("player rank :" + m_Info.m_GoldenResult.carPlayerInfo.mCurrentRankNumber);
        // The reward item's name is shown only for rank 1. Any other rank shows the second
        // localization key.
        comp.m_ValueLabel.text = m_Info.m_GoldenResult.carPlayerInfo.mCurrentRankNumber == 1 ? icInfo.Name : Localization.Get("无");
        LogManager.Log("des2:" + comp.m_DescriptionLabel.text + " value:" + comp.m_ValueLabel.text);
    }
    IEnumerator OnWaitTimeSetContinueBoxCliderVisible(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        SetContinueBoxCliderVisible();
    }

    protected override void OnContinueClicked(GameObject vGo)
    {
        base.OnContinueClicked(vGo);
        // Hands the same item info to the next object, which for the car-host flow is
        // UIResultCarHostRightMgr.
        m_ObjectNextShow.SendMessage("OnHandlePhaseRightShow", m_Info);
    }
}
