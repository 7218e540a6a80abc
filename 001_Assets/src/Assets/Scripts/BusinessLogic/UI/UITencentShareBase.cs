/*
 * Base for the share windows. It picks the names of the friend and zone button sprites from the
 * login platform, and it closes the window by sending EVENT_UI_HIDE_UI with the game object's name
 * on close, on mask click or on a successful share result. Subclasses override the two share
 * handlers and call the base for logging.
 */
using UnityEngine;

public class UITencentShareBase : UIBase {

    public UISprite m_FriendSprite;
    public UISprite m_ZoneSprite;

	/// <summary>
	/// SetPlatform redraws only when the value changes. If the login platform equals this default,
	/// DetermineImage is never called and the sprites keep their prefab names.
	/// </summary>
	public EPlatform _TencentPlatform = EPlatform.ePlatform_QQ;
    private static string S_QQFriendSpriteName = "msdk_share_qq";
    private static string S_WeiXinFriendSpriteName = "msdk_share_weixin";
    private static string S_QQZoneSpriteName = "msdk_share_qzone";
    private static string S_WeiXinMomentSpriteName = "msdk_share_friend";
	
	public void SetPlatform(EPlatform vPlatform){
		if(_TencentPlatform != vPlatform){
			_TencentPlatform = vPlatform;
			DetermineImage();
		}
	}
	
	void Awake(){
		// Takes the platform from the login result only when the user data manager exists.
		if(TencentUserDataMgr.Singleton() != null){
			TencentLoginResult result = TencentUserDataMgr.Singleton().m_TencentLoginResult;
			SetPlatform(result.m_Platform);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public virtual void OnShareToFriendButtonClick(){
		LogManager.Log("Share To Friend Button Click");
        
	}
	
	public virtual void OnShareToZoneButtonClick(){
		LogManager.Log("Share To Zone Button Click");
	}
	
	public virtual void OnCloseButtonClick(){
		
			SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,this.gameObject.name);
		
		LogManager.Log("Close Button Click");
	}
	
	public void OnClickMaskBg(){
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,this.gameObject.name);
	}
	
	/// <summary>
	/// Listens for share responses only while enabled.
	/// </summary>
	protected virtual void OnEnable(){
		RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_SHARE,OnHandleRepShare);
	}

	protected virtual void OnDisable(){
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_SHARE,OnHandleRepShare);
	}
	
	private object OnHandleRepShare(object arg){
		TencentNormalResult result = arg as TencentNormalResult;
		// Closes only on the success flag; any other flag leaves the window open.
		if(result.m_Flag == TencentFlag.eFlag_Succ)
			SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,this.gameObject.name);
		
		return null;
	}

	private void DetermineImage(){

		if(m_FriendSprite != null){

			m_FriendSprite.spriteName = FriendSpriteNameByPlatform(ref _TencentPlatform);
		}

		if(m_ZoneSprite != null){

			m_ZoneSprite.spriteName = ZoneSpriteNameByPlatform(ref _TencentPlatform);
		}

	}

	/// <summary>
	/// Any platform other than the two listed falls back to the second sprite name, the same as
	/// ePlatform_Weixin.
	/// </summary>
	private static string FriendSpriteNameByPlatform(ref EPlatform vPlatform){
		switch(vPlatform){
			case EPlatform.ePlatform_QQ : return S_QQFriendSpriteName;
			case EPlatform.ePlatform_Weixin : return S_WeiXinFriendSpriteName;
		}
		
		return S_WeiXinFriendSpriteName;
	}
	
	private static string ZoneSpriteNameByPlatform(ref EPlatform vPlatform){
		switch(vPlatform){
			case EPlatform.ePlatform_QQ : return S_QQZoneSpriteName;
			case EPlatform.ePlatform_Weixin : return S_WeiXinMomentSpriteName;
		}
		
		return S_WeiXinMomentSpriteName;
	}
}
