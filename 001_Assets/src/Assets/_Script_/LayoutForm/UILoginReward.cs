/*
 * Runs the daily login reward window. On Awake it reads the user's day count (0–6) and fills eight
 * slots from login-reward config ids 1–8. Earlier days are marked claimed and the current day is
 * selected; when the vacation flag is 1, the eighth slot is selected too. A click sends the
 * receive-awards request. The server reply marks the slots claimed and, for types 4 and 3, starts
 * an iTween chain that flies an effect to the coin or diamond panel and pulses it. Each step names
 * the next by string and carries the reply's op_type to WaitDestroy.
 */
using System.Collections;
using UnityEngine;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.award;
using static GameEvent;

public class UILoginReward : UIBase
{
    public GameObject m_GoldEff;
    public GameObject m_GoldScaleEff;
    public GameObject m_DiamondScaleEff;
    /// <summary>
    /// Indexes 0–6 are the daily slots and index 7 is the vacation slot; Awake indexes all eight,
    /// so every element must be assigned.
    /// </summary>
    public UILoginRewardItem[] m_loginItem = new UILoginRewardItem[8];
    /// <summary>
    /// Slot for today's day count; SetRewarded is called on it when the reply arrives.
    /// </summary>
    private UILoginRewardItem m_CurItem;
    /// <summary>
    /// Set only when the vacation flag was 1 in Awake, and cleared after it is marked so it is
    /// marked once.
    /// </summary>
    private UILoginRewardItem m_VacationItem;

    /// <summary>
    /// Becomes true on the server reply and from then on makes OnGetRewardClick return without
    /// sending.
    /// </summary>
    private bool m_HadReward = false;

    void Awake()
    {
        m_HadReward = false;
        // The flag is static and shared by every slot, so it is reset here before the slots' Start
        // reads it.
        UILoginRewardItem.IS_VIP_ITEM = false;
        m_GoldEff.SetActive(false);
        m_GoldScaleEff.SetActive(false);
        m_DiamondScaleEff.SetActive(false);

        int currentDate = DataUserManager.Singleton().GetUserInfo().last_enter_day_count;

        // Outside 0–6 the method logs and returns before any slot is initialised, so m_CurItem
        // stays unset.
        if (currentDate < 0 || currentDate > 6)
        {
            LogManager.LogError("UILoginReward::Awake current date time error : " + currentDate);
            return;
        }

        // For day count 2, isCurDayArray[2] is true, isRewardArray[0] and [1] are true, [2] to [7]
        // are false, and m_CurItem is m_loginItem[2].
        bool[] isCurDayArray = new bool[8];
        isCurDayArray[currentDate] = true;
        m_CurItem = m_loginItem[currentDate];

        bool[] isRewardArray = new bool[8];
        // Only slots 0–6 are daily; slot 7 is set to false below because no day count reaches it.
        for (int i = 0; i < 8 - 1; i++)
        {
            if (i < currentDate)
            {
                isRewardArray[i] = true;
            }
            else
            {
                isRewardArray[i] = false;
            }
        }
        isRewardArray[7] = false;

        //初始化每天的资源
        LoginRewardConfigInfo pConfig;
        for (int i = 0; i < 8; ++i)
        {
            // Config ids are 1-based, so slot i reads id i+1.
            pConfig = DataConfigLoginReward.Singleton().GetInfo((uint)(i + 1));
            // The vacation slot is drawn as selected here, because isCurDayArray[7] is false for
            // every valid day count.
            if (i == 7 && DataUserManager.Singleton().GetUserInfo().vacation_online_awards == 1)
            {
                m_loginItem[i].Init(isRewardArray[i], true, (uint)(i + 1), pConfig.MainType, pConfig.TypeArray, pConfig.ValueArray, pConfig.Date);
                m_VacationItem = m_loginItem[i];
            }
            else
            {
                m_loginItem[i].Init(isRewardArray[i], isCurDayArray[i], (uint)(i + 1), pConfig.MainType, pConfig.TypeArray, pConfig.ValueArray, pConfig.Date);
            }
        }
    }

    void Start()
    {
        this.SetTitle(string.Empty);
        // DontRequireReceiver lets these messages pass without error if nothing on the title panel
        // handles them.
        m_TitlePanelControl.SendMessage("OnSetRetunButtonVisible", false, SendMessageOptions.DontRequireReceiver);
        m_TitlePanelControl.SendMessage("OnSetTitlePanelPosition", new Vector2(-160, 0), SendMessageOptions.DontRequireReceiver);
    }

    void OnEnable()
    {
        // Handlers are registered on every enable and removed in OnDisable, so a hidden window
        // gets neither clicks nor replies.
        InitButtonMessage(transform);
        RegistFunctionWithButtonID(ButtonID.UILoginReward.RewardButton, OnGetRewardClick);
        RegistEvent(WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, OnRepLoginAwardMsg);
    }

    void OnDisable()
    {
        UnRegistFunctionWithButtonID(ButtonID.UILoginReward.RewardButton, OnGetRewardClick);
        UnRegistEvent(WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, OnRepLoginAwardMsg);
    }

    /// <summary>
    /// 登陆奖励发送协议
    /// </summary>
    object OnGetRewardClick(object arg)
    {
        if (m_HadReward)
        {
            return null;
        }

        LogManager.Log("UILoginReward::OnGetRewardClick - 登录奖励");

        // A free-slot count of 0 only shows a tip; the request is still sent below.
        if (DataUserManager.Singleton().GetItemDataManager().GetCanUsePos() == 0)
        {
            string msg = "背包满了，道具已经通过邮件发送";
            UITipShowInfo UIInfo = new UITipShowInfo("提示", msg, new string[] { "确定" },
                                                   null, null, null, true, true);
            SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, UIInfo);
        }

        ReqOnlineReceiveAwards req = new ReqOnlineReceiveAwards();
        OnlineType type = OnlineType.kOnlineAwards;
        // The request type follows the same vacation flag that Awake used to pick the vacation
        // slot.
        if (DataUserManager.Singleton().GetUserInfo().vacation_online_awards == 1)
        {
            type = OnlineType.KVacationOnlineAwards;
        }
        req.online_type = type;
        SendEvent(WebEvent.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, req);

        return null;
    }

    object OnRepLoginAwardMsg(object pSender)
    {
        LogManager.Log("[packet]OnRepLoginAward");

        RepOnlineAwardsData pData = pSender as RepOnlineAwardsData;
        // Set before the animations start, so clicks during the effect are ignored.
        m_HadReward = true;
        m_CurItem.SetRewarded();
        if (m_VacationItem != null)
        {
            m_VacationItem.SetRewarded();
            m_VacationItem = null;
        }

        // m_typeArr is the value the slot got from config; 4 routes to the coin panel, 3 to the
        // diamond panel, and any other value skips the flight.
        if (m_CurItem.m_typeArr == 4)
        {
            SoundManager.Singleton().m_SoundEffect.Play("UILoginReward_Coin", -1);

            Transform tf = OtherTool.GetChildWithName("CoinPanel", m_TitlePanelControl.transform);
            // If the panel or its Sprite child is missing, the handler returns here, and
            // WaitDestroy is not reached on this path.
            if (tf == null) return null;
            tf = OtherTool.GetChildWithName("Sprite", tf);
            if (tf == null) return null;

            m_GoldEff.SetActive(true);
            // The effect is reparented under today's slot and zeroed, so the flight starts from
            // that slot.
            m_GoldEff.transform.parent = this.m_CurItem.transform;
            m_GoldEff.transform.localPosition = Vector3.zero;
            // The reply's op_type rides along as oncompleteparams, so the end of the chain can
            // pick the next window.
            iTween.MoveTo(m_GoldEff, GetNewHt_Pos(m_GoldEff, tf.position, pData.info.op_type,
                "MoveEnd_Gold", 2, 0));
        }
        else if (m_CurItem.m_typeArr == 3)
        {
            SoundManager.Singleton().m_SoundEffect.Play("UILoginReward_Coin", -1);

            Transform tf = OtherTool.GetChildWithName("DiamondPanel", m_TitlePanelControl.transform);
            if (tf == null) return null;
            tf = OtherTool.GetChildWithName("Sprite", tf);
            if (tf == null) return null;

            m_GoldEff.SetActive(true);
            m_GoldEff.transform.parent = this.m_CurItem.transform;
            m_GoldEff.transform.localPosition = Vector3.zero;
            iTween.MoveTo(m_GoldEff, GetNewHt_Pos(m_GoldEff, tf.position, pData.info.op_type,
                "MoveEnd_Diamond", 2, 0));
        }
        else
        {
            SoundManager.Singleton().m_SoundEffect.Play("UILoginReward_Item", -1);

            // Other rewards have no animation, so the closing step runs at once.
            WaitDestroy(pData.info.op_type);
        }

        return null;
    }

    /// <summary>
    /// iTween reads these keys by name and, when a callback name is given, calls that method by
    /// name on this GameObject when the move ends; renaming a callback method breaks the chain.
    /// speed is used instead of a fixed time, so the duration grows with distance.
    /// </summary>
    Hashtable GetNewHt_Pos(GameObject obj, Vector3 toPos, OpOnlineAwardsType type, string oncompleteMethod, float speed, float delayTime)
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", toPos);
        ht.Add("looptype", iTween.LoopType.none);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        ht.Add("speed", speed);
        ht.Add("delay", delayTime);
        if (!string.IsNullOrEmpty(oncompleteMethod))
        {
            ht.Add("oncomplete", oncompleteMethod);
            ht.Add("oncompletetarget", this.gameObject);
            ht.Add("oncompleteparams", type);
        }

        return ht;
    }

    /// <summary>
    /// Second step of the coin chain: hides the flying effect, shows the scale effect on the coin
    /// sprite, and grows that sprite to 1.4 before ScaleGoldEnd_Big shrinks it.
    /// </summary>
    void MoveEnd_Gold(OpOnlineAwardsType type)
    {
        m_GoldEff.SetActive(false);

        Transform tf = OtherTool.GetChildWithName("CoinPanel", m_TitlePanelControl.transform);
        if (tf == null) return;
        tf = OtherTool.GetChildWithName("Sprite", tf);
        if (tf == null) return;

        m_GoldScaleEff.SetActive(true);
        m_GoldScaleEff.transform.parent = tf.transform;
        m_GoldScaleEff.transform.localPosition = Vector3.zero;
        iTween.ScaleTo(tf.gameObject, GetNewHt_Scale(tf.gameObject, new Vector3(1.4f, 1.4f, 1.4f), type,
           "ScaleGoldEnd_Big", 4, 0));
    }

    /// <summary>
    /// Diamond counterpart of MoveEnd_Gold; it hides the same flying effect object but uses its own
    /// scale effect.
    /// </summary>
    void MoveEnd_Diamond(OpOnlineAwardsType type)
    {
        m_GoldEff.SetActive(false);

        Transform tf = OtherTool.GetChildWithName("DiamondPanel", m_TitlePanelControl.transform);
        if (tf == null) return;
        tf = OtherTool.GetChildWithName("Sprite", tf);
        if (tf == null) return;

        m_DiamondScaleEff.SetActive(true);
        m_DiamondScaleEff.transform.parent = tf.transform;
        m_DiamondScaleEff.transform.localPosition = Vector3.zero;
        iTween.ScaleTo(tf.gameObject, GetNewHt_Scale(tf.gameObject, new Vector3(1.4f, 1.4f, 1.4f), type,
           "ScaleDiamondEnd_Big", 4, 0));
    }

    /// <summary>
    /// Builds the same table as GetNewHt_Pos, but with a scale target instead of a position.
    /// </summary>
    Hashtable GetNewHt_Scale(GameObject obj, Vector3 toScale, OpOnlineAwardsType type, string oncompleteMethod, float speed, float delayTime)
    {
        Hashtable ht = new Hashtable();
        ht.Add("scale", toScale);
        ht.Add("looptype", iTween.LoopType.none);
        ht.Add("easetype", iTween.EaseType.easeInOutSine);
        ht.Add("speed", speed);
        ht.Add("delay", delayTime);
        if (!string.IsNullOrEmpty(oncompleteMethod))
        {
            ht.Add("oncomplete", oncompleteMethod);
            ht.Add("oncompletetarget", this.gameObject);
            ht.Add("oncompleteparams", type);
        }

        return ht;
    }

    /// <summary>
    /// Returns the coin sprite to scale 1; ScaleEnd_Small then ends the chain.
    /// </summary>
    void ScaleGoldEnd_Big(OpOnlineAwardsType type)
    {
        Transform tf = OtherTool.GetChildWithName("CoinPanel", m_TitlePanelControl.transform);
        if (tf == null) return;
        tf = OtherTool.GetChildWithName("Sprite", tf);
        if (tf == null) return;

        iTween.ScaleTo(tf.gameObject, GetNewHt_Scale(tf.gameObject, new Vector3(1f, 1f, 1f), type,
           "ScaleEnd_Small", 4, 0));
    }

    void ScaleDiamondEnd_Big(OpOnlineAwardsType type)
    {
        Transform tf = OtherTool.GetChildWithName("DiamondPanel", m_TitlePanelControl.transform);
        if (tf == null) return;
        tf = OtherTool.GetChildWithName("Sprite", tf);
        if (tf == null) return;

        iTween.ScaleTo(tf.gameObject, GetNewHt_Scale(tf.gameObject, new Vector3(1f, 1f, 1f), type,
           "ScaleEnd_Small", 4, 0));
    }

    /// <summary>
    /// Both scale effects are hidden because this one callback closes both the coin and diamond
    /// chains.
    /// </summary>
    void ScaleEnd_Small(OpOnlineAwardsType type)
    {
        m_GoldScaleEff.SetActive(false);
        m_DiamondScaleEff.SetActive(false);

        WaitDestroy(type);
    }

    /// <summary>
    /// Clears online_awards, then only the vacation type changes windows: this window hides, and
    /// the VIP reward window opens if vip_online_awards is 1, else the main interface. The regular
    /// type leaves this window open.
    /// </summary>
    private void WaitDestroy(OpOnlineAwardsType type)
    {
        DataUserManager.Singleton().GetUserInfo().online_awards = 0;

        switch (type)
        {
            case OpOnlineAwardsType.kOnlineAwards:
                break;
            case OpOnlineAwardsType.KVacationOnlineAwards:
                {
                    SendEvent(UIEvent.EVENT_UI_HIDE_UI, "UILoginReward");
                    if (DataUserManager.Singleton().GetUserInfo().vip_online_awards == 1)
                    {
                        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UILoginRewardVip");
                    }
                    else
                    {
                        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
                    }

                    break;
                }
        }
    }
}
