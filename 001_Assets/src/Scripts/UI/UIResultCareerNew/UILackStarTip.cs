/*
 * Tells the player which star condition was missed. It shows a title, an action hint, a reward
 * hint and the current/target value, taken at m_info.index from the career tip config. Both
 * buttons send a transfer request. When the enter-scene reply arrives, the panel hides itself,
 * starts level 1000, and opens the career map or the car-upgrade screen, depending on the button
 * pressed and the configured UI name.
 */
using UnityEngine;


public class UILackStarTip : UIBase
{
	public UILabel m_tip_1;
	public UILabel m_tip_2;
	public UILabel m_tip_3;
	public UILabel m_tip_4;
	public UILabel m_btn_label;


	private UILackStarTipInfo m_info;

	/// <summary>
	/// Set only by ReturnMainInterfaceBtn. When true, the enter-scene handler opens the career map
	/// whatever UI name is configured.
	/// </summary>
	private bool isReturnMainInterface = false;

	#region 消息接收


	protected virtual void OnEnable()
	{
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE,OnHandleEnterScene);
	}




	protected virtual void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE,OnHandleEnterScene);
	}


	/**
	 * 来自于WebSocket的消息，进入场景
	 * */
	System.Object OnHandleEnterScene(System.Object pSender)				// 进入场景
	{
        LogManager.Log("OnHandleEnterScene1:" + pSender);
		if(NetReLoginFlow.Singleton().GetIsRelogin())
		{
			return null;
		}
        LogManager.Log("OnHandleEnterScene2:" + pSender);

		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,this.name);
		DataLevelSendInfo sendxInfo = new DataLevelSendInfo();
		sendxInfo.ID = 1000;
		sendxInfo.MainType = 12;
		sendxInfo.SubType = 0;
		sendxInfo.MapPrefab = "Scene_0_1";
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL,sendxInfo);

		if (isReturnMainInterface) {
			SendEvent (GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UICareerMapInterface");
			return null;
		}
       
        // Any configured name other than these two opens no interface after the level starts.
        if (m_info.tipInfo.UINames[m_info.index] == "UICareerMapInterface")
        {
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UICareerMapInterface");
		}else if (m_info.tipInfo.UINames[m_info.index] == "UIUpdateCarInterface")
        {
			// The main interface opens first, then the upgrade screen, which receives the player's
			// mParameter.
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
			ShowUIInfo showUIInfo = new ShowUIInfo();
			showUIInfo.UIName = "UIUpdateCarInterface";
			showUIInfo.pSender = m_info.m_carPlayer.mParameter;
			SendEvent (GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
		}
		return null;
	}


	#endregion




	#region UI操作

	public void ButtonOnClick(System.Object pSender)
	{
		LogManager.Log("点击按钮！");

		zenvodor.protocol.c2ss.ReqTransfer Req = new zenvodor.protocol.c2ss.ReqTransfer();
		this.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
	}


	public void ReturnMainInterfaceBtn(System.Object pSender)
	{
		LogManager.Log("返回主界面！");
		isReturnMainInterface = true;

		zenvodor.protocol.c2ss.ReqTransfer Req = new zenvodor.protocol.c2ss.ReqTransfer();
		this.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, Req);
	}

	/**
	 * 显示数据
	 * */
	void ShowInfo()
	{
        // Every per-condition array is read at m_info.index, so it must be a valid slot, not -1.
        // The value line reads e.g. (2/5) for current value 2 of target 5.
        m_tip_1.text = m_info.tipInfo.Titles[m_info.index];
        m_tip_2.text = m_info.tipInfo.ActionTips[m_info.index];
        m_tip_4.text ="(" +  m_info.value + "/" + m_info.tipInfo.StarsContent_Value[m_info.index] + ")";
        m_tip_3.text = m_info.tipInfo.RewardTips;
        m_btn_label.text = m_info.tipInfo.ButtonNames[m_info.index];
    }
    #endregion



    #region 外部调用
    public override void ShowUI(System.Object pSender)
	{
		base.ShowUI(pSender);
		m_info = pSender as UILackStarTipInfo;
        if(m_info != null)
        {
            ShowInfo();

        }

        SoundManager.Singleton().m_SoundEffect.Play("UIWindowOpen", -1.0f);
    }
	
	public override void HideUI(string Name)
	{
		base.HideUI(Name);
	}
	#endregion
}
