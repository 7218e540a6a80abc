/*
 * Talks to the portal server for social-platform data: it fetches profile details for batches of
 * ids and reports payments. Profile requests go out as HTTP GETs through HttpRequest.
 * _ReqFriendsInfoDetailCB parses the XML reply into m_UserId2TencentUserInfoDetail, puts friends
 * into a second dictionary, and broadcasts the whole cache with
 * Event_Tencent_REP_FRIENDS_INFO_DETAIL. That event is how callers of GetFriendInfoDetail receive
 * data later. Payment notices sign their query string with MD5 and show a UI tip with the server's
 * result. Login values are read from TencentUserDataMgr on every request.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


/// <summary>
/// One profile entry built from a friendInfoDetails child node; m_IsFriend comes from the local
/// friend check, not from the reply.
/// </summary>
[Serializable]
public class TencentUserInfoDetail
{
    public uint m_UserId;
    public string m_OpendId;
    public string m_PictrueUrl;
    public string m_NickName;
    public EPlatform m_Platform;
    public Sex m_Sex;
    public bool m_IsFriend;
}

public class IxvoNo_Tencent : IxvoNo_Base
{
    /// <summary>
    /// Sent as the flag parameter; the change event can set it, but ReqFriendsInfoDetail overwrites
    /// it from network state on every request.
    /// </summary>
    public TencentPicSizeFlag m_TencentPicSizeFlag = TencentPicSizeFlag.BicPic;
    public Dictionary<uint,TencentUserInfoDetail> m_UserId2TencentUserInfoDetail = new Dictionary<uint, TencentUserInfoDetail>();
    public Dictionary<uint, TencentUserInfoDetail> m_UserId2TencentFriendInfoDetail = new Dictionary<uint, TencentUserInfoDetail>();
    /// <summary>
    /// Holds the isReload argument of the most recent ReqTencentPayNoticeServer call, which its
    /// callback reads.
    /// </summary>
    private bool m_isReload;

    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.EventTencent.Event_Tencent_CHANGE_QEQ_PIC_SIZE, new RegistFunction(this.OnHandleChangeReqPicSize));
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_CHANGE_QEQ_PIC_SIZE, new RegistFunction(this.OnHandleChangeReqPicSize));
    }

    private object OnHandleChangeReqPicSize(object arg)
    {
		m_TencentPicSizeFlag = (TencentPicSizeFlag)arg;
        LogManager.Log("Req Tencent Pic Size Change to:" + m_TencentPicSizeFlag);
        return null;
    }

    /// <summary>
    /// Linear scan over the cached values, returning false on an empty cache.
    /// </summary>
    public bool ContainsOpenid(string vOpenId)
    {

        foreach (TencentUserInfoDetail detail in m_UserId2TencentUserInfoDetail.Values)
        {
            if (detail.m_OpendId == vOpenId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps the lookup type to the idPro query value, and any unlisted type falls back to the same
    /// value as ByCharId.
    /// </summary>
    private string idProByType(ReqFriendsInfoDetailType vType)
    {
        switch (vType)
        {
            case ReqFriendsInfoDetailType.ByUserId:
                return "1";

            case ReqFriendsInfoDetailType.ByOpendId:
                return "2";

            case ReqFriendsInfoDetailType.ByCharId:
                return "3";

            default:
                return "3";
        }
    }

    /// <summary>
    /// Returns the cached entry, or returns null and starts a fetch; the data arrives later through
    /// the reply event rather than from this call.
    /// </summary>
    public TencentUserInfoDetail GetFriendInfoDetail(uint userId)
    {
        TencentUserInfoDetail cInfoDetail = null;
        if (!m_UserId2TencentUserInfoDetail.TryGetValue(userId, out cInfoDetail))
        {

            Debug.Log("GetFriendInfoDetail:" + userId);
            ReqFriendsInfoDetail(ReqFriendsInfoDetailType.ByCharId, userId);


        }
        return cInfoDetail;
    }

    public void ReqFriendsInfoDetail(ReqFriendsInfoDetailType vType, params uint[] userIdArray)
    {

        List<uint> mUserIdList;
        // Only char-id lookups are filtered against the cache here, by key; other types pass every
        // id through, and the string overload filters open ids.
        if (vType == ReqFriendsInfoDetailType.ByCharId)
        {
            mUserIdList = new List<uint>();
            foreach (uint userId in userIdArray)
            {
                if (!m_UserId2TencentUserInfoDetail.ContainsKey(userId))
                {
                    mUserIdList.Add(userId);
                }
            }
        }
        else
        {
            mUserIdList = new List<uint>(userIdArray);
        }

        string[] userIdStrArray = new string[mUserIdList.Count];
        for (int i = 0; i < mUserIdList.Count; i++)
        {
            userIdStrArray[i] = mUserIdList[i].ToString();
        }
        ReqFriendsInfoDetail(vType, userIdStrArray);
    }

    public void ReqFriendsInfoDetail(ReqFriendsInfoDetailType vType, params string[] userIdArray)
    {


        // Small pictures are requested only on a mobile carrier connection with the config switch
        // on; any other reachability uses big pictures.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            if (DataConfigAppMaster.Singleton().m_Info.EnableAutoChangeTencentPicRelateToNetwork)
            {
                m_TencentPicSizeFlag = TencentPicSizeFlag.SmallPic;
            }
            else
            {
                m_TencentPicSizeFlag = TencentPicSizeFlag.BicPic;
            }
        }
        else
        {
            m_TencentPicSizeFlag = TencentPicSizeFlag.BicPic;
        }

        LogManager.Log("ReqFriendsInfoDetail");
        List<string> mUserIdList;
        if (vType == ReqFriendsInfoDetailType.ByOpendId)
        {
            mUserIdList = new List<string>();
            foreach (string userId in userIdArray)
            {
                if (!this.ContainsOpenid(userId))
                {
                    mUserIdList.Add(userId);
                }
            }
        }
        else
        {
            mUserIdList = new List<string>(userIdArray);
        }
        // When nothing is left to fetch (all cached, or no ids given), the reply event fires at
        // once with the cache and no request is sent.
        if (mUserIdList.Count == 0)
        {
            SendEvent(GameEvent.EventTencent.Event_Tencent_REP_FRIENDS_INFO_DETAIL, this.m_UserId2TencentUserInfoDetail);
            return;
        }
        // Ids are joined with ';', so ["12","34","56"] becomes "12;34;56".
        string ids = string.Empty;
        ids += string.Empty + mUserIdList[0];
        for (int i = 1; i < mUserIdList.Count; i++)
        {

            ids += ";" + mUserIdList[i];
        }

        string PT = IxvoNoDef.GetPlatform().ToString();
        
        // Placeholders {6} and {8} both carry the platform name, and the openkey is the login
        // access token.
        string info_detail_url = string.Format("{0}/pp/tencent/FriendsInfoDetailServer?channel={1}&openid={2}&openkey={3}&charids={4}&gameName={5}&platform={6}&idPro={7}&platform={8}&flag={9}", 
                                               mPortalURL, TencentUserDataMgr.Singleton().m_Channel, TencentUserDataMgr.Singleton().m_TencentLoginResult.openId, TencentUserDataMgr.Singleton().m_TencentLoginResult.accessToken,
                                               ids, GlobalConst.gameName, IxvoNoDef.GetPlatform(), idProByType(vType),PT,(int)m_TencentPicSizeFlag);
        HttpRequest.Singleton().GET(info_detail_url, _ReqFriendsInfoDetailCB);

    }

    private void _ReqFriendsInfoDetailCB(string url, string error, string reply, object userData)
    {
        // On a transport error or empty body the reply event is not sent, so listeners waiting for
        // it get nothing.
        if (error != null || reply == string.Empty)
        {
            Debug.LogError("Register encounter error:" + error);
            return;
        }

        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.LoadXml(reply);
        LogManager.Log(xmlDoc.OuterXml);
        XmlNode response = xmlDoc.SelectSingleNode("response");
        XmlElement responseElement = (XmlElement)response;
        int ret = XmlConvert.ToInt32(responseElement.GetAttribute("ret"));
        // A nonzero ret also returns without sending the event.
        if (ret != 0)
        {
            return;
        }

        XmlNode friendInfoDetailsNode = response.SelectSingleNode("friendInfoDetails");
        XmlNodeList nodeList = friendInfoDetailsNode.ChildNodes;
        foreach (XmlNode node in nodeList)
        {


            XmlElement element = (XmlElement)node;
            TencentUserInfoDetail cDetail = new TencentUserInfoDetail();
            cDetail.m_UserId = XmlConvert.ToUInt32(element.GetAttribute("userUid"));
            cDetail.m_PictrueUrl = element.GetAttribute("pictureUrl");

            // Entries without an openId are dropped and never cached, so a later request for that
            // id goes out again.
            if (element.HasAttribute("openId"))
                cDetail.m_OpendId = element.GetAttribute("openId");
            else
                continue;

            cDetail.m_NickName = element.GetAttribute("nickName");
            string channel = element.GetAttribute("channel");
            // Unrecognised channels are treated the same as "qq".
            if (channel == "qq")
            {
                cDetail.m_Platform = EPlatform.ePlatform_QQ;
            }
            else if (channel == "wechat")
            {
                cDetail.m_Platform = EPlatform.ePlatform_Weixin;
            }
            else
            {
                cDetail.m_Platform = EPlatform.ePlatform_QQ;
            }
                
            
            cDetail.m_Sex = (Sex)XmlConvert.ToInt32(element.GetAttribute("sex"));


            cDetail.m_IsFriend = TencentUserDataMgr.Singleton().IsFriend(cDetail.m_OpendId);
            // Friends are also stored in the friend dictionary; both dictionaries are keyed by
            // user id, so a repeat reply overwrites the older entry.
            if (cDetail.m_IsFriend)
            {
                m_UserId2TencentFriendInfoDetail[cDetail.m_UserId] = cDetail;
            }

            m_UserId2TencentUserInfoDetail[cDetail.m_UserId] = cDetail;
        }

        SendEvent(GameEvent.EventTencent.Event_Tencent_REP_FRIENDS_INFO_DETAIL, m_UserId2TencentUserInfoDetail);
    }

    /// <summary>
    /// Only the QQ platform supplies a pay token, and other platforms send an empty paytoken.
    /// </summary>
    private string m_PayToken
    {
        get
        {
            string token = string.Empty;
            if (TencentUserDataMgr.Singleton().m_Platform == EPlatform.ePlatform_QQ)
            {
                token = TencentUserDataMgr.Singleton().m_TencentLoginResult.payToken;
            }
            return token;
        }
    }

    /// <summary>
    /// Sends vSaveNum as amt to the balance endpoint; the reply is only logged.
    /// </summary>
    public void ReqTencentSDKPurchaseSuccess(uint vSaveNum)
    {
        string PT = IxvoNoDef.GetPlatform().ToString();
        string info_detail_url = string.Format("{0}/pp/tencent/TencentGetBalanceServer?openid={1}&openkey={2}&paytoken={3}&pf={4}&pfkey={5}&zoneid={6}&amt={7}&channel={8}&platform={9}",
                                               mPortalURL, TencentUserDataMgr.Singleton().m_TencentLoginResult.openId, TencentUserDataMgr.Singleton().m_TencentLoginResult.accessToken,
                                               m_PayToken, TencentUserDataMgr.Singleton().m_TencentLoginResult.pf, TencentUserDataMgr.Singleton().m_TencentLoginResult.pfKey, TencentUserDataMgr.Singleton().zoneid, 
                                               vSaveNum, TencentUserDataMgr.Singleton().m_Channel,PT);

        HttpRequest.Singleton().GET(info_detail_url, _ReqTencentSDKPurchaseSuccessCB);
    }

    private void _ReqTencentSDKPurchaseSuccessCB(string url, string error, string reply, object userData)
    {
        if (error != null || reply == string.Empty)
        {
            Debug.LogError("Register encounter error:" + error);
            return;
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(reply);
        Debug.Log(xmlDoc.OuterXml);
    }

	public void ReqTencentPayNoticeServer(uint vSaveNum, bool isReload = false)
	{
        m_isReload = isReload;
        string timesStamp = this.GetServerTimeStamp();
		uint characterId = DataUserManager.Singleton().GetUserInfo().ID;
        string PT = IxvoNoDef.GetPlatform().ToString(); ;
		
		string serverKey = "SIGN_KEY_PLACEHOLDER";
		// Fields are concatenated in alphabetical key order and without URL encoding; the sign
		// covers this exact text, so reordering or changing any field changes the sign.
		string data = "accountId=" + characterId + "&amt=" + vSaveNum + "&billno=" + ShopDataManager.CUR_TENCENT_BILL_NO + "&channel=" + TencentUserDataMgr.Singleton().m_Channel 
						+ "&openid=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.openId + "&openkey=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.accessToken + "&paytoken=" + m_PayToken
						+ "&pf=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.pf + "&pfkey=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.pfKey + "&platform=" + PT +
						"&timestamp=" + timesStamp + "&zoneid=" + TencentUserDataMgr.Singleton().zoneid;
		// The same text with serverKey appended directly after the zoneid value and no separator;
		// it is hashed with MD5, and only the hash goes into the URL.
		string dataWithSerectKey = "accountId=" + characterId + "&amt=" + vSaveNum + "&billno=" + ShopDataManager.CUR_TENCENT_BILL_NO + "&channel=" + TencentUserDataMgr.Singleton().m_Channel 
						+ "&openid=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.openId + "&openkey=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.accessToken + "&paytoken=" + m_PayToken
						+ "&pf=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.pf + "&pfkey=" + TencentUserDataMgr.Singleton().m_TencentLoginResult.pfKey + "&platform=" + PT +
						"&timestamp=" + timesStamp + "&zoneid=" + TencentUserDataMgr.Singleton().zoneid + serverKey;

		string url = mPortalURL + "/pp/tencent/TencentPayNoticeServer?" +
						data +
						"&sign=" + TextEncode.Convert.MD5ByString(dataWithSerectKey);
		
		HttpRequest.Singleton().GET(url,_ReqTencentPayNoticeServerCB);
    }

    void _ReqTencentPayNoticeServerCB(string url, string error, string reply, object userData)
    {
        if (error != null || reply == string.Empty)
        {
            Debug.LogError("Register encounter error:" + error);
            return;
        }
		
		// The stored bill record is cleared for any non-empty reply before ret is checked, so a
		// failing ret clears it too.
		ShopDataManager.removeCurChargeBillRacord();

        // Reload calls end here without showing a tip.
        if (m_isReload)
            return;

        XmlDocument xmlDoc = new XmlDocument();

        xmlDoc.LoadXml(reply);
        LogManager.Log(xmlDoc.OuterXml);
        XmlNode response = xmlDoc.SelectSingleNode("response");
        XmlElement responseElement = (XmlElement)response;
        int ret = XmlConvert.ToInt32(responseElement.GetAttribute("ret"));
        if (ret != 0)
        {
            // A nonzero ret shows the server's msg with a submit button, while success shows the
            // localized TENCENT_7 text with an OK button.
            string msg = responseElement.GetAttribute("msg");

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), msg, new string[] { Localization.Get("UITIP_SUBMIT") }));
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("TENCENT_7"), new string[] { Localization.Get("UITIP_OK") }));
        }
    }
}
