/*
 * Invite window. ShowUI reads the share title, description, share link and image link from app
 * config into shareArray in that order, and each button sends the array with the friend or zone
 * invite event. When IxvoNoDef.m_Platform differs from the expected platform, a localized tip
 * shows for 3 seconds before the event is sent.
 */
using UnityEngine;

public class UITencentInvite : UITencentShareBase {
    
	private string[] shareArray;
	public override void ShowUI (object pSender)
	{
		base.ShowUI (pSender);
        string strTitle = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_title;
        string strDescription = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_desc;
        string strShareUrl = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_shareUrl;
        string strImageUrl = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_imgUrl;
		shareArray = new string[]{strTitle,strDescription,strShareUrl,strImageUrl};
	
	}
	
	public override void OnShareToFriendButtonClick ()
	{
		// The base call only writes a log line.
		base.OnShareToFriendButtonClick ();
        
		if(IxvoNoDef.m_Platform != Platform.Tencent){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT,new UITipTextShowInfo(Localization.Get("You call the share function at an unsupport platform",true),3.0f));
		}
		SendEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_FRIEND,shareArray);
	}
	
	public override void OnShareToZoneButtonClick ()
	{
		base.OnShareToZoneButtonClick ();
		
		if(IxvoNoDef.m_Platform != Platform.Tencent){
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT,new UITipTextShowInfo(Localization.Get("You call the share function at an unsupport platform",true),3.0f));
		}

		SendEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_ZONE,shareArray);
	}
}
