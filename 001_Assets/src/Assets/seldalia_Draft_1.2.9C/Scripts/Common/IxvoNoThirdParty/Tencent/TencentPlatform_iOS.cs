/*
 * Declares functions imported from "__Internal", the statically linked native library on iOS. Each
 * is wrapped in a static method that forwards its arguments unchanged but skips the native call
 * when running in the macOS editor. A component logs third-party debug text.
 */
using System.Runtime.InteropServices;
using UnityEngine;


/// <summary>
/// Each public extern U3D_ function is paired with a wrapper named without the U3D_ prefix; only
/// the wrapper checks for the macOS editor.
/// </summary>
public class PPHelperSDK_iOS
{

	[DllImport("__Internal")]
	public static extern void U3D_initSDK (int paramAppId, string paramAppKey, string paramSendMsgNotiClass);

	public static void initSDK (int paramAppId, string paramAppKey, string paramSendMsgNotiClass)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_initSDK (paramAppId, paramAppKey, paramSendMsgNotiClass);
		}

	}

	[DllImport("__Internal")]
	public static extern void U3D_startPPSDK ();

	public static void startPPSDK ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_startPPSDK ();
		}
		
	}


	[DllImport("__Internal")]
	public static extern void U3D_login ();
	
	public static void login ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_login ();
		}
		
	}

	[DllImport("__Internal")]
	public static extern void U3D_setOrientationMaskType (int orientationMaskType);
	
	public static void setOrientationMaskType (int orientationMaskType)
	{
		if (Application.platform != RuntimePlatform.OSXEditor){
			U3D_setOrientationMaskType (orientationMaskType);
		}
	}

	[DllImport("__Internal")]
	public static extern void U3D_setRechargeAmount (int rechargeAmount); 

	public static void setRechargeAmount (int rechargeAmount)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_setRechargeAmount (rechargeAmount);
		}
	}

	[DllImport("__Internal")]
	public static extern void U3D_setBuoyPosition (int x,int y);

	public static void setBuoyPosition (int x ,int y)
	{

		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_setBuoyPosition (x, y);
		}
	}

	[DllImport("__Internal")]
	public static extern void U3D_setIsOpenNSlogData (bool isOpenNSlogData);
	public static void setIsOpenNSlogData (bool isOpenNSlogData)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_setIsOpenNSlogData (isOpenNSlogData);
		}
	}


	[DllImport ("__Internal")]
	public static extern void U3D_showSDKCenter ();

	public static void showSDKCenter ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_showSDKCenter ();
		}
	}



	[DllImport ("__Internal")]
	public static extern void U3D_logout ();

	public static void logout ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)  {
			U3D_logout ();
		}
	}

	[DllImport ("__Internal")]
	public static extern int  U3D_loginState ();

	/// <summary>
	/// In the macOS editor the native call is skipped and 0 is returned as the login state.
	/// </summary>
	public static int   loginState ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			return U3D_loginState ();
		}
		return 0;
	}

	[DllImport ("__Internal")]
	public static extern void U3D_exchangeGoods(int paramPrice, string paramBillNo, string paramBillTitle, string paramRoleId, int paramZoneId);
	/// <summary>
	/// Forwards price, bill number, bill title, role id and zone id in the order the native
	/// function declares them.
	/// </summary>
	public static void  exchangeGoods (int paramPrice, string paramBillNo, string paramBillTitle, string paramRoleId, int paramZoneId)
	{
		
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_exchangeGoods (paramPrice, paramBillNo, paramBillTitle, paramRoleId, paramZoneId);
		}
	}


	[DllImport("__Internal")]
	public static extern void U3D_tokenVerifyCallBack (bool paramIsSuccess);
	/// <summary>
	/// Passes the result of a token check back to the native side as a single boolean.
	/// </summary>
	public static void  tokenVerifyCallBack (bool paramIsSuccess)
	{
		
		if (Application.platform != RuntimePlatform.OSXEditor) {
			U3D_tokenVerifyCallBack (paramIsSuccess);
		}
	}
	
}

/// <summary>
/// Receives debug text as a string and writes it to the game log; Start does nothing.
/// </summary>
public class PlatformDebugger : MonoBehaviour
{

	void Start () { 
	}

	void U3DThirdPartyCommunicate_DebugLog(string arg)
	{
		// The ThirdPartyLog: prefix keeps these lines apart from the game's own log output.
		LogManager.Log("ThirdPartyLog:" + arg);

	}
}
