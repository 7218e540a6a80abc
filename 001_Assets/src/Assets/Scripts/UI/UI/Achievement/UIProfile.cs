/*
 * Runs the profile window, which has three tab toggles. ShowUI picks the starting tab. It takes
 * either an int or a list whose first element is the tab, and the list form also makes the window
 * reopen the main interface when closed. Start selects that tab's toggle, and the toggle change
 * handlers registered in OnEnable track which toggle is current. Update polls the VIP reward flag
 * every frame to show or hide VipTip.
 */
using UnityEngine;

/// <summary>
/// 个人信息.
/// </summary>
public class UIProfile : UIBase
{
    public UIToggle Tab1;

    public UIToggle Tab3;

    public UIToggle Tab4;
    public UISprite VipTip;		//vip能领奖励提示

    /// <summary>
    /// Tab numbers are 1-based, and openTab maps a number to index number minus one in m_togList,
    /// so TAG_ABILITY (2) selects index 1, which is Tab3.
    /// </summary>
    public static int TAG_POT = 1;
    public static int TAG_ABILITY = 2;
    public static int TAG_VIP = 3;

    private UIToggle m_curToggle;

    /// <summary>
    /// Awake fills this in order: index 0 is Tab1, index 1 is Tab3 and index 2 is Tab4.
    /// </summary>
    private UIToggle[] m_togList = new UIToggle[3];

    private int m_tab = 1;

    // Use this for initialization
    void Start()
    {
        SetTitle("个人信息");

        // Unity calls OnEnable before Start, so the onChange handler is already attached and sees
        // this selection.
        openTab(m_tab);
    }

    void Update()
    {
        CheckTip();
    }

    void Awake()
    {
        m_togList[0] = Tab1;
        m_togList[1] = Tab3;
        m_togList[2] = Tab4;
    }

    /// <summary>
    /// Set only when ShowUI receives a list, and read by OnClickReturn.
    /// </summary>
    private bool needOpenMainInterface = false;
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        if (pSender is int)
        {
            m_tab = (int)pSender;
        }
        else if(pSender is System.Collections.Generic.List<System.Object>)
        {
            // The first list element must be a boxed int for this unboxing cast to succeed.
            m_tab = (int)(pSender as System.Collections.Generic.List<System.Object>)[0];
            needOpenMainInterface = true;
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < m_togList.Length; i++)
        {
            UIToggle tog = m_togList[i];

            UILabel label = tog.GetComponentInChildren<UILabel>();
            label.color = ColorID.TAG_SELECTED;

            UIButtonMessage message = tog.GetComponent<UIButtonMessage>();
            if (message != null)
            {
                // Gives the toggles the IDs UIProfile_Tog_0 to UIProfile_Tog_2, following their
                // order in m_togList.
                message.ButtonID = "UIProfile_Tog_" + i;
            }

            // OnDisable removes this same handler, so repeated enable cycles do not stack
            // duplicate handlers.
            EventDelegate.Add(tog.onChange, OnHandleToggleChange);
        }

        InitButtonMessage(transform);
    }

    void OnDisable()
    {
        for (int i = 0; i < m_togList.Length; i++)
        {
            UIToggle tog = m_togList[i];

            EventDelegate.Remove(tog.onChange, OnHandleToggleChange);
        }
    }

    void OnClickReturn()
    {
        LogManager.Log("Return！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIProfile");
        if (needOpenMainInterface)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        }

    }

    public void OnClickDrive()
    {
        openTab(TAG_ABILITY);
    }

    void OnHandleToggleChange()
    {
        UIToggle tog = UIToggle.current;

        if (tog.value)
        {
            if (m_curToggle != null)
            {
                UILabel label1 = m_curToggle.GetComponentInChildren<UILabel>();
                label1.color = ColorID.TAG_SELECTED;
            }

            m_curToggle = tog;

            UILabel label2 = m_curToggle.GetComponentInChildren<UILabel>();
            label2.color = ColorID.TAG_SELECTED;
        }

        // Invoke looks the method up by its string name, so renaming initButtonMess breaks this
        // 0.2 s delayed refresh.
        Invoke("initButtonMess", 0.2f);
    }

    void initButtonMess()
    {
        InitButtonMessage(transform);
    }

    void openTab(int tab)
    {
        // Mathf.Max maps 0 or negative numbers to index 0; for example, tab 3 gives index 2
        // (Tab4), and values above 3 fall outside the three-element array.
        int index = Mathf.Max(0, tab - 1);
        m_togList[index].value = true;
    }

    void CheckTip()
    {
        CheckVipTip();
    }

    void CheckAchievementTip()
    {
        bool res = AchievementDataManager.Singleton().IsHaveReward();
    }

    void CheckVipTip()
    {
        bool res = GlobalDataManager.Singleton().IsHaveVipReward();
        // Called every frame through Update and CheckTip, so the tip follows the reward flag
        // without any event.
        VipTip.gameObject.SetActive(res);
    }
}
