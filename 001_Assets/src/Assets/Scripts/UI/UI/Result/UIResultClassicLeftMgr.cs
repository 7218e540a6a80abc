/*
 * Drives the left column of the classic result screen. The init phase pushes every grid row right
 * by m_SlideDelta. The left phase looks up the distance reward tiers, fills the row labels, then
 * tweens each row back left with a staggered delay and plays a sound as each one starts. When a
 * row's tween ends, rows 0 and 1 count their values up, and row 3 enables the continue button
 * after one more phase step. Continue passes the same item info on to m_ObjectNextShow's right
 * phase.
 */
using UnityEngine;
using System.Collections;

using zenvodor.protocol;
using static zenvodor.protocol.ss2c;

public class UIResultClassicLeftMgr : UIResultLeftMgrBase
{
    public UIResultClassicItemInfo m_Info;

    public DataConfigClassicsRewardInfo m_RewardInfo;
    public DataConfigClassicsRewardInfo m_NextRewardInfo;

    void OnHandlePhaseInitShow()
    {
        for (int i = 0; i < m_Grid.transform.childCount; ++i)
        {
            Transform itemTrfm = m_Grid.transform.GetChild(i);
            // The offset is exactly what SlideItemInFromRight later subtracts, so each row ends
            // its tween where it began.
            itemTrfm.transform.localPosition = new Vector3(itemTrfm.transform.localPosition.x + m_SlideDelta, itemTrfm.transform.localPosition.y, itemTrfm.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Ons the handle phase left show.
    /// </summary>
    void OnHandlePhaseLeftShow(UIResultClassicItemInfo vInfo)
    {
        m_Info = vInfo;
        if (m_Info != null)
        {
            // The move distance is cast to uint to pick the current reward tier, and the next tier
            // comes back through the out parameter.
            m_RewardInfo = DataConfigClassicsReward.Singleton().GetInfoByValue((uint)m_Info.m_ClassicResultInfo.carPlayerInfo.mCurrentMoveDistance,out m_NextRewardInfo);
            SetItemInfo(m_Info);
        }
        SlideItemInFromRight(vInfo);
    }

    void SlideItemInFromRight(UIResultClassicItemInfo vInfo)
    {
        for (int i = 0; i < m_Grid.transform.childCount; ++i)
        {
            Transform itemTrfm = m_Grid.transform.GetChild(i);
            TweenPosition_Extern tP = itemTrfm.GetComponent<TweenPosition_Extern>();
            // Each tween runs from the pushed-out position back by m_SlideDelta.
            tP.from = itemTrfm.transform.localPosition;
            tP.to = new Vector3(itemTrfm.transform.localPosition.x - m_SlideDelta, itemTrfm.transform.localPosition.y, itemTrfm.transform.localPosition.z);
            // Example: with m_PhaseSpeed 0.2 and m_DurationPerPhase 0.5, row 2 starts at 0.4 s and
            // its finish coroutine fires at 0.9 s.
            tP.delay = i * vInfo.m_PhaseSpeed;
            StartCoroutine(WaitTimePlaySlideInSound(tP.delay));
            tP.duration = vInfo.m_DurationPerPhase;
            StartCoroutine(OnTweenPosFinish(tP.delay + tP.duration, i, UIResultLeftItemByIndex(i)));
            tP.enabled = true;
            tP.PlayForward();

        }

    }

    IEnumerator WaitTimePlaySlideInSound(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert");
    }

    void SetItemInfo(UIResultClassicItemInfo vInfo)
    {
        UIResultLeftItem item = UIResultLeftItemByIndex(0);
        item.m_DescriptionLabel.text = Localization.Get("行驶距离", false);
        LogManager.Log("des0:" + item.m_DescriptionLabel.text + " value:" + item.m_ValueLabel.text);
        item = UIResultLeftItemByIndex(1);
        item.m_DescriptionLabel.text = Localization.Get("获得奖金", false);
        LogManager.Log("des1:" + item.m_DescriptionLabel.text + " value:" + item.m_ValueLabel.text);
        GameCarPlayer playerInfo = m_Info.m_ClassicResultInfo.carPlayerInfo;

        item = UIResultLeftItemByIndex(2);
        // The next distance and the next reward come from static GameCarPlayer fields, not from
        // this player's instance.
        item.m_DescriptionLabel.text = Localization.Get("再多行驶   ", false) + GameCarPlayer.m_NextDistance + "米";
        LogManager.Log("des2:" + item.m_DescriptionLabel.text + " value:" + item.m_ValueLabel.text);
        item = UIResultLeftItemByIndex(3);
        item.m_DescriptionLabel.text = Localization.Get("可拿奖金", false);
        // Row 3's value is set at once, while rows 0 and 1 get theirs later by scrolling in
        // OnTweenPosFinish.
        item.m_ValueLabel.text = "" + GameCarPlayer.m_NextReward;
        LogManager.Log("des3:" + item.m_DescriptionLabel.text + " value:" + item.m_ValueLabel.text + " " + GameSceneTimerManager.Singleton().GetNextActiveProps().m_AddRewardValue + " "+playerInfo.mCurrentGold);
    }

    /// <summary>
    /// Grid child order is the row index, so the grid needs at least four children carrying
    /// UIResultLeftItem.
    /// </summary>
    UIResultLeftItem UIResultLeftItemByIndex(int vIndex)
    {
        Transform itemTransfrm = m_Grid.transform.GetChild(vIndex);
        UIResultLeftItem item = itemTransfrm.GetComponent<UIResultLeftItem>();
        return item;
    }
    IEnumerator OnTweenPosFinish(float vTime, int vIndex, UIResultLeftItem vItem)
    {
        yield return new WaitForSeconds(vTime);
        switch (vIndex)
        {
            case 0:
                // Counts up from 0 to the driven distance, with the metre suffix.
                vItem.ScrollValueTo(0, (long)m_Info.m_ClassicResultInfo.carPlayerInfo.mCurrentMoveDistance, "米");
                break;
            case 1:
                GameCarPlayer playerInfo = m_Info.m_ClassicResultInfo.carPlayerInfo;
                vItem.ScrollValueTo(0, (uint)playerInfo.mCurrentGold, string.Empty);
                break;
            // Row 2 has no case, so nothing happens when its tween ends. Row 3 is the last row and
            // gates the continue button.
            case 3:
                StartCoroutine(OnWaitTimeSetContinueBoxCliderVisible(m_Info.m_PhaseSpeed));
                break;
        }
    }
    IEnumerator OnWaitTimeSetContinueBoxCliderVisible(float vTime)
    {
        yield return new WaitForSeconds(vTime); 
        SetContinueBoxCliderVisible();
    }

    protected  override void OnContinueClicked(GameObject vGo)
    {
        base.OnContinueClicked(vGo);
        // The right column gets the same UIResultClassicItemInfo that the left phase received.
        m_ObjectNextShow.SendMessage("OnHandlePhaseRightShow", m_Info);
    }
}
