/*
 * Saves client settings in Unity's PlayerPrefs, with one static setter and one getter per setting.
 * Each getter passes a fallback, which PlayerPrefs returns while the key has never been written,
 * so first-run behaviour comes from those defaults. Booleans are stored as the ints 1 and 0, both
 * by the private SetBool and GetBool and by the generic SetValue and GetValue, so either path
 * reads what the other wrote. The client version is the exception: it lives only in a static field
 * and is never written to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Text;

public class GlobalValueManager
{
    /// <summary>
    /// Each key string is the name PlayerPrefs stores the value under. If a string changes, values
    /// already saved can no longer be reached, and the getters fall back to their defaults.
    /// </summary>
    public const string CONFIGURE_IP = "CONFIGURE_IP";
    public const string CONFIGURE_PORT = "CONFIGURE_PORT";
    //开发人员请保证版本遵循：app大版本号，资源小版本号 的格式 如 1.1 1.2 1.3......2.3 ，严禁大版本出现小数，小版本超过（以0开始）9个数，即 1.10 以上错误
    public static string S_ClientVersion = "2.0";
    public const string CONFIGURE_VERSION = "CONFIGURE_VERSION";

    public const string CONFIGURE_ACCOUNT = "CONFIGURE_ACCOUNT";
    public const string CONFIGURE_PSW = "CONFIGURE_PSW";
    public const string CONFIGURE_CONNECT = "CONFIGURE_CONNECT";

    //音效
    public const string CONFIGURE_EFFECTVOLUME = "CONFIGURE_EFFECTVOLUME";
    public const string CONFIGURE_BACKGROUND = "CONFIGURE_BACKGROUND";
    public const string CONFIGURE_SOUND_TOTAL = "CONFIGURE_SOUND_TOTAL";
    public const string CONFIGURE_SOUND = "CONFIGURE_SOUND";
    public const string CONFIGURE_SOUND_EFFECT = "CONFIGURE_SOUND_EFFECT";
    public const string CONFIGURE_VOICE_ENABLE = "CONFIGURE_VOICE_ENABLE";
    //战斗
    public const string CONFIGURE_AUTO_FIRE_ENABLE = "CONFIGURE_AUTO_FIRE_ENABLE";
    public const string CONFIGURE_VISIBLE_CONTROL_ENABLE = "CONFIGURE_VISIBLE_CONTROL_ENABLE";
    
    public const string CONFIGURE_TENCENT_LOGIN_SUCCESS = "CONFIGURE_TENCENT_LOGIN_SUCCESS";
    public const string CONFIGURE_GREENHAND_OPEN = "CONFIGURE_GREENHAND_OPEN";

    public const string CONFIGURE_GLOBAL_QUALITY = "CONFIGURE_GLOBAL_QUALITY";
    public static bool IsStartGreenHand = false;

    /// <summary>
    /// Stored as an int rather than a bool. GetIsEnableOtherControl returns -1 when nothing has
    /// been saved, so callers can tell an unset choice apart from index 0.
    /// </summary>
    public const string CONFIGURE_CONTROL_INDEX = "CONFIGURE_CONTROL_INDEX";								// 玩家可控制玩家是否开启体感加速
    public const string CONFIGHT_UI_CONTROL_BUTTON = "CONFIGHT_UI_CONTROL_BUTTON";							// 玩家是否打开单机操作切换
    public const string CONFIGURE_GAME_ARROW = "CONFIGURE_GAME_ARROW";										// 行车线
    public const string CONFIGURE_UPLOAD_ERROR = "CONFIGURE_UPLOAD_ERROR";									// 是否上传错误日志
    public const string CONFIGURE_TOURIST_LOGIN = "CONFIGURE_TOURIST_LOGIN";								// 是否游客登录
    public const string CONFIGURE_CARRER_HINT	= "CONFIGURE_CARRER_HINT";									// 生涯教程提示
    public const string CONFIGURE_BAIDU_LOGIN_ACCOUNT = "CONFIGURE_BAIDU_LOGIN_ACCOUNT";

    /// <summary>
    /// These are the fallbacks the volume getters return when no value has been saved. The setters
    /// store whatever float they are given, without clamping.
    /// </summary>
    public const float DefaultBackgroundVolume = 0.5f;
    public const float DefaultEffectVolume = 1f;
    public const float DefaultTotalVolume = 1f;
    /// <summary>
    /// 设置远程IP，端口，资源文件版本号
    /// </summary>
    public static void SetIP( string vIP ) { PlayerPrefs.SetString( CONFIGURE_IP , vIP );}
    public static void SetPort( int vPort ) {PlayerPrefs.SetInt(CONFIGURE_PORT, vPort);}
    public static void SetResourcesVersion(string vVersion) { LogManager.Log("SetResourcesVersion:" + vVersion); PlayerPrefs.SetString(CONFIGURE_VERSION, vVersion); }

    /// <summary>
    /// 设置默认账号，默认密码
    /// </summary>
    public static void SetAccount( string vAccount ) { PlayerPrefs.SetString(CONFIGURE_ACCOUNT, vAccount); }
    public static void SetPSW( string vPSW ) {PlayerPrefs.SetString(CONFIGURE_PSW, vPSW);}
    public static void SetConnect(bool vConnect) { SetBool(CONFIGURE_CONNECT, vConnect); }

    //设置音量
    public static void SetEffectVolume( float vVolume ) { PlayerPrefs.SetFloat(CONFIGURE_SOUND_EFFECT, vVolume); }
    public static void SetBackgroundVolume(float vVolume) { PlayerPrefs.SetFloat(CONFIGURE_BACKGROUND, vVolume); }
    public static void SetTotalVolume( float vVolume ) {PlayerPrefs.SetFloat(CONFIGURE_SOUND_TOTAL, vVolume);}

    public static void SetTencentLoginSuccess(bool vSuccess) { SetBool(CONFIGURE_TENCENT_LOGIN_SUCCESS, vSuccess); }
    public static void SetGreenHandOpen(bool vOpen) { SetBool(CONFIGURE_GREENHAND_OPEN,vOpen); }
    public static void SetGlobalQuality(int level) { PlayerPrefs.SetInt(CONFIGURE_GLOBAL_QUALITY, level); }
    public static void SetIsEnableArrow(bool IsEnable) { SetBool(CONFIGURE_GAME_ARROW, IsEnable); }
    public static void SetIsClickControl(bool IsClick) { SetBool(CONFIGHT_UI_CONTROL_BUTTON, IsClick); }
    /// <summary>
    /// The two login-type constants give eLoginType its values, so (int)eLoginType.eTourist is 2.
    /// SetLoginType and GetLoginType pass these as plain ints, and 0 (eNone) comes back when
    /// nothing has been saved.
    /// </summary>
    public const int kLoginType_Formal = 1, kLoginType_Tourist = 2;  public enum eLoginType { eNone = 0, e360Login = kLoginType_Formal, eTourist = kLoginType_Tourist }
    public static int GetLoginType() { return PlayerPrefs.GetInt(CONFIGURE_TOURIST_LOGIN, 0); }
    public static void SetLoginType(int TargetType) { PlayerPrefs.SetInt(CONFIGURE_TOURIST_LOGIN, TargetType); }
    public static void SetIsEnableOtherControl(int ControlIndex) { PlayerPrefs.SetInt(CONFIGURE_CONTROL_INDEX, ControlIndex); }
    /// <summary>
    /// Each hint index gets its own key by appending the index, so HintIndex 3 uses
    /// CONFIGURE_CARRER_HINT3. GetIsEnableCareerHint builds the same key and returns false for any
    /// index that was never set.
    /// </summary>
    public static void SetIsEnableCareerHint(int HintIndex ,bool IsEnable) { SetBool(CONFIGURE_CARRER_HINT + HintIndex.ToString(),IsEnable); }
    public static void SetIsUploadError(bool IsEnable) { SetBool(CONFIGURE_UPLOAD_ERROR, IsEnable); }
    public static void SetLoginAccountID(int ID) { PlayerPrefs.SetInt(CONFIGURE_BAIDU_LOGIN_ACCOUNT, ID); }

    
    public static int GetLoginAccountID() { return PlayerPrefs.GetInt(CONFIGURE_BAIDU_LOGIN_ACCOUNT, 0); }
    public static bool GetIsEnableCareerHint(int HintIndex) { return GetBool(CONFIGURE_CARRER_HINT + HintIndex.ToString(), false); }

    /// <summary>
    /// Falls back to a built-in address, as GetPort does to a built-in port, until SetIP and
    /// SetPort have stored values.
    /// </summary>
    public static string GetIP() { return PlayerPrefs.GetString(CONFIGURE_IP, "203.0.113.10");}
    public static int GetPort() { return PlayerPrefs.GetInt(CONFIGURE_PORT, 6666);}
    /// <summary>
    /// Returns "0.1" until SetResourcesVersion has run at least once on the device.
    /// </summary>
    public static string GetResourcesVersion() { return PlayerPrefs.GetString(CONFIGURE_VERSION, "0.1"); }
    /// <summary>
    /// Only replaces the static field, so the value lasts for the current run and the next launch
    /// starts again from the initialiser.
    /// </summary>
    public static void SetClientVersion(string vStr) { LogManager.Log("<color=yellow>SetClientVersion:" + vStr + "</color>"); S_ClientVersion = vStr; }
    public static string GetClientVersion() { return S_ClientVersion;}
    /// <summary>
    /// A missing account and a stored "0" are both treated as no account. A name is then made with
    /// Random.Range(2, 1000), whose int upper bound is exclusive, giving test2 to test999. The name
    /// is not saved, so each call can return a different one.
    /// </summary>
    public static string GetAccount() { string _tData = PlayerPrefs.GetString(CONFIGURE_ACCOUNT, "0"); if (_tData == "0") { _tData = "test" + UnityEngine.Random.Range(2, 1000); } return _tData; }
    public static string GetPSW() { return PlayerPrefs.GetString(CONFIGURE_PSW, "1"); }
    public static bool GetConnect() { return GetBool(CONFIGURE_CONNECT, true); }

    public static int GetGlobalQuality() {return PlayerPrefs.GetInt(CONFIGURE_GLOBAL_QUALITY, (int)GlobalConst.EQuality.high);}
    public static float GetEffectVolume() { return PlayerPrefs.GetFloat(CONFIGURE_SOUND_EFFECT, DefaultEffectVolume); }
    public static float GetBackgroundVolume() { return PlayerPrefs.GetFloat(CONFIGURE_BACKGROUND, DefaultBackgroundVolume); }
    public static float GetTotalVolume() { return PlayerPrefs.GetFloat(CONFIGURE_SOUND_TOTAL, DefaultTotalVolume); }
    public static bool GetTencentLoginSuccess() { return GetBool(CONFIGURE_TENCENT_LOGIN_SUCCESS, false); }
    /// <summary>
    /// On first run the green-hand and arrow settings read true, while click control and error
    /// upload read false.
    /// </summary>
    public static bool GetGreenHandOpen() { return GetBool(CONFIGURE_GREENHAND_OPEN, true); }
    public static bool GetIsClickControl() { return GetBool(CONFIGHT_UI_CONTROL_BUTTON, false); }
    public static bool GetIsEnableArrow() { return GetBool(CONFIGURE_GAME_ARROW, true); }
    public static bool GetIsUploadError() { return GetBool(CONFIGURE_UPLOAD_ERROR, false); }
    public static int GetIsEnableOtherControl() { return PlayerPrefs.GetInt(CONFIGURE_CONTROL_INDEX, -1); }
	
    /// <summary>
    /// Chooses the PlayerPrefs call from the runtime type of value, so a null value throws at
    /// GetType. Any type other than int, string, float or bool only logs an error and saves
    /// nothing.
    /// </summary>
    public static void SetValue<T>( string key,T value )
    {
        if (value.GetType() == typeof(int))
        {
            PlayerPrefs.SetInt(key, (int)(object)value);
        }
        else if (value.GetType() == typeof(string))
        {
            PlayerPrefs.SetString(key, (string)(object)value);
        }
        else if (value.GetType() == typeof(float))
        {
            PlayerPrefs.SetFloat(key, (float)(object)value);
        }
        else if (value.GetType() == typeof(bool))
        {
            PlayerPrefs.SetInt(key, ((bool)(object)value) ? 1 : 0);
        }
        else
        {
            Debug.LogError("SetValue : type error");
        }
    }

    /// <summary>
    /// Unlike SetValue, this branches on the type argument T, not on the runtime type of the
    /// default. For example, GetValue&lt;int&gt;(key, 5) reads an int with 5 as the fallback.
    /// </summary>
    public static T GetValue<T>( string key, T defaultVaule )
    {
        if (typeof(T) == typeof(int))
		{
			return (T)(object)PlayerPrefs.GetInt(key, (int)(object)defaultVaule);
		}
        else if (typeof(T) == typeof(string))
        {
            return (T)(object)PlayerPrefs.GetString(key, (string)(object)defaultVaule);
        }
        else if (typeof(T) == typeof(float))
        {
            return (T)(object)PlayerPrefs.GetFloat(key, (float)(object)defaultVaule);
        }
        else if (typeof(T) == typeof(bool))
        {
            // Only a stored 1 reads as true; 0 or any other int, such as 2, reads as false.
            return (T)(object)(PlayerPrefs.GetInt(key, ((bool)(object)defaultVaule) ? 1 : 0) == 1 ? true : false);
        }
        else
        {
            Debug.LogError("GetValue : type error");
        }
		
		return (T)(object)0;
    }

    private static void SetBool(string Configure, bool Value)
    {
        PlayerPrefs.SetInt(Configure, Value ? 1 : 0);
    }
    private static bool GetBool(string Configure, bool DefaultValue = false)
    {       
        return PlayerPrefs.GetInt( Configure, DefaultValue ? 1 : 0) == 1 ? true : false;
    }
}
