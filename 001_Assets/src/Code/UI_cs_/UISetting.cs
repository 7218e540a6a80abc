/*
 * Hosts the settings tabs. ShowUI may pick the starting tab from an int or from the first element
 * of a List<object>. Start opens that tab by switching its toggle on, and toggle changes are
 * tracked while the object is enabled. The list form also marks that the main interface should be
 * shown again on return.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 替代了UIGameSettingMainUI类
/// </summary>
public class UISetting : UIBase 
{
    public static int TAG_Sound       = 1;
    public static int TAG_Image       = 2;
    public static int TAG_Control     = 3;
    public static int TAG_Account     = 4;

	public UIToggle Tab1;
	public UIToggle Tab2;
	public UIToggle Tab3;
	public UIToggle Tab4;

	private int m_tab = 1;
	private UIToggle m_curToggle;
	
	private UIToggle[] m_togList = new UIToggle[4];

    //给账户部分用的
    private bool needOpenMainInterface = false;

    void Start()
    {
        SetTitle("设置");

	    openTab(m_tab);
    }

	/// <summary>
	/// Awake fills m_togList before OnEnable subscribes to each toggle, so the loop there sees the
	/// assigned toggles.
	/// </summary>
	void Awake()
	{
		m_togList[0] = Tab1;
		m_togList[1] = Tab2;
		m_togList[2] = Tab3;
		m_togList[3] = Tab4;
	}

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        if (pSender is int)
        {
            m_tab = (int)pSender;
        }
        else if(pSender is List<object>)    //account那一部分战后结算切场景的时候会用
        {
            m_tab = (int)((pSender as List<object>)[0]);
            needOpenMainInterface = true;
        }
	}

	void OnEnable()
	{
		foreach (UIToggle tog in m_togList) 
		{
			EventDelegate.Add(tog.onChange, OnHandleToggleChange);
		}
	}

	void OnDisable()
	{
		foreach (UIToggle tog in m_togList) 
		{
			EventDelegate.Remove(tog.onChange, OnHandleToggleChange);
		}
	}

    new void OnClickReturn()
    {
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGameSettingMainUI");

        if(needOpenMainInterface)
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
    }

	void OnHandleToggleChange()
	{
		UIToggle toggle = UIToggle.current;

		if (toggle.value) 
		{
			if (m_curToggle != null) 
			{

			}
			m_curToggle = toggle;
		}
	}

    void initButtonMess()
    {
        InitButtonMessage(transform);
    }

	/// <summary>
	/// Tabs are 1-based: tab 3 turns on m_togList[2]. Values below 1 open the first tab.
	/// </summary>
	void openTab(int tab)
	{
		int index = Mathf.Max(0, tab - 1);
		m_togList[index].value = true;
	}
}
