/*
 * Turns delimited strings from the native login and social layer into result objects, and keeps
 * friend profiles keyed by openId. Awake stores the instance behind Singleton and creates the
 * shared login result, so the parse methods need Awake to have run first. PersonInfoParse fills
 * m_OpenId2PersonInfo. The first query-userinfo event then sends one request for details on every
 * openId collected so far.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

/// <summary>
/// A plain holder that PersonInfoParse fills field by field, by each field's position in a record.
/// </summary>
public class PersonInfo
{
    public string nickName;
    public string openId;
    public string gender;
    public string pictureSmall;
    public string pictureMiddle;
    public string pictureLarge;
    public bool isFriend;
    public float distance;
    public string lang;
    public string country;
}


public class TencentNormalResult : UnityEngine.Object
{
    public EPlatform m_Platform;
    public TencentFlag m_Flag;
    public string m_Description;
}
/// <summary>
/// A single instance, created in Awake, is reused and overwritten by every login parse.
/// </summary>
public class TencentLoginResult : TencentNormalResult
{
    public string openId = string.Empty;
    public string pf = string.Empty;
    public string pfKey = string.Empty;
    public string accessToken = string.Empty;
    public string payToken = string.Empty;
    public string refreshToken = string.Empty;

    /// <summary>
    /// Only the six strings are reset; m_Platform, m_Flag and m_Description keep their last values,
    /// so m_Channel still reports the previous platform.
    /// </summary>
    public void Clear()
    {
        openId = string.Empty;
        pf = string.Empty;
        pfKey = string.Empty;
        accessToken = string.Empty;
        payToken = string.Empty;
        refreshToken = string.Empty;
    }
}

public class TencentPayResult
{
    public PayResult m_PayResult;
    public string m_Description;
    public bool m_NeedReLogin;
    public UInt32 m_SaveNum;
}



[ExecuteInEditMode]
public class TencentUserDataMgr : UIWidgetContainer
{
    /// <summary>
    /// Set in Awake, and the last object to wake wins; Singleton returns null until some instance
    /// has woken.
    /// </summary>
    private static TencentUserDataMgr m_Instance;
    //qq info
    public int zoneid = 1;

    /// <summary>
    /// As a regex, each [|] is a character class for a literal pipe, so this splits on three
    /// consecutive pipes; a bare | would mean an empty alternation instead.
    /// </summary>
    public static string KSPERATOR = "[|][|][|]";
    /// <summary>
    /// Separates whole person records in PersonInfoParse; KSPERATOR then separates the fields
    /// inside each record.
    /// </summary>
    public static string KSPERATORArray = "---";
    public PersonInfo m_PersonInfo = null;
    public TencentLoginResult m_TencentLoginResult;
    public TencentPayResult m_TencentPayResult;
    /// <summary>
    /// Keyed by openId, so a repeated openId replaces the earlier entry. IsFriend checks key
    /// presence only and ignores the isFriend field.
    /// </summary>
    public Dictionary<string, PersonInfo> m_OpenId2PersonInfo = new Dictionary<string, PersonInfo>();
    /// <summary>
    /// A one-shot guard for OnHandleTencentRepQueryUserInfo; nothing in this class sets it back to
    /// false, and Clear leaves it alone.
    /// </summary>
    private bool m_ReqUserIdFromOpenIded = false;
    public static TencentUserDataMgr Singleton()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
        // Created here rather than in a field initializer, so TencentLoginResultInfoParse and
        // ClearLoginInfo depend on Awake having run.
        m_TencentLoginResult = new TencentLoginResult();
    }

    /// <summary>
    /// The order follows dictionary enumeration, which carries no guaranteed ordering.
    /// </summary>
    public List<string> GetOpenIdList()
    {
        List<string> openIds = new List<string>();

        foreach (PersonInfo info in m_OpenId2PersonInfo.Values)
        {
            openIds.Add(info.openId);
        }
        return openIds;
    }

    public bool IsFriend(string vOpenId)
    {
        return m_OpenId2PersonInfo.ContainsKey(vOpenId);
    }
    public EPlatform m_Platform
    {
        get
        {
            return m_TencentLoginResult.m_Platform;
        }
    }
    /// <summary>
    /// Any platform other than Weixin maps to "qq", including an unset default value.
    /// </summary>
    public string m_Channel
    {
        get
        {
            string pf = string.Empty;
            switch (m_TencentLoginResult.m_Platform)
            {
                case EPlatform.ePlatform_QQ:
                    pf = "qq";
                    break;
                case EPlatform.ePlatform_Weixin:
                    pf = "wechat";
                    break;

                default:
                    pf = "qq";
                    break;
            }
            return pf;
        }
    }
    /// <summary>
    /// Empties only the map; m_PersonInfo and the request guard are kept.
    /// </summary>
    public void Clear()
    {
        m_OpenId2PersonInfo.Clear();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Paired with OnDisable so that a disabled object stops receiving the event.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_QUERY_USERINFO, OnHandleTencentRepQueryUserInfo);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_QUERY_USERINFO, OnHandleTencentRepQueryUserInfo);
    }

    public void PersonInfoParse(string vStr)
    {
        // For example, "Ann|||id1---Bob|||id2" yields two records. A trailing "---" adds an empty
        // element, which is skipped below.
        string[] resultArray = Regex.Split(vStr, KSPERATORArray, RegexOptions.Singleline);
        if (resultArray.Length == 0)
        {
            resultArray = new string[] { vStr };
        }
        PersonInfo personInfo = null;
        foreach (string unitStr in resultArray)
        {
            if (string.IsNullOrEmpty(unitStr))
            {
                continue;
            }
            // Fields are assigned by position, e.g. "Ann||||||f" splits to "Ann", "", "f", which
            // gives nickName Ann and gender f.
            string[] resultArrayElement = Regex.Split(unitStr, KSPERATOR, RegexOptions.IgnorePatternWhitespace);
            int index = 0;
            personInfo = new PersonInfo();
            foreach (string s in resultArrayElement)
            {
                // Still advancing index keeps later fields at their own positions when one field
                // is empty.
                if (string.IsNullOrEmpty(s))
                {
                    index++;
                    continue;
                }
                {
                    // Post-increment means the default branch logs the position plus one.
                    switch (index++)
                    {
                        case 0:
                            personInfo.nickName = s;
                            break;
                        case 1:
                            personInfo.openId = s;
                            break;
                        case 2:
                            personInfo.gender = s;
                            break;
                        case 3:
                            personInfo.pictureSmall = s;
                            break;
                        case 4:
                            personInfo.pictureMiddle = s;
                            break;
                        case 5:
                            personInfo.pictureLarge = s;
                            break;
                        case 6:
                            // Only the exact lowercase "true" counts; "True" or "1" gives false.
                            personInfo.isFriend = s == "true" ? true : false;
                            break;
                        case 7:
                            // float.Parse throws on non-numeric text, which stops the parse of
                            // this and all remaining records.
                            personInfo.distance = float.Parse(s);
                            break;
                        case 8:
                            personInfo.lang = s;
                            break;
                        case 9:
                            personInfo.country = s;
                            break;
                        default:
                            LogManager.Log("i:" + index + " haven't handle");
                            break;
                    }
                }
            }
            if (personInfo != null)
            {
                // A record with no openId field leaves the key null, and Dictionary rejects a null
                // key with an exception.
                m_OpenId2PersonInfo[personInfo.openId] = personInfo;
            }
        }
        // m_PersonInfo is updated only when the input has no record separator; with several
        // records, or a trailing "---", it keeps its earlier value.
        if (resultArray.Length == 1)
        {
            m_PersonInfo = personInfo;
        }
        foreach (PersonInfo info in m_OpenId2PersonInfo.Values)
        {
            LogManager.Log("openId:" + info.openId + " name:" + info.nickName);
        }
    }
    public TencentLoginResult TencentLoginResultInfoParse(string vStr)
    {
        // Field order is platform, flag, description, openId, pf, pfKey, accessToken, payToken,
        // refreshToken.
        string[] resultArray = Regex.Split(vStr, KSPERATOR, RegexOptions.Singleline);
        // The length check only logs, and the indexing below still runs; surplus fields are
        // ignored.
        if (resultArray.Length != 9)
        {
            Debug.LogError("resultArray.Length  != 9 :" + vStr);
        }

        // Numeric codes are cast straight to the enums, and int.Parse throws on non-integer text.
        m_TencentLoginResult.m_Platform = (EPlatform)int.Parse(resultArray[0]);
        m_TencentLoginResult.m_Flag = (TencentFlag)int.Parse(resultArray[1]);
        m_TencentLoginResult.m_Description = resultArray[2];

        m_TencentLoginResult.openId = resultArray[3];
        m_TencentLoginResult.pf = resultArray[4];
        m_TencentLoginResult.pfKey = resultArray[5];
        m_TencentLoginResult.accessToken = resultArray[6];
        m_TencentLoginResult.payToken = resultArray[7];
        m_TencentLoginResult.refreshToken = resultArray[8];
        LogManager.Log("m_Platform:" + m_TencentLoginResult.m_Platform + " \nm_Flag:" + m_TencentLoginResult.m_Flag + " \nm_Description:" + m_TencentLoginResult.m_Description + " \nopenId:" + m_TencentLoginResult.openId + " \npf:" + m_TencentLoginResult.pf);
        // This is the shared instance, so a reference kept by a caller changes with the next login
        // parse.
        return m_TencentLoginResult;
    }
    public TencentNormalResult TencentNormalResultInfoParse(string vStr)
    {
        string[] resultArray = Regex.Split(vStr, KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 3)
        {
            Debug.LogError("resultArray.Length  != 3 :" + vStr);
        }
        // Unlike the login and pay parses, each call makes a new object.
        TencentNormalResult normalResult = new TencentNormalResult();

        normalResult.m_Platform = (EPlatform)int.Parse(resultArray[0]);
        normalResult.m_Flag = (TencentFlag)int.Parse(resultArray[1]);
        normalResult.m_Description = resultArray[2];
        LogManager.Log("m_Platform:" + normalResult.m_Platform + " m_Flag:" + normalResult.m_Flag + " m_Description:" + normalResult.m_Description);
        return normalResult;
    }

    public TencentPayResult TencentPayResultInfoParse(string vStr)
    {
        string[] resultArray = Regex.Split(vStr, KSPERATOR, RegexOptions.Singleline);
        if (resultArray.Length != 4)
        {
            Debug.LogError("resultArray.Length  != 4 :" + vStr);
        }
        // Created lazily on the first pay parse, then reused and overwritten.
        if (m_TencentPayResult == null)
        {
            m_TencentPayResult = new TencentPayResult();
        }
        m_TencentPayResult.m_PayResult = (PayResult)int.Parse(resultArray[0]);
        m_TencentPayResult.m_Description = resultArray[1];
        // Any value but "0", such as "1" or "", sets NeedReLogin to true.
        m_TencentPayResult.m_NeedReLogin = resultArray[2] == "0" ? false : true;
        // uint.Parse throws on negative or non-numeric text.
        m_TencentPayResult.m_SaveNum = uint.Parse(resultArray[3]);

        LogManager.Log("m_PayResult:" + m_TencentPayResult.m_PayResult + " m_Description:" + m_TencentPayResult.m_Description + " m_NeedReLogin:" + m_TencentPayResult.m_NeedReLogin + " m_SaveNum:" + m_TencentPayResult.m_SaveNum);
        return m_TencentPayResult;
    }
    public WakeupRet TencentWakeupResultInfoParse(string vStr)
    {
        WakeupRet wakeupRet = new WakeupRet();
        string[] resultArray = Regex.Split(vStr, KSPERATOR, RegexOptions.Singleline);
        // Flag comes before platform here, the reverse of the other parses. Short input returns a
        // WakeupRet with default fields after logging; extra fields are ignored.
        if (resultArray.Length >= 5)
        {
            wakeupRet.flag = (TencentFlag)int.Parse(resultArray[0]);
            wakeupRet.platform = (EPlatform)int.Parse(resultArray[1]);
            wakeupRet.media_tag_name = resultArray[2];
            wakeupRet.open_id = resultArray[3];
            wakeupRet.desc = resultArray[4];
        }
        else
        {
            Debug.LogError("resultArray len:" + resultArray.Length + " < 5");
        }
        return wakeupRet;
    }
    object OnHandleTencentRepQueryUserInfo(object arg)
    {
        LogManager.Log("OnHandleTencentRepQueryUserInfo:" + m_ReqUserIdFromOpenIded);
        // If the map is still empty at the first event, an empty array is sent and the guard
        // blocks any later request.
        if (!m_ReqUserIdFromOpenIded)
        {
            m_ReqUserIdFromOpenIded = true;
            List<string> openIds = GetOpenIdList();
            IxvoNoThirdParty.Singleton().ReqFriendsInfoDetail(ReqFriendsInfoDetailType.ValueAuthorizedFriend, openIds.ToArray());
        }
        return null;
    }
    /// <summary>
    /// Only the token and identity strings are reset; see TencentLoginResult.Clear.
    /// </summary>
    public void ClearLoginInfo()
    {
        m_TencentLoginResult.Clear();
    }
}
