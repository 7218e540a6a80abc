/*
 * Big-picture share window. The friend and zone buttons send their share events with no payload.
 * When IxvoNoDef.m_Platform differs from the expected platform, a localized tip shows first.
 */
using UnityEngine;

/// <summary>
/// UITencentShareBigPic, 分享大图.
/// </summary>
public class UITencentShareBigPic : UITencentShareBase {
	
	public override void ShowUI (object pSender)
	{
		base.ShowUI (pSender);
	
	}
	
	public override void OnShareToFriendButtonClick ()
	{
		base.OnShareToFriendButtonClick ();
        
		if(IxvoNoDef.m_Platform != Platform.Tencent){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT,new UITipTextShowInfo(Localization.Get("You call the share function at an unsupport platform",true),3.0f));
		}
		SendEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_FRIEND, null);
        
	}
	
	public override void OnShareToZoneButtonClick ()
	{
		base.OnShareToZoneButtonClick ();
        
		if(IxvoNoDef.m_Platform != Platform.Tencent){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT,new UITipTextShowInfo(Localization.Get("You call the share function at an unsupport platform",true),3.0f));
		}
		SendEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_ZONE, null);
	}
}
