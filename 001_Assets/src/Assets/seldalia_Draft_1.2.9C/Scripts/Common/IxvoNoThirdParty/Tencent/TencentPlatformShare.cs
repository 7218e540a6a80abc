/*
 * While enabled, listens for invite events and forwards them to the Android MSDK bridge. Share
 * results coming back from the SDK are parsed and sent on as a share-reply event. Invites do
 * nothing unless the build targets Tencent and the user is logged in, and they are sent only on
 * Android.
 */
using UnityEngine;

// 腾讯平台: 邀请(分享链接)到好友/空间(朋友圈), 以及所有分享的结果回调.
public class TencentPlatformShare : TencentPlatformBase
{
	protected virtual void OnEnable()
	{
		RegistEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_FRIEND, OnHandleInviteToFriend);
		RegistEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_ZONE, OnHandleInviteToZone);
	}

	protected virtual void OnDisable()
	{
		// Removes the same handlers, so a disabled component gets no invites.
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_FRIEND, OnHandleInviteToFriend);
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_ZONE, OnHandleInviteToZone);
	}

	object OnHandleInviteToFriend(object arg)
	{
		// A non-array argument becomes null through the as cast.
		Invite(arg as string[], false);
		return null;
	}

	object OnHandleInviteToZone(object arg)
	{
		Invite(arg as string[], true);
		return null;
	}

	// vShare: 标题, 描述, 链接, 图片链接.
	void Invite(string[] vShare, bool vToZone)
	{
		if (IxvoNoDef.m_Platform != Platform.Tencent || !m_IsLogin)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			// vToZone sends to the space or moments instead of a friend; every invite is tagged
			// MSG_INVITE.
			TencentPlatform_Android.Singleton().Invite(m_Platform, vToZone, vShare[0], vShare[1], vShare[2], vShare[3], MediaTagName.MSG_INVITE);
		}
	}

	// 分享结果: 平台|||标志|||描述.
	protected void U3DTencentSDKAppCommunicate_ShareResult(string arg)
	{
		LogManager.Log("ShareResult:" + arg);
		// The raw text is logged first, then parsed by TencentUserDataMgr into a result object.
		TencentNormalResult vResult = TencentUserDataMgr.Singleton().TencentNormalResultInfoParse(arg);
		// Listeners get the parsed result, not the raw string.
		SendEvent(GameEvent.EventTencent.Event_Tencent_REP_SHARE, vResult);
	}
}
