/*
 * Holds the AppMaster settings read from one XmlElement: version limits, update and crash
 * addresses, the server address, platform ids and share texts. A null element keeps the field
 * initialisers, so the versions read "0" and most strings are empty, while Server_IP stays null.
 * With an element, every field is replaced by its attribute. The getters at the end return the
 * stored values unchanged.
 */
using System.Globalization;
using System.Xml;

/// <summary>
/// AppMaster 配置：客户端版本要求、更新地址、平台信息
/// </summary>
public class DataConfigAppMasterInfo
{
    /// <summary>
    /// These defaults last only without an element; an element lacking the attribute sets an empty
    /// string, not "0".
    /// </summary>
    public string MinClientVersion = "0";
    public string LoginClientVersion = "0";
    public string UpdateURL = string.Empty;
    public string UpdateClientHint = string.Empty;
    public bool UpdateClientByTencent;
    public string Server_IP;
    public int Server_Port;
    public uint PlatformID;
    public uint PlatformID_TENCENT;
    public uint PlatformID_WEIXIN;
    public string PlatformNotifyURI = string.Empty;
    public bool PlatformTouristLogin;
    public string BBSURL = string.Empty;
    public int Crash_Type;
    public string Crash_URL = string.Empty;
    public bool EnabelSendDeviceModel;
    public bool EnableAutoChangeTencentPicRelateToNetwork;
    public string Tecncent_Share_title = string.Empty;
    public string Tecncent_Share_desc = string.Empty;
    public string Tecncent_Share_shareUrl = string.Empty;
    public string Tecncent_Share_imgUrl = string.Empty;
    public float Tecncent_Share_Big_Pic_Quality;

    public DataConfigAppMasterInfo(XmlElement xe)
    {
        if (xe == null)
        {
            return;
        }
        MinClientVersion = xe.GetAttribute("MinClientVersion");
        LoginClientVersion = xe.GetAttribute("LoginClientVersion");
        UpdateURL = xe.GetAttribute("UpdateURL");
        UpdateClientHint = xe.GetAttribute("UpdateClientHint");
        // Only the exact text "1" makes a flag true, so "true" or "2" both give false. The other
        // flags below follow the same rule.
        UpdateClientByTencent = xe.GetAttribute("UpdateClientByTencent") == "1";
        Server_IP = xe.GetAttribute("Server_IP");
        // XmlConvert throws on an empty or non-integer value, so the port, the platform ids and
        // Crash_Type must all be present.
        Server_Port = XmlConvert.ToInt32(xe.GetAttribute("Server_Port"));
        PlatformID = XmlConvert.ToUInt32(xe.GetAttribute("PlatformID"));
        PlatformID_TENCENT = XmlConvert.ToUInt32(xe.GetAttribute("PlatformID_TENCENT"));
        PlatformID_WEIXIN = XmlConvert.ToUInt32(xe.GetAttribute("PlatformID_WEIXIN"));
        PlatformNotifyURI = xe.GetAttribute("PlatformNotifyURI");
        PlatformTouristLogin = xe.GetAttribute("PlatformTouristLogin") == "1";
        BBSURL = xe.GetAttribute("BBSURL");
        Crash_Type = XmlConvert.ToInt32(xe.GetAttribute("Crash_Type"));
        Crash_URL = xe.GetAttribute("Crash_URL");
        EnabelSendDeviceModel = xe.GetAttribute("EnabelSendDeviceModel") == "1";
        EnableAutoChangeTencentPicRelateToNetwork = xe.GetAttribute("EnableAutoChangeTencentPicRelateToNetwork") == "1";
        Tecncent_Share_title = xe.GetAttribute("Tecncent_Share_title");
        Tecncent_Share_desc = xe.GetAttribute("Tecncent_Share_desc");
        Tecncent_Share_shareUrl = xe.GetAttribute("Tecncent_Share_shareUrl");
        Tecncent_Share_imgUrl = xe.GetAttribute("Tecncent_Share_imgUrl");
        // The invariant culture means '.' is the decimal point on every device; an empty attribute
        // throws here too.
        Tecncent_Share_Big_Pic_Quality = float.Parse(xe.GetAttribute("Tecncent_Share_Big_Pic_Quality"), CultureInfo.InvariantCulture);
    }

    public uint GetPlatformID() { return PlatformID; }
    public string GetPlatformNotifyURI() { return PlatformNotifyURI; }
    public bool GetPlatformTouristLogin() { return PlatformTouristLogin; }
    /// <summary>
    /// Returns the BBSURL field under a URI-style name.
    /// </summary>
    public string GetPlatformBBSURI() { return BBSURL; }
}
