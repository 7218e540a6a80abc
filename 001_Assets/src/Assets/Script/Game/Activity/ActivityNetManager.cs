/*
 * Turns each activity action into a request message from zenvodor.protocol.c2ss and hands it to
 * SendEvent under a web message id, leaving replies to handlers elsewhere. Instance is assigned in
 * the constructor, so it holds the most recently constructed object.
 */
using UnityEngine;
using static zenvodor.protocol.c2ss;

/// <summary>
/// 活动网络控制器
/// </summary>
public class ActivityNetManager : DataUserBase {
    public ActivityNetManager() {
        m_instance = this;
    }

    private static ActivityNetManager m_instance = null;
    public static ActivityNetManager Instance { get { return m_instance; } }

    /// <summary>
    /// 购买金砖
    /// </summary>
    public void ReqAwardCostGift( ) {
        //金砖过期货币保护
        zenvodor.protocol.c2ss.ReqAwardCostGift data = new zenvodor.protocol.c2ss.ReqAwardCostGift();
        SendEvent( GameEvent.WebEvent.kMSGIDX_REQ_AWACD_COST_GIFT, data );
    }

    /// <summary>
    /// 红包豪礼
    /// </summary>
    public void ReqReceiveVipCardReward( ) {
        ReqReceiveVipCardReward data = new ReqReceiveVipCardReward();
        SendEvent( GameEvent.WebEvent.kMSGIDX_REQ_RECEIVE_VIP_CARD_REWARD, data );
    }

    /// <summary>
    /// 签到和领取在线奖励请求
    /// </summary>
    public void ReqOnlineReceiveAwards( ) {
        zenvodor.protocol.c2ss.ReqOnlineReceiveAwards data = new zenvodor.protocol.c2ss.ReqOnlineReceiveAwards();
        // Marks the request as an online award, the same type that ActivityDataManager's
        // OnHandleOnlineAwardsInfo checks on the reply.
        data.online_type = zenvodor.app.award.OnlineType.kOnlineAward;
        SendEvent( GameEvent.WebEvent.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, data );
    }

    //兑换码
    public void ReqDrawCodeAward( string code ) {
        zenvodor.protocol.c2ss.ReqActiveCodePrize data = new zenvodor.protocol.c2ss.ReqActiveCodePrize();
        // The code is sent with codeLen set to the configured activation-code limit rather than
        // the string's own length.
        data.code = code;
        data.codeLen = DataConfigGame.activationCodeLimit;
        SendEvent( GameEvent.WebEvent.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, data );
    }
}
