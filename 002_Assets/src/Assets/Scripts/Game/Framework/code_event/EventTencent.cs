/// <summary>
/// Event codes for the Tencent platform layer (QQ and Weixin login, user and friend queries,
/// portraits, payment, notices, APK and YYB downloads, invites, sharing and screenshots). Each is
/// EventFrameWork.TENCENT plus a hex offset, running without gaps from 0x00 to 0x1C. REQ names
/// requests and REP replies.
/// </summary>
public class EventTencent
{
    /// <summary>
    /// Login can be requested from saved local data, via QQ or via Weixin, and the only login reply
    /// code here is REP_LOGIN at 3.
    /// </summary>
    public uint Event_Tencent_REQ_LOGIN_WITH_LOCAL_INFO = EventFrameWork.TENCENT + 0x00000000;	//请求登陆, 使用本地保存的数据登陆
    public uint Event_Tencent_REQ_QQ_LOGIN = EventFrameWork.TENCENT + 0x00000001;
    public uint Event_Tencent_REQ_WEIXIN_LOGIN = EventFrameWork.TENCENT + 0x00000002;
    public uint Event_Tencent_REP_LOGIN = EventFrameWork.TENCENT + 0x00000003;			//登陆回复
    public uint Event_Tencent_REQ_QUERY_ME = EventFrameWork.TENCENT + 0x00000004;		//查询自己的信息
    /// <summary>
    /// Its request, REQ_QUERY_USERINFO, sits later at 9, so a request's offset can be higher than
    /// its reply's.
    /// </summary>
    public uint Event_Tencent_REP_QUERY_USERINFO = EventFrameWork.TENCENT + 0x00000005;		//查询用户信息的回复
    public uint Event_Tencent_REQ_Logout = EventFrameWork.TENCENT + 0x00000006;			//请求登出
    public uint Event_Tencent_REP_FRIENDS_INFO_DETAIL = EventFrameWork.TENCENT + 0x00000007;//回复详细的好友信息
    /// <summary>
    /// Portrait request and reply are at 8 and 0x0A, with the user-info request between them.
    /// </summary>
    public uint Event_Tencent_REQ_LoadingPortrait = EventFrameWork.TENCENT + 0x00000008;//请求下载头像
    public uint Event_Tencent_REQ_QUERY_USERINFO = EventFrameWork.TENCENT + 0x00000009;//请求获得某Openid对应的头像, 昵称
    public uint Event_Tencent_REP_LoadedPortrait = EventFrameWork.TENCENT + 0x0000000A;//回复已经加载头像
    /// <summary>
    /// Payment request and reply form the adjacent pair 0x0B and 0x0C.
    /// </summary>
    public uint Event_Tencent_REQ_Pay = EventFrameWork.TENCENT + 0x0000000B;//请求支付

    public uint Event_Tencent_REP_Pay = EventFrameWork.TENCENT + 0x0000000C;//回复支付成功

    public uint Event_Tencent_SHOW_ALERT_NOTICE = EventFrameWork.TENCENT + 0x0000000D;//弹出通知框
    public uint Event_Tencent_SHOW_SCROLL_NOTICE = EventFrameWork.TENCENT + 0x0000000E;//弹出滚动通知

    public uint Event_Tencent_REQ_UPDATE_APK = EventFrameWork.TENCENT + 0x0000000F;//下载更新APK

    /// <summary>
    /// App and YYB downloads each report progress and state as separate codes: 0x10 and 0x11 for
    /// the app, 0x12 and 0x13 for YYB.
    /// </summary>
    public uint Event_Tencent_DOWNLOAD_APP_PROGRESS_CHANGED = EventFrameWork.TENCENT + 0x00000010;//下载更新Apk

    public uint Event_Tencent_DOWNLOAD_APP_STATE_CHANGED = EventFrameWork.TENCENT + 0x00000011;//下载更新Apk

    public uint Event_Tencent_DOWNLOAD_YYB_PROGRESS_CHANGED = EventFrameWork.TENCENT + 0x00000012;//下载应用宝进度改变

    public uint Event_Tencent_DOWNLOAD_YYB_STATE_CHANGED = EventFrameWork.TENCENT + 0x00000013;//下载应用宝状态改变

    public uint Event_Tencent_UPDATE_CLIENT = EventFrameWork.TENCENT + 0x00000014;//需要更新客户端

    public uint Event_Tencent_INVITE_TO_FRIEND = EventFrameWork.TENCENT + 0x00000015;//邀请好友

    public uint Event_Tencent_INVITE_TO_ZONE = EventFrameWork.TENCENT + 0x00000016;//邀请空间

    /// <summary>
    /// Sharing has a reply code at 0x17 but no request code; the picture and screenshot codes
    /// follow at 0x18 to 0x1B.
    /// </summary>
    public uint Event_Tencent_REP_SHARE = EventFrameWork.TENCENT + 0x00000017;//回复分享成功

    public uint Event_Tencent_SHARE_BIG_PIC_TO_FRIEND = EventFrameWork.TENCENT + 0x00000018;//分享图片到好友

    public uint Event_Tencent_SHARE_BIG_PIC_TO_ZONE = EventFrameWork.TENCENT + 0x00000019;//分享图片到空间

    public uint Event_Tencent_SHARE_SCREEN_SHOT_START = EventFrameWork.TENCENT + 0x0000001A;//开始截屏

    public uint Event_Tencent_SHARE_SCREEN_SHOT_FINISH = EventFrameWork.TENCENT + 0x0000001B;//截屏完成

    /// <summary>
    /// 0x1C is the last offset used, so a new code would take 0x1D.
    /// </summary>
    public uint Event_Tencent_CHANGE_QEQ_PIC_SIZE = EventFrameWork.TENCENT + 0x0000001C;//更改头像尺寸

}
