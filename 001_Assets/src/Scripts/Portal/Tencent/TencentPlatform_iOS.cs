/*
 * Static wrappers that forward each login, friend and account call by method name to a PlatformSDK
 * bridge. The bridge is built lazily on first use with a fixed class name and a getInstance
 * accessor, and the same object is reused afterwards. Call discards the rc flag and any return
 * value. GetLastPlatform, Logout and WGIsPlatformInstalled return the invoked method's typed
 * result instead.
 */
using UnityEngine;

// iOS上的腾讯MSDK插件接口(静态), 与安卓同一套调用, 结果同样回调TencentPlatform的U3DTencentSDKAppCommunicate_*方法.
public static class TencentPlatform_iOS
{
	static PlatformSDK mSDK = null;

	static PlatformSDK SDK()
	{
		if (mSDK == null)
		{
			mSDK = new PlatformSDK();
			mSDK.mSDKClassName = "com.belravel.ent.car.MainActivityTencent";
			mSDK.mSDKGetInstanceFuncName = "getInstance";
		}
		return mSDK;
	}

	static void Call(string method, params object[] param)
	{
		bool rc = false;
		SDK().InvokeJavaMethod(false, method, param, ref rc);
	}

	public static void QQLogin()
	{
		Call("QQLogin");
	}

	public static void WeiXinLogin()
	{
		Call("WeiXinLogin");
	}

	public static void LoginWithLocalInfo()
	{
		Call("LoginWithLocalInfo");
	}

	public static void QueryFriends()
	{
		Call("QueryFriends");
	}

	public static void QueryMe()
	{
		Call("QueryMe");
	}

	public static int GetLastPlatform()
	{
		bool rc = false;
		return SDK().InvokeJavaMethod<int>(false, "GetLastPlatform", null, ref rc);
	}

	public static bool Logout()
	{
		bool rc = false;
		return SDK().InvokeJavaMethod<bool>(false, "Logout", null, ref rc);
	}

	public static void SwitchUser(bool vFlag)
	{
		Call("SwitchUser", vFlag);
	}

	public static bool WGIsPlatformInstalled(EPlatform vPlatform)
	{
		bool rc = false;
		// The platform enum is passed as its int value, not as the enum itself.
		return SDK().InvokeJavaMethod<bool>(false, "WGIsPlatformInstalled", new object[] { (int)vPlatform }, ref rc);
	}
}
