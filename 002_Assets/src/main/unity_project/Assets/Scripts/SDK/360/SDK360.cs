/*
 * Wraps calls into the SDK's Java class. The constructor sets the class name and its
 * instance-getter name, and each method forwards its arguments in a fixed order to one Java method
 * through InvokeJavaMethod from PlatformSDK. Every call passes false as the first argument and a
 * local rc that starts false, then returns the negation of whatever rc holds afterwards. The
 * overrides receive base parameter types and cast them to the SDK360 subtypes, so callers pass
 * SDK360PayInfo, SDK360LoginParams or SDK360UserInfo.
 */
using UnityEngine;

public class SDK360 : PlatformSDK
{
    bool mIsLandscape = false;
    bool mIsBGTransparent = false;

	public SDK360()
    {
        // Sets the base-class fields that hold the Java class name and the name of its instance
        // getter, which InvokeJavaMethod relies on.
        mSDKClassName = "com.belravel.ent.car.MainActivity360";
        mSDKGetInstanceFuncName = "getInstance";
    }


    public override bool InitSDK(SDKInitInfo initInfo)
    {
        bool rc = false;
        // rc is passed by reference so InvokeJavaMethod can write to it. The method returns !rc,
        // so it yields true only when rc is still false after the call.
        InvokeJavaMethod(false, "initSDK", null, ref rc);
        return !rc;
    }

    public bool Quit(bool isLandScape)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkQuit", new object[]{isLandScape}, ref rc);
        return !rc;
    }

    public bool SwitchAccount(bool isLandScape, bool isShowClose, bool isSupportOffline, bool isHideWellcome)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkSwitchAccount", new object[] { isLandScape, isShowClose, isSupportOffline, isHideWellcome }, ref rc);
        return !rc;
    }

    public bool UploadScore(string strScore, string topnid)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkUploadScore", new object[] { strScore, topnid }, ref rc);
        return !rc;
    }

    /// <summary>
    /// A payInfo that is not an SDK360PayInfo is logged and rejected with false before any Java
    /// call is made.
    /// </summary>
    public override bool DoPay(SDKPayInfo payInfo)
    {
        SDK360PayInfo tmpInfo = payInfo as SDK360PayInfo;
        if (tmpInfo == null)
        {
            Debug.LogError("can not convert SDKPayInfo type to SDK360PayInfo");
            return false;
        }
        bool rc = false;
        // These thirteen values go as one positional array, so their order must match doSdkPay.
        // Fields left unset travel as their defaults, for example exchangeRate "1" and null for
        // appName.
        InvokeJavaMethod(false, "doSdkPay", new object[]{tmpInfo.isLandScape, tmpInfo.qihooUserId, tmpInfo.moneyAmount, tmpInfo.exchangeRate,
                        tmpInfo.productName, tmpInfo.productID, tmpInfo.notifyURI, tmpInfo.appName, 
            tmpInfo.appUserName, tmpInfo.appUserId, tmpInfo.appExt1, tmpInfo.appExt2, tmpInfo.appOrderId}, ref rc);
        return !rc;
    }

    public override bool Login(SDKLoginParams loginParams)
    {
        SDK360LoginParams param = loginParams as SDK360LoginParams;
        bool rc = false;
        // The seven flags are sent in field order. A fresh SDK360LoginParams supplies the defaults
        // set in that class.
        InvokeJavaMethod(false, "doSdkLogin", new object[] { param.isLandScape, param.isShowClose, param.isSupportOffline, param.isShowSwitchButton, param.isHideWellcome, param.isAutoLoginHideUI, param.isShowDlgOnFailedAutoLogin }, ref rc);
        return !rc;
    }

    public bool AntiAddicitonQuery()
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkAntiAddictionQuery", null, ref rc);
        return !rc;
    }

    public bool ShowBBS(bool isLandScape)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkBBS", new object[] { isLandScape }, ref rc);
        return !rc;
    }


    public bool DisplayGameFriendRank(bool isLandScape, string topnId)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkDisplayGameFriendRank", new object[] { isLandScape, topnId }, ref rc);
        return !rc;
    }

    public bool GetContactContent(bool isLandScape, string contactStart, string contactCount)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkGetContactContent", new object[] { isLandScape, contactStart, contactCount }, ref rc);
        return !rc;
    }

    //获取顶级排行榜列表
    public bool GetGlobalRankList(string strTopNID, string StrOrderby)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkGetGlobalRankList", new object[] { strTopNID, StrOrderby }, ref rc);
        return !rc;
    }

    public bool GetRankFriend(string strStart, string strCount, string strTopNID, string strOrderby)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkGetRankFriend", new object[] { strStart, strCount, strTopNID, strOrderby }, ref rc);
        return !rc;
    }


    public bool GetSocialInitInfo()
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSDKGetSocialInitInfo", null, ref rc);
        return !rc;
    }

    public bool InviteFriend(bool isLandScape, string strNick, string strPhone, string strQid, string strSMS)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkInviteFriend", new object[] { isLandScape, strNick, strPhone, strQid, strSMS }, ref rc);
        return !rc;
    }

    public bool InviteFriendBySdk(bool isLandScape, string inviteMsg)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkInviteFriendBySdk", new object[] { isLandScape, inviteMsg }, ref rc);
        return !rc;
    }

    /// <summary>
    /// logoutParams is never read and doSdkLogout gets no arguments, which is why SDK360Manager can
    /// pass null here.
    /// </summary>
    public override bool Logout(SDKLogoutParams logoutParams)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkLogout", null, ref rc);

        return !rc;
    }

    //跳转实名注册界面
    public bool RealNameRegister(bool isLandScape)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkRealNameRegister", new object[] { isLandScape }, ref rc);

        return !rc;
    }

    //isLandScape,是否横屏
    //title,分享标题
    //desc,分享正文
    //pic,分享图片地址
    //uiBG,游戏内的分享界面背景图片
    //icon,游戏内的分享界面右上方的小图片
    public bool Share(bool isLandScape, string title, string desc, string pic, string uiBG, string icon)
    {
        bool rc = false;
        InvokeJavaMethod(false, "doSdkShare", new object[] { isLandScape, title, desc, pic, uiBG, icon }, ref rc);

        return !rc;
    }


    /// <summary>
    /// Sends six profile fields in the order Id, Name, Avatar, Sex, Area, Nick.
    /// </summary>
    public override bool SetUserInfo(SDKUserInfo userInfo)
    {
        SDK360UserInfo tmpInfo = userInfo as SDK360UserInfo;

        bool rc = false;
        InvokeJavaMethod(false, "setUserInfo", new object[] { tmpInfo.Id, tmpInfo.Name, tmpInfo.Avatar, tmpInfo.Sex, tmpInfo.Area, tmpInfo.Nick }, ref rc);
        return !rc;
    }
}
