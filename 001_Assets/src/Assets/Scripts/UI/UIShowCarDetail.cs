/*
 * Shows the car display screen. ShowUI turns on the car port view and, with no payload, plays the
 * current car's audio. The screen also opens the shop on a currency tab and shares a screenshot by
 * hiding the share button, requesting the capture, then opening the share screen and restoring the
 * button when the capture finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShowCarDetail : UIBase
{
    public Object togglePrefab;
    public GameObject colorPanel;
    public UILabel costLabel;           //总价
    public GameObject printButton;

    private Transform m_Trans;
    private UICarPort m_CarPort;
    private UICarPortCar currentCar;
    private Vector3 startPos = new Vector3(-940, 530, 0);
    private int currentColor = 0;
    private int oldCurrent = 0;
    private Renderer carRender, carRender_Low;

    private List<Material> mats = new List<Material>();
    private List<Material> mats_Low = new List<Material>();

    private GameObject m_ShareButtonGameObj;

    void Awake()
    {

    }

    void OnEnable()
    {
        m_Trans = transform;

        RegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_SCREEN_SHOT_FINISH, OnHandleScreenShotFinish);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_SCREEN_SHOT_FINISH, OnHandleScreenShotFinish);
    }
    void Start()
    {
        SetTitle("赛车展示");
    }
    void Update()
    {
    }

    /// <summary>
    /// Each missing link (car port, current car, car config) logs an error and stops. The car port
    /// view stays enabled if it was reached.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        m_CarPort = UICarPort.Singleton();
        if (m_CarPort == null)
        {
            LogManager.LogError("m_CarPort is null!");
            return;
        }
        m_CarPort.EnableShow();
        if (pSender == null)
        {
            if (m_CarPort.GetCurrentCar() == null)
            {
                LogManager.LogError("m_CarPort.GetCurrentCar is null!");
                return;
            }
            if (m_CarPort.GetCurrentCar().m_CarConfig == null)
            {
                LogManager.LogError("m_CarPort.GetCurrentCar().m_CarConfig is null!");
                return;
            }
            SoundManager.Singleton().m_SoundGirls.Play(m_CarPort.GetCurrentCar().m_CarConfig.Audio_ID, -1);
        }
    }

    /// <summary>
    /// Acts only for index 0. vObj must be a boxed int: 3 opens the Diamond tab and anything else
    /// opens Gold. The uint payload matches the uint branch of UIShop.ShowUI.
    /// </summary>
    protected void GoToShop(int index, object vObj)
    {
        if (index == 0)
        {
            LogManager.Log("进入商城！");
            ShowUIInfo info = new ShowUIInfo();
            info.UIName = "UIShop";
            info.pSender = ((int)vObj == 3 ? (uint)ShopType.Shop_Diamond : (uint)ShopType.Shop_Gold);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        }
    }

    //返回
    private void OnClickReturn()
    {
        // DisableShow undoes the EnableShow call made in ShowUI.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShowCarDetailInterface");
        m_CarPort.DisableShow();
        LogManager.Log("返回！");
    }

    public void OnClickShareButton()
    {
        LogManager.Log("OnClickShareButton");

        // The pressed button is remembered so OnHandleScreenShotFinish can show it again after the
        // capture.
        m_ShareButtonGameObj = UIButton.current.gameObject;
        if (m_ShareButtonGameObj != null)
            m_ShareButtonGameObj.gameObject.SetActive(false);
        SendEvent(GameEvent.EventTencent.Event_Tencent_SHARE_SCREEN_SHOT_START, null);
    }

    object OnHandleScreenShotFinish(object arg)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UITencentShareBigPic");

        if (m_ShareButtonGameObj != null)
            m_ShareButtonGameObj.gameObject.SetActive(true);

        return null;
    }
}
