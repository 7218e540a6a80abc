/*
 * Forwards game calls to a named Android Java class, one Java method per C# method, through the
 * inherited InvokeJavaMethod. Action methods pack their arguments into an object array in a fixed
 * order and return the negation of the flag left in ret. Query methods return the call's typed
 * result and ignore that flag.
 */
using UnityEngine;

public class SDKBelravel : PlatformSDK
{ 
	public SDKBelravel()
	{
		mSDKClassName = "com.belravel.ent.car.MainActivityBelravel";
		mSDKGetInstanceFuncName = "getInstance";
	}
	// pay
	public override bool DoPay(SDKPayInfo payInfo)
	{
		// The as cast yields null for any other SDKPayInfo subtype, so the field reads below would
		// throw NullReferenceException; callers must pass an SDKBelravelPayInfo.
		SDKBelravelPayInfo belravelPayInfo = payInfo as SDKBelravelPayInfo;
		bool ret = false;
		// Array order is the Java pay method's parameter order; reordering or dropping an entry
		// shifts which value lands in which parameter.
		object []param = new object[]{
			belravelPayInfo.exchange_rato,
			belravelPayInfo.gamebi_name,
			belravelPayInfo.orderId,
			belravelPayInfo.amount,
			belravelPayInfo.desc,
			belravelPayInfo.serverId,
			belravelPayInfo.custom_1,
			belravelPayInfo.custom_2,
			belravelPayInfo.custom_3
		};
		InvokeJavaMethod(false, "pay", param, ref ret);
		// Returns true when InvokeJavaMethod leaves ret false, and false when it sets ret true;
		// every action method below follows this pattern.
		return !ret;
	}
	
	// init sdk
	public override bool InitSDK(SDKInitInfo initInfo)
	{
		SDKBelravelInitInfo belravelInitInfo = initInfo as SDKBelravelInitInfo;
		bool ret = false;
		object []param = new object[]{
			belravelInitInfo.appID,
			belravelInitInfo.appKey,
			belravelInitInfo.isDebugMode,
			belravelInitInfo.screenOrientation,
			belravelInitInfo.isAutoLogin
		};
		InvokeJavaMethod(false, "initSDK", param, ref ret);
		return !ret;
	}
	
	// login.
	public override bool Login(SDKLoginParams loginParams)
	{
		bool ret = false;
		// The login parameters are ignored and no arguments are sent, so callers may pass null.
		InvokeJavaMethod(false, "login", null, ref ret);
		return !ret;
	}
	
	// Logout.
	public override bool Logout(SDKLogoutParams logoutParams)
	{
		// Same cast rule as DoPay: a logout parameter object of another type makes the read below
		// throw.
		SDKBelravelLogoutParams belravelLogoutParams = logoutParams as SDKBelravelLogoutParams;
		bool ret = false;
		object []param = new object[]{
			belravelLogoutParams.resetAutoLogin
		};
		InvokeJavaMethod(false, "logout", param, ref ret);
		return !ret;
	}
	
	public bool SwitchAccoutn(bool restart)
	{
		bool ret = false;
		object []param = new object[]{
			restart
		};
		InvokeJavaMethod(false, "switchAccount", param, ref ret);
		return !ret;
	}

	public bool RequestToken(long duration)
	{
		bool ret = false;
		object []param = new object[]{
			duration
		};
		InvokeJavaMethod(false, "requestToken", param, ref ret);
		return !ret;
	}

	public bool BindAccount()
	{
		bool ret = false;
		InvokeJavaMethod(false, "bindAccount", null, ref ret);
		return !ret;
	}

	public bool GetUserIsTourist()
	{
		bool ret = false;
		// Query methods return the Java method's typed result directly; ret is passed only to fit
		// the signature and its value is not used.
		return InvokeJavaMethod<bool>(false, "getUserIsTourist", null, ref ret);
	}


	public override bool IsLogined()
	{
		bool ret = false;
		return InvokeJavaMethod<bool>(false, "isLogined", null, ref ret);
	}

	public bool IsAutoLogin()
	{
		bool ret = false;
		return InvokeJavaMethod<bool>(false, "isAutoLogin", null, ref ret);
	}

	public override string GetSessionID()
	{
		bool ret = false;
		return InvokeJavaMethod<string>(false, "getSessionId", null, ref ret);
	}

	public long GetUid()
	{
		bool ret = false;
		return InvokeJavaMethod<long>(false, "getUid", null, ref ret);
	}

	public string GetAccount()
	{
		bool ret = false;
		return InvokeJavaMethod<string>(false, "getAccount", null, ref ret);
	}

	public bool OpenFloatIcon()
	{
		bool ret = false;
		InvokeJavaMethod(false, "openFloatIcon", null, ref ret);
		return !ret;
	}

	public bool CloseFloatIcon()
	{
		bool ret = false;
		InvokeJavaMethod(false, "closeFloatIcon", null, ref ret);
		return !ret;
	}

	public bool QuitSDK()
	{
		bool ret = false;
		InvokeJavaMethod(false, "quitSDK", null, ref ret);
		return !ret;
	}
}
