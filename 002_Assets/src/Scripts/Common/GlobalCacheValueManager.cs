/*
 * Keeps login, connection and per-platform token values for the running session in public static
 * fields that any code can read or overwrite. Nothing here is saved, so every field returns to its
 * initialiser on the next launch.
 */
using static zenvodor.protocol.c2ss;

public class GlobalCacheValueManager
{
    public static uint MainUISceneId = 1000;
    public static string account;
    public static string ip;
    /// <summary>
    /// Stays 0 until login code assigns a port; the string fields start as null.
    /// </summary>
    public static uint port = 0;
    public static string token;
    public static int state = 0;

    public static string gameCheck;          /// 游戏检测信息
    public static string hash;               /// 游戏检测信息
    /// <summary>
    /// Starts as a message ID from GameEvent.WebEvent. Because it is a mutable static, it can be
    /// pointed at another ID at runtime.
    /// </summary>
    public static uint SceneLoadedFinishProtocol = GameEvent.WebEvent.kMSGIDX_REP_CD_TIME_LIST;
    public static bool isGreenHandCheck = false;

    public static string userId;
    public static string userName;
    public static string password;
    public static string serverRealmID;
    public static bool isUsePortal = false;     // portal: client
    public static bool isTempAccount = false;     // 是否临时账号登录 true:游客登录

    public static float m_LastConnectTime = 0;
    /// <summary>
    /// Both stay null until assigned, so readers have to handle null.
    /// </summary>
    public static ReqTransfer m_LastReqTransfer = null;
    public static object m_LastDataLevelSendInfo = null;


    public static string PPToken_Key;
    public static string Token_Key360;
    public static string Token_keyBaidu;
    public static string UID_Key360;
    public static string UID_KeyBaidu;
    public static string CUR_BILL_NO;
    public static string Token_KeyXiaomi;
    public static string UID_KeyXiaomi;
    public static string Token_Vivo;
    public static string Token_Anzhi;
    public static string UID_Anzhi;
    public static string OpenID_Coolpad;
    public static string Auth_KeyCoolpad;
    public static string Token_KeyCoolpad;
    public static string Token_Oppo;
    public static string Token_Lenovo;
    public static string Token_keyUC;
    public static string Token_keyHuawei;
    public static string UID_Amigo;
    public static string Token_keyAmigo;
    public static string Token_keyWDJ;
    public static string UID_WDJ;
    public static string Token_keyBelravel;
    public static string UID_Belravel;
}
