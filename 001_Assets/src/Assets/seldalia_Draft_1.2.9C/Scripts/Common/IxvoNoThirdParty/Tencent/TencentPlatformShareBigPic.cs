/*
 * Adds screenshot and big-picture sharing on top of the invite handling it inherits. A
 * screenshot-start event waits for the end of the frame, then sends a finish event so listeners
 * can open the share view. Share-to-friend and share-to-zone events call the Android bridge behind
 * the same Tencent and login checks as invites.
 */
using System.Collections;
using UnityEngine;

// 腾讯平台: 截屏, 分享大图到好友/空间(朋友圈).
public class TencentPlatformShareBigPic : TencentPlatformShare
{
	protected override void OnEnable()
	{
		// Calling the base keeps the invite handlers registered next to these.
		base.OnEnable();
		RegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_SCREEN_SHOT_START, OnHandleScreenShotStart);
		RegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_FRIEND, OnHandleShareBigPicToFriend);
		RegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_ZONE, OnHandleShareBigPicToZone);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// The base call removes the invite handlers as well.
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_SCREEN_SHOT_START, OnHandleScreenShotStart);
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_FRIEND, OnHandleShareBigPicToFriend);
		UnRegistEvent(GameEvent.EventTencent.Event_Tencent_SHARE_BIG_PIC_TO_ZONE, OnHandleShareBigPicToZone);
	}

	// 截屏在这一帧画完之后(分享按钮已隐藏), 完成后通知界面打开分享大图.
	object OnHandleScreenShotStart(object arg)
	{
		StartCoroutine(ScreenShot());
		return null;
	}

	IEnumerator ScreenShot()
	{
		yield return new WaitForEndOfFrame();
		// Only the finish event is sent here; this method reads no image itself.
		SendEvent(GameEvent.EventTencent.Event_Tencent_SHARE_SCREEN_SHOT_FINISH, null);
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
		// Same guard as Invite: on non-Tencent builds or when logged out, nothing is shared.
		if (IxvoNoDef.m_Platform != Platform.Tencent || !m_IsLogin)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			// Zone shares are tagged as moment high-score shares and friend shares as friend
			// high-score shares.
			TencentPlatform_Android.Singleton().ShareBigPic(m_Platform, vToZone, vToZone ? MediaTagName.MSG_SHARE_MOMENT_HIGH_SCORE : MediaTagName.MSG_SHARE_FRIEND_HIGH_SCORE);
		}
	}
}
