/*
 * Drives the lottery car along the node path. GoToTargetPoint turns a step count into a target
 * node, and Update then moves a normalized position from the current node's fraction toward the
 * target's. On arrival the car stops, UILotteryNew is told, and the node's reward is shown through
 * a flying effect, a car tip or window, and delayed Invoke calls by method name. SetCurrentNode
 * and ComeBackStartPoint place the car directly without moving it.
 */
using UnityEngine;
using System.Collections;
using static GameEvent;

public class UILotteryCar : Controller {

    /// <summary>
    /// 当前结点
    /// </summary>
    public UILotteryNode m_currentNode;
    /// <summary>
    /// Each second m_Current advances by m_moveSpeed × 0.01, so the default of 4 covers 0.04 of the
    /// path per second.
    /// </summary>
    public float m_moveSpeed = 4f;
    /// <summary>
    /// 剩余的单步次数
    /// </summary>
    uint m_remainSetp;
    UILotteryNode m_TargetNode;
    bool m_IsPlay;
    TitlePanelControl titlePanel;
    /// <summary>
    /// 抽中格子的车在这次夺宝之前是否已在车库 (抽奖结果到达时记下, 新车随后到达)
    /// </summary>
    public bool m_IsOwnCar;
    void Awake()
    {
    }
    void Start()
    {
        titlePanel = UILotteryNew.m_instance.m_TitlePanelControl;
    }

    float m_Current;

    void Update()
    {
        if (!m_IsPlay)
        {
            return;
        }

        m_Current += Time.deltaTime * m_moveSpeed * 0.01f;
        // A node's place on the path is (index - 1) / node count; with 20 nodes, index 6 gives
        // 0.25, which is reached from 0 in 6.25 seconds at speed 4.
        float target = (m_TargetNode.m_index - 1) / (float)UILotteryNodeControl.m_instance.GetNodeCount();

        // Overshoot is clamped to the target, and the arrival steps run once because m_IsPlay is
        // cleared first.
        if (m_Current > target)
        {
            m_IsPlay = false;
            m_Current = target;
            m_currentNode = m_TargetNode;
            PlayCarStopSound();
            UILotteryNew.m_instance.StopMove();
            ShowGetReward();
            m_currentNode.ShowEff(false);
        }

        // The car faces a point ahead of it by twice the per-frame advance; this still runs on the
        // arrival frame and places the car exactly on the target.
        transform.LookAt(transform.parent.TransformPoint(UILotteryNodeControl.m_instance.GetNextPos(m_Current + Time.deltaTime * m_moveSpeed * 0.02f)));
        transform.localPosition = UILotteryNodeControl.m_instance.GetNextPos(m_Current);
        UILotteryNew.m_instance.MoveMap();
    }
    public void GoToTargetPoint(uint point)
    {
        m_remainSetp = point;
        // The start fraction uses the same 1-based formula as Update, so node index 1 maps to 0.
        m_Current = (m_currentNode.m_index - 1) / (float)UILotteryNodeControl.m_instance.GetNodeCount();
        m_TargetNode = UILotteryNodeControl.m_instance.GetNextNode(m_currentNode, (int)m_remainSetp);
        m_IsPlay = true;
        m_TargetNode.ShowEff(true);
    }
    public void ComeBackStartPoint()
    {
        SetCurrentNode(1);
    }

    public void SetCurrentNode(uint index)
    {
        // index is 1-based while GetNodeByIndex takes a 0-based one; if no node is found, the car
        // stays put but m_currentNode becomes null.
        m_currentNode = UILotteryNodeControl.m_instance.GetNodeByIndex(index - 1);
        if (m_currentNode == null)
        {
            return;
        }
        transform.localPosition = m_currentNode.transform.localPosition;
        if (m_currentNode.m_next != null)
        {
            // Faces the next node when there is one.
            transform.LookAt(m_currentNode.m_next.transform.position);
        }
    }
    #region 获取奖励的表现
    /// <summary>
    /// 显示获取到的奖励
    /// </summary>
    private void ShowGetReward()
    {
        if (m_currentNode == null || m_currentNode.m_info == null)
        {
            return;
        }
        // Nodes without an item stop here, so no sound, effect or config handover happens.
        if (!m_currentNode.m_info.HaveItem)
        {
            return;
        }

        SoundManager.Singleton().m_SoundEffect.Play(SoundID.LOTTERY_GET_AWARD, -1);

        PlayGainAwardEff(m_currentNode.m_info);
        // The landed node's config is handed to UILotteryNew.
        UILotteryNew.m_instance.config = m_currentNode.m_info;
    }

    object OnCallbackReward(object arg)
    {
        UILotteryNew.m_instance.m_canControlMap = true;

        return null;
    }

    void PlayCarStopSound()
    {
        SoundManager.Singleton().m_SoundEffect.Play(SoundID.LOTTERY_CAR_STOP, -1);
    }

    //奖励飞入界面
    void PlayGainAwardEff(LotteryConfigInfo config)
    {
        // The same 0.3 s is the effect's lifetime, its flight time, and the Invoke delay for the
        // follow-up steps.
        float fTimeExpend = 0.3f; //界面飞入动画执行时间

        Vector3 worldPosOfEff = transform.position;

        GameObject giftEffGameObject =
            Instantiate(ResourcesManager.Singleton().LoadGameEffectObj(EffectID.GAIN_GOLD))
            as GameObject;
        giftEffGameObject.AddComponent<EffectAutoDestroy>().TimeOut = fTimeExpend;
        GameObjectTool.AttachToFatherWithRestore(giftEffGameObject, gameObject);
        NGUITools.SetLayer(giftEffGameObject, gameObject.layer);
        // z is fixed at -3, while x and y come from the car's world position.
        giftEffGameObject.transform.position = new Vector3(worldPosOfEff.x, worldPosOfEff.y, -3);

        Hashtable ht1 = new Hashtable();
        ht1.Add("time", fTimeExpend);
        ht1.Add("easeType", iTween.EaseType.easeOutSine);
        // Item_ID 3 flies to the diamond icon and 4 to the gold icon; car rewards do not fly;
        // everything else flies to the pack icon.
        if (config.Item_ID == 3)
        {
            Vector3 pos = titlePanel.m_diamondIcon.transform.position;
            ht1.Add("position", new Vector3(pos.x, pos.y, giftEffGameObject.transform.position.z));
            iTween.MoveTo(giftEffGameObject, ht1);
            Invoke("PlayDiamondEff", fTimeExpend);
        }
        else if (config.Item_ID == 4)
        {
            Vector3 pos = titlePanel.m_goldIcon.transform.position;
            ht1.Add("position", new Vector3(pos.x, pos.y, giftEffGameObject.transform.position.z));
            iTween.MoveTo(giftEffGameObject, ht1);
            Invoke("PlayGoldEff", fTimeExpend);
        }
        else if (config.isCar)
        {
            CarConfigInfo carinfo = DataConfigCar.Singleton().getCarConfigInfo(config.Item_ID);
            // m_IsOwnCar chooses between the already-owned tip and the new-car window, which
            // carries the car config.
            bool result = m_IsOwnCar;
            if (result)
            {
                string msg = "这辆豪车已经停在你的车库啦!";
                UITipShowInfo UIInfoTemp = new UITipShowInfo("提示", msg, new string[] { "确定" },
                                    null, null, null, true, true);
                SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, UIInfoTemp);
            }
            else
            {
                ShowUIInfo showui = new ShowUIInfo();
                showui.UIName = "UIGetNewCarInterface";
                showui.pSender = carinfo;
                SendEvent(UIEvent.EVENT_UI_SHOW_UI, showui);
            }
        }
        else
        {
            Vector3 pos = UILotteryNew.m_instance.m_packIcon.transform.position;
            ht1.Add("position", new Vector3(pos.x, pos.y, giftEffGameObject.transform.position.z));
            iTween.MoveTo(giftEffGameObject, ht1);
            Invoke("PlayPackEff", fTimeExpend);
        }
        // Invoke finds these methods by name after 0.3 s; PlayFinished is scheduled in every
        // branch, so renaming any of them breaks the follow-ups.
        Invoke("PlayFinished", fTimeExpend);
    }

    void PlayFinished()
    {
        UILotteryNew.m_instance.AllEffectPlayFinished();
    }
    void PlayPackEff()
    {
        UILotteryNew.m_instance.PlayPackScale();
    }
    void PlayGoldEff()
    {
        titlePanel.PlayGoldScale(true);
    }
    void PlayDiamondEff()
    {
        titlePanel.PlayDiamondScale();
    }

    #endregion


}
