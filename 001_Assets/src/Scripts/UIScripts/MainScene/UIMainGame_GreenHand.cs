/*
 * Drives the in-race tutorial overlay on top of the inherited main-game UI. It gates the nitrogen
 * button behind two flags, one set from the ShowUI payload and one set by guide code, and after a
 * permitted press it runs a callback that the guide installs. While enabled it listens for
 * pause/resume, which toggle a mask panel, and for tutorial events, which show the steering finger
 * or request a finger on the nitrogen button. Guide methods show or hide a circle and an arrow
 * placed at the nitrogen button.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameEvent;

public class UIMainGame_GreenHand : UIMainGame_B
{
    /// <summary>
    /// 转向手指
    /// </summary>
    public GameObject m_SteerFinger;

    /// <summary>
    /// 喷氮气按钮
    /// </summary>
    public GameObject m_NitrogenButton;

    /// <summary>
    /// 刹车按钮
    /// </summary>
    public GameObject m_BrakeButton;

    /// <summary>
    /// 指向喷氮气按钮的箭头
    /// </summary>
    public UIMainGame_GreenHand_Arrow m_Arrow;
    public UIMainGame_GreenHand_Circle m_Circle;

    /// <summary>
    /// 是否允许显示喷氮气
    /// </summary>
    protected bool m_IsEnableNo2;

    /// <summary>
    /// 遮罩背景
    /// </summary>
    public GameObject m_AlphaPanel;

    /// <summary>
    /// 缓存是否按下过喷氮气
    /// </summary>
    [HideInInspector]
    public bool m_CachePressNo2;

    /// <summary>
    /// Indexed by casting AlphaType to int, so entries must follow the enum order, and a list that
    /// is too short throws ArgumentOutOfRangeException. Highlighting sets depth 10 and dimming sets
    /// depth 0, so a highlighted panel is drawn above a dimmed one.
    /// </summary>
    public List<UIPanel> m_AlphaPanelList = new List<UIPanel>();

    private UIPanel PanelByType(AlphaType vType)
    {
        return m_AlphaPanelList[(int)vType];
    }

    public void DimPanelByType(AlphaType vType)
    {
        UIPanel vPanel = PanelByType(vType);
        vPanel.depth = 0;
    }
    
    /// <summary>
    /// 设置此UI是否允许喷氮气
    /// </summary>
    /// <param name="IsEnable"></param>
    public void SetIsEnableNo2(bool IsEnable)
    {
        m_IsEnableNo2 = IsEnable;
        // Hides or shows the inherited nitrogen control together with the flag.
        mNo2Component.gameObject.SetActive(IsEnable);
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        // The payload is unboxed as bool; null means nitrogen is disabled, and a non-bool payload
        // throws InvalidCastException.
        if (pSender != null)
        {
            SetIsEnableNo2((bool)pSender);
        }
        else
        {
            SetIsEnableNo2(false);
        }
    }

    /// <summary>
    /// 喷氮气
    /// </summary>
    override public void OnPressNo2()
    {
        if (m_IsEnableNo2 == false)
            return;

        if (mIsEnableClickNo2Button == false)
            return;

        // The cache is set only when the car still has nitrogen shots, and before the base press
        // runs; nothing in this class resets it.
        if(mCar.GetNo2ShootCount() > 0)
        {
            m_CachePressNo2 = true;
        }

        base.OnPressNo2();

        // The callback comes from SetShowCricle and runs after every press that passes both gates,
        // even when no shots remain.
        if(mClickNo2CallBack != null)
        {
            mClickNo2CallBack();
        }
    }

    /// <summary>
    /// 高亮显示
    /// </summary>
    /// <param name="vType"></param>
    public void HightLightPanelByType(AlphaType vType)
    {
        UIPanel vPanel = PanelByType(vType);
        vPanel.depth = 10;
    }
    
    protected override void Start()
    {
        base.Start();

        m_AlphaPanel.SetActive(false);
    }

    GreenHandCallBack mClickNo2CallBack;
    bool mIsEnableClickNo2Button = true;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Every listener added here is removed in OnDisable, so a disabled UI receives none of
        // these events; keep the two lists matched.
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);

        RegistListen(GreenHandEvent.EVENT_GREENHAND_START_STEER, OnHandleStartSteer);
        RegistListen(GreenHandEvent.EVENT_GREENHAND_BRAKE_START, OnHandleBrakeStart);
        RegistListen(GreenHandEvent.EVENT_GREENHAND_BRAKE_END, OnHandleBrakeEnd);
        RegistListen(GreenHandEvent.EVENT_GREENHAND_SHOOT_NO2, OnHandleEmissionNitrogen);
        
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);

        UnRegistListen(GreenHandEvent.EVENT_GREENHAND_START_STEER, OnHandleStartSteer);
        UnRegistListen(GreenHandEvent.EVENT_GREENHAND_BRAKE_START, OnHandleBrakeStart);
        UnRegistListen(GreenHandEvent.EVENT_GREENHAND_BRAKE_END, OnHandleBrakeEnd);
        UnRegistListen(GreenHandEvent.EVENT_GREENHAND_SHOOT_NO2, OnHandleEmissionNitrogen);
    }

    object OnHandleStartSteer(object pShender)
    {
        // The payload must be a bool: true shows the finger, false hides it.
        m_SteerFinger.SetActive((bool)pShender);

        return null;
    }

    object OnHandleBrakeStart(object pSender)
    {
        return null;
    }

    object OnHandleBrakeEnd(object pSender)
    {
        return null;
    }

    /// <summary>
    /// 喷氮气
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    object OnHandleEmissionNitrogen(object pSender)
    {
        // The nitrogen tutorial step becomes a request to show the finger on the left side of the
        // nitrogen button.
        ShowFingerInfo mInfo = new ShowFingerInfo();
        mInfo.m_Parent = m_NitrogenButton;
        mInfo.m_Side = FingerSide.Left;
        SendEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_FINGER, mInfo);

        return null;
    }

    object OnListenGameStop(object pSender)
    {
        // Start hides this mask, so it is only visible while the game is paused.
        m_AlphaPanel.gameObject.SetActive(true);
        return null;
    }

    object OnListenGameContinue(object pSender)
    {
        m_AlphaPanel.gameObject.SetActive(false);
        return null;
    }

    #region 指引方法
    public void SetShowCricle(GreenHandCallBack Callback)
    {
        if (!m_Circle.gameObject.activeSelf)
            m_Circle.gameObject.SetActive(true);

        // The circle is placed at the nitrogen button's world position each time this is called.
        m_Circle.SetCirclePos(m_NitrogenButton.transform.position);

        mClickNo2CallBack = Callback;
    }

    public void SetIsEnableClickNo2Button(bool IsEnable)
    {
        mIsEnableClickNo2Button = IsEnable;
    }

    public void SetShowArrow()
    {
        if (!m_Arrow.gameObject.activeSelf)
            m_Arrow.gameObject.SetActive(true);

        m_Arrow.SetArrowPos(m_NitrogenButton.transform.position, 225);
    }

    public void SetHideCricle()
    {
        m_Circle.gameObject.SetActive(false);

        // Dropping the callback means later nitrogen presses no longer notify the guide.
        mClickNo2CallBack = null;
    }

    public void SetHideArrow()
    {
        m_Arrow.gameObject.SetActive(false);
    }
    #endregion  
}
