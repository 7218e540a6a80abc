/*
 * Top controller for the car-host result screen. ShowUI keeps the GoldenResult_info, looks up its
 * level and calls the base. The phase names set in Awake map to PhaseInitShow, PhaseLeftShow and
 * PhaseRightShow. The init phase sets the title and slides the rank label in from the right with a
 * sound and the player's rank. It spawns the number animation after the slide and broadcasts init
 * so the left manager builds its cells. The left phase broadcasts a UIResultCarHostItemInfo
 * carrying the result and the phase timing.
 */
using UnityEngine;
using System.Collections;
using zenvodor.app.scene;

/// <summary>
/// Pairs the golden result with the phase timing fields that PhaseInfomation provides.
/// </summary>
public class UIResultCarHostItemInfo : PhaseInfomation
{
    public GoldenResult_info m_GoldenResult;
}
public class UIResultCarHost : UIResultBase
{
    public UILabel m_TitleLabel;
    public GameObject m_RankLabelRoot;
    public GameObject m_NumAniParent;
    public GameObject m_CreateNumAni;
    public GoldenResult_info m_Info;
    LevelDataInfo m_CurrentLevelInfo;
    void Awake()
    {
        m_PhaseFuncStringArray = new string[] { "PhaseInitShow", "PhaseLeftShow", string.Empty, string.Empty, "PhaseRightShow" };
    }
    void Start()
    {
    }
    /// <summary>
    /// Horizontal distance the rank label starts from, to the right of its resting place.
    /// </summary>
    public int m_TitleSlideDelta = 2337;
    public override void ShowUI(object pSender)
    {
        m_Info = pSender as GoldenResult_info;
        if (m_Info == null)
        {
            Debug.LogError("m_Info == null, pSender:" + pSender);
        }
        if (m_Info.resultInfo == null)
        {
            Debug.LogError("m_Info.resultInfo == null, pSender:" + pSender);
        }
        m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
        base.ShowUI(pSender);
    }
    void PhaseInitShow()
    {
        m_TitleLabel.text = m_CurrentLevelInfo.Name;

        TweenPosition_Extern comp = m_RankLabelRoot.GetComponent<TweenPosition_Extern>();
        comp.to = m_RankLabelRoot.transform.localPosition;
        // The tween ends at the current position and starts m_TitleSlideDelta further right. An x
        // of 100 starts at 2437.
        comp.from = new Vector3(m_RankLabelRoot.transform.localPosition.x + m_TitleSlideDelta, m_RankLabelRoot.transform.localPosition.y, m_RankLabelRoot.transform.localPosition.z);
        comp.duration = m_DurationPerPhase;
        comp.enabled = true;
        comp.PlayForward();
        SoundManager.Singleton().m_SoundEffect.Play("UIResult_Bar_Insert",-1);

        // The number animation is spawned only once the rank label has finished sliding in.
        StartCoroutine(WaitTimePlayNumAni(comp.delay + comp.duration));
        UILabel lb = comp.GetComponentInChildren<UILabel>();
        lb.text = m_Info.carPlayerInfo.mCurrentRankNumber.ToString();
        
        // Broadcast after the own setup. UIResultCarHostLeftMgr creates its row cells in response.
        BroadcastMessage("OnHandlePhaseInitShow", SendMessageOptions.DontRequireReceiver);
    }

    IEnumerator WaitTimePlayNumAni(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        GameObject obj = Instantiate(m_CreateNumAni) as GameObject;
        NGUITools.SetLayerWithAttach(obj, m_NumAniParent, new Vector3(549, -200));
    }

    void PhaseLeftShow()
    {
        UIResultCarHostItemInfo info = new UIResultCarHostItemInfo();
        info.m_DurationPerPhase = m_DurationPerPhase;
        info.m_PhaseSpeed = m_PhaseSpeed;
        info.m_GoldenResult = m_Info;
        BroadcastMessage("OnHandlePhaseLeftShow", info, SendMessageOptions.DontRequireReceiver);
        LogManager.Log(("左边显示"));
    }
    void PhaseRightShow()
    {

    }
    /// <summary>
    /// Supplies the car ID from the player's parameters to the base class.
    /// </summary>
    protected override uint GetCarId()
    {
        return m_Info.carPlayerInfo.mParameter.mCarID;
    }

}
