// Stand-in for the channel SDKs' Java side (the com.belravel.ent.car.MainActivity* activities that wrap 360, Baidu, Tencent MSDK, ...):
// sign-in answers from what the user typed (PlatformAccount), a payment answers unpaid, and every answer goes back
// through UnitySendMessage to the GameObject and method that the activity of that channel calls back.
using System.Collections.Generic;

public class ChannelSdkActivity
{
	const string kPackage = "com.belravel.ent.car.MainActivity";
	const string kTencentSeperator = "|||";

	static Dictionary<string, ChannelSdkActivity> s_Activities = new Dictionary<string, ChannelSdkActivity>();

	public string mChannel;
	public string mReceiverName;
	public bool mLogined;
	public int mLastTencentPlatform;

	public ChannelSdkActivity(string channel, string receiverName)
	{
		mChannel = channel;
		mReceiverName = receiverName;
	}

	public static ChannelSdkActivity FindClass(string className)
	{
		ChannelSdkActivity activity;
		if (s_Activities.TryGetValue(className, out activity))
			return activity;
		if (!className.StartsWith(kPackage))
			return null;
		string channel = className.Substring(kPackage.Length);
		string receiver;
		if (channel == "360" || channel == "Belravel")
			receiver = "SDK" + channel + "JavaMsgReceiver";
		else if (channel == "Tencent")
			receiver = "TencentPlatform";
		else if (channel == "PP")
			receiver = "PPHelper";
		else
			receiver = "SDK" + channel + "Manager";
		activity = new ChannelSdkActivity(channel, receiver);
		s_Activities[className] = activity;
		return activity;
	}

	void Answer(string method, string message)
	{
		UnityPlayer.UnitySendMessage(mReceiverName, method, message);
	}

	public object Invoke(string method, object[] args)
	{
		switch (method)
		{
		case "initSDK":
			Answer("onSDKInitialized", mChannel == "360" ? "true" : "ok");
			return true;
		case "login":
		case "doSdkLogin":
		case "doSdkSwitchAccount":
		case "switchAccount":
			SignIn();
			return true;
		case "QQLogin":
			TencentSignIn(2);
			return true;
		case "WeiXinLogin":
			TencentSignIn(1);
			return true;
		case "LoginWithLocalInfo":
			if (mLastTencentPlatform != 0)
				TencentSignIn(mLastTencentPlatform);
			return true;
		case "pay":
		case "doSdkPay":
		case "Pay":
			Pay();
			return true;
		case "logout":
		case "doSdkLogout":
		case "Logout":
			mLogined = false;
			mLastTencentPlatform = 0;
			if (mChannel != "Tencent")
				Answer("onLogout", "logout_success");
			return true;
		case "requestToken":
			if (mLogined)
				Answer("onToken", PlatformAccount.Token());
			return true;
		case "isLogined":
		case "LoginState":
			if (method == "LoginState")
				return mLogined ? 1 : 0;
			return mLogined;
		case "getSessionId":
			return mLogined ? PlatformAccount.Token() : string.Empty;
		case "getUid":
			return mLogined ? long.Parse(PlatformAccount.UserId()) : 0L;
		case "getAccount":
			return mLogined ? PlatformAccount.TypedName : string.Empty;
		case "getUserIsTourist":
		case "isAutoLogin":
			return false;
		case "GetLastPlatform":
			return mLastTencentPlatform;
		case "WGIsPlatformInstalled":
			return true;
		case "ShareBigPic":
		case "Invite":
			TencentShare((int)args[0], (string)args[args.Length - 1]);
			return true;
		case "WGCheckNeedUpdate":
		case "WGStartCommonUpdate":
		case "WGStartSaveUpdate":
			TencentUpdate(method);
			return null;
		case "WGCheckYYBInstalled":
			return false;
		}
		// Everything else (rank, notices, float icon, ...) has no answer on this stand-in.
		return null;
	}

	// Tencent's self-update (MSDK TMSelfUpdate): the new package is this build of the game (its size, no patch), to be
	// downloaded whole (UpdateMethod_Normal); starting a download, of the game or of 应用宝 (which this device lacks),
	// answers its state (downloading) and progress (nothing received yet).
	void TencentUpdate(string method)
	{
		string size = new System.IO.FileInfo(typeof(ChannelSdkActivity).Assembly.Location).Length.ToString();
		string sep = kTencentSeperator;
		if (method == "WGCheckNeedUpdate")
		{
			Answer("U3DTencentSDKAppCommunicate_WGCheckNeedUpdateCallBack", size + sep + sep + "0" + sep + (int)TMSelfUpdateState.STATUS_OK + sep + sep + (int)TMSelfUpdateMethod.UpdateMethod_Normal);
		}
		else if (method == "WGStartCommonUpdate")
		{
			Answer("U3DTencentSDKAppCommunicate_OnDownloadAppStateChangedCallBack", (int)DownloadSDKTaskState.DownloadSDKTaskState_DOWNLOADING + sep + "0" + sep);
			Answer("U3DTencentSDKAppCommunicate_OnDownloadAppProgressChangedCallBack", "0" + sep + size);
		}
		else
		{
			Answer("U3DTencentSDKAppCommunicate_OnDownloadYYBStateChangedCallBack", sep + (int)DownloadSDKTaskState.DownloadSDKTaskState_DOWNLOADING + sep + "0" + sep);
			Answer("U3DTencentSDKAppCommunicate_OnDownloadYYBProgressChangedCallBack", sep + "0" + sep + size);
		}
	}

	void SignIn()
	{
		mLogined = PlatformAccount.HasTypedAccount();
		switch (mChannel)
		{
		case "360":
			Answer("onLogin", mLogined ? "login_success|" + PlatformAccount.Token() : "user_cancel_login");
			break;
		case "Belravel":
			Answer("onLogin", mLogined ? "success" : "login_failed");
			break;
		default:
			Answer("onLogin", mLogined ? "success|" + PlatformAccount.UserId() + "|" + PlatformAccount.Token() : "login_failed");
			break;
		}
	}

	// platform: 1 = WeChat, 2 = QQ (MSDK ePlatform values).
	void TencentSignIn(int platform)
	{
		mLogined = PlatformAccount.HasTypedAccount();
		string flag;
		if (mLogined)
		{
			flag = "0";
			mLastTencentPlatform = platform;
		}
		else
		{
			flag = platform == 2 ? "1001" : "2002";   // the user cancelled the QQ / WeChat authorisation
		}
		string[] fields = new string[]
		{
			platform.ToString(), flag, mLogined ? "success" : "user cancel",
			mLogined ? PlatformAccount.UserId() : string.Empty,
			mLogined ? "channel_" + mChannel : string.Empty, string.Empty,
			mLogined ? PlatformAccount.Token() : string.Empty,
			mLogined ? PlatformAccount.Token() : string.Empty,
			mLogined ? PlatformAccount.Token() : string.Empty
		};
		Answer("U3DTencentSDKAppCommunicate_ReturnLoginResult", string.Join(kTencentSeperator, fields));
	}

	// The MSDK share dialog (a picture or an invite link to QQ/WeChat friends or zone/moments): it sends only for the user
	// signed in on the platform the call names, and a message needs its media tag. Answer: platform, flag, description.
	void TencentShare(int platform, string mediaTag)
	{
		bool sent = mLogined && platform == mLastTencentPlatform && !string.IsNullOrEmpty(mediaTag);
		string[] fields = new string[]
		{
			platform.ToString(), sent ? "0" : "3001", sent ? "success" : "need login"   // 3001 = eFlag_NeedLogin
		};
		Answer("U3DTencentSDKAppCommunicate_ShareResult", string.Join(kTencentSeperator, fields));
	}

	void Pay()
	{
		bool paid = PlatformAccount.PayAnswersPaid && mLogined;
		switch (mChannel)
		{
		case "360":
			Answer("onPay", paid ? "pay_success" : "pay_cancel");
			break;
		case "Tencent":
			// result (0 = paid, -1 = error), description, need re-login, saved amount
			Answer("U3DTencentSDKAppCommunicate_PayResult", string.Join(kTencentSeperator, new string[] { paid ? "0" : "-1", paid ? "success" : "failed", "0", "0" }));
			break;
		default:
			Answer("onPay", paid ? "success" : "failed");
			break;
		}
	}
}
