/*
 * Bridges Android calls to a Java SDK object: every public method passes a fixed Java method name,
 * plus any arguments, to the inherited InvokeJavaMethod. Commands go through Call and return
 * nothing, while the queries (last platform, logout, install checks) read a typed value back. Enum
 * arguments are sent as ints.
 */
using UnityEngine;

// 安卓上的腾讯MSDK: 调用Java层(MainActivityTencent), 结果由Java层以UnitySendMessage回调TencentPlatform的U3DTencentSDKAppCommunicate_*方法.
public class TencentPlatform_Android : PlatformSDK
{
	private static TencentPlatform_Android m_Instance = null;

	/// <summary>
	/// Creates the instance on the first call and returns that same instance after that.
	/// </summary>
	public static TencentPlatform_Android Singleton()
	{
		if (m_Instance == null)
		{
			m_Instance = new TencentPlatform_Android();
		}
		return m_Instance;
	}

	public TencentPlatform_Android()
	{
		// Only sets the two inherited name fields; no Java call is made here.
		mSDKClassName = "com.belravel.ent.car.MainActivityTencent";
		mSDKGetInstanceFuncName = "getInstance";
	}

	/// <summary>
	/// Sends a command with no result: the method name and boxed arguments go to InvokeJavaMethod
	/// with a local rc whose value is dropped.
	/// </summary>
	void Call(string method, params object[] param)
	{
		bool rc = false;
		InvokeJavaMethod(false, method, param, ref rc);
	}

	public void QQLogin()
	{
		Call("QQLogin");
	}

	public void WeiXinLogin()
	{
		Call("WeiXinLogin");
	}

	public void LoginWithLocalInfo()
	{
		Call("LoginWithLocalInfo");
	}

	public void QueryFriends()
	{
		Call("QueryFriends");
	}

	public void QueryMe()
	{
		Call("QueryMe");
	}

	public void HideScrollNotice()
	{
		Call("HideScrollNotice");
	}

	public void WGCheckNeedUpdate()
	{
		Call("WGCheckNeedUpdate");
	}

	public void WGStartSaveUpdate()
	{
		Call("WGStartSaveUpdate");
	}

	public void WGStartCommonUpdate()
	{
		Call("WGStartCommonUpdate");
	}

	public EPlatform GetLastPlatform()
	{
		bool rc = false;
		// The Java int is cast straight to EPlatform with no range check, so an int that matches
		// no member becomes an unnamed EPlatform value.
		return (EPlatform)InvokeJavaMethod<int>(false, "GetLastPlatform", null, ref rc);
	}

	public bool Logout()
	{
		bool rc = false;
		return InvokeJavaMethod<bool>(false, "Logout", null, ref rc);
	}

	public void Pay(int vNum)
	{
		Call("Pay", vNum);
	}

	public void ShowAlertNotice(string vSceneId)
	{
		Call("ShowAlertNotice", vSceneId);
	}

	public void ShowScrollNotice(string vSceneId)
	{
		Call("ShowScrollNotice", vSceneId);
	}

	public void SwitchUser(bool vFlag)
	{
		Call("SwitchUser", vFlag);
	}

	public bool WGIsPlatformInstalled(EPlatform vPlatform)
	{
		bool rc = false;
		return InvokeJavaMethod<bool>(false, "WGIsPlatformInstalled", new object[] { (int)vPlatform }, ref rc);
	}

	public bool WGCheckYYBInstalled()
	{
		bool rc = false;
		return InvokeJavaMethod<bool>(false, "WGCheckYYBInstalled", null, ref rc);
	}

	// 分享大图给好友(vToZone=false)或空间/朋友圈(vToZone=true).
	public void ShareBigPic(EPlatform vPlatform, bool vToZone, string vMediaTagName)
	{
		// The arguments are passed in this order, and the Java side receives them by position.
		Call("ShareBigPic", (int)vPlatform, vToZone, vMediaTagName);
	}

	// 邀请(分享链接)给好友(vToZone=false)或空间/朋友圈(vToZone=true).
	public void Invite(EPlatform vPlatform, bool vToZone, string vTitle, string vDesc, string vUrl, string vImgUrl, string vMediaTagName)
	{
		Call("Invite", (int)vPlatform, vToZone, vTitle, vDesc, vUrl, vImgUrl, vMediaTagName);
	}
}
