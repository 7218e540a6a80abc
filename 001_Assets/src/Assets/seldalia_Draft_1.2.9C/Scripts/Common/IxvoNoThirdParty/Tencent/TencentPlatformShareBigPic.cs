using UnityEngine;

// 腾讯平台: 分享大图到好友/空间(朋友圈).
public class TencentPlatformShareBigPic : TencentPlatformBase
{
	protected virtual void OnEnable()
	{
		RegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_FRIEND, OnHandleShareBigPicToFriend);
		RegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_ZONE, OnHandleShareBigPicToZone);
	}

	protected virtual void OnDisable()
	{
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_FRIEND, OnHandleShareBigPicToFriend);
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_ZONE, OnHandleShareBigPicToZone);
	}

	object OnHandleShareBigPicToFriend(object arg)
	{
		ShareBigPic(false);
		return null;
	}

	object OnHandleShareBigPicToZone(object arg)
	{
		ShareBigPic(true);
		return null;
	}

	void ShareBigPic(bool vToZone)
	{
		if (IxvoNoDef.m_Platform != Platform.Tencent || !m_IsLogin)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			TencentPlatform_Android.Singleton().ShareBigPic(m_Platform, vToZone, vToZone ? MediaTagName.MSG_SHARE_MOMENT_HIGH_SCORE : MediaTagName.MSG_SHARE_FRIEND_HIGH_SCORE);
		}
	}
}
