/*
 * Builds friend-system request messages and sends each one to the server as a web event. Adding
 * and removing a friend share one operator request that wraps a single char_id. The detail,
 * search, energy-gift and city-change requests each send their own message type. Name and portrait
 * lookups are split into messages of at most 50 ids. The static Instance is set by the
 * constructor, so it is null until an object is created and then points at the newest one.
 */
using System.Collections.Generic;
using static GameEvent;
using static zenvodor.protocol.c2ss;
using zenvodor.app.unit;

/// <summary>
/// 车友圈 (好友) 相关请求
/// </summary>
public class FriendsNetManager : DataUserBase
{
    static FriendsNetManager m_instance = null;
    public FriendsNetManager()
    {
        // Each new object overwrites the static instance.
        m_instance = this;
    }

    public static FriendsNetManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    /// <summary>
    /// 关注 (加好友)
    /// </summary>
    public void ReqCarePlayer(uint char_id, int isFinish = 1)
    {
        ReqFriendOperate(FriendOperatorType.AddFriend, char_id, isFinish);
    }

    /// <summary>
    /// 取消关注 (删好友)
    /// </summary>
    public void ReqCancelCarePlayer(uint char_id)
    {
        // Removal always sends is_finish as 1; only adding lets the caller choose.
        ReqFriendOperate(FriendOperatorType.RemoveFriend, char_id, 1);
    }

    /// <summary>
    /// Puts the operation and one char_id into the array field the message uses, then sends it.
    /// </summary>
    void ReqFriendOperate(FriendOperatorType op_type, uint char_id, int isFinish)
    {
        ReqFriendOP req = new ReqFriendOP();
        req.is_finish = (byte)isFinish;
        req.op_type = (byte)op_type;
        req.char_id = new uint[] { char_id };
        SendEvent(WebEvent.kMSGIDX_REQ_FRIEND_OPERATOR, req);
    }

    /// <summary>
    /// 赠送友情赛车体力
    /// </summary>
    public void ReqGivePowerToPlayer(uint char_id)
    {
        ReqPresentEnergy req = new ReqPresentEnergy();
        req.char_id = char_id;
        SendEvent(WebEvent.kMSGIDX_REQ_PRESENT_ENERGY, req);
    }

    /// <summary>
    /// 玩家详细信息 (返回 op_type 0)
    /// </summary>
    public void ReqGetPlayerDetail(uint char_id)
    {
        ReqPlayerDetailInfo req = new ReqPlayerDetailInfo();
        req.char_id = char_id;
        req.op_type = 0;
        SendEvent(WebEvent.kMSGIDX_REQ_PLAYER_DETAIL_INFO, req);
    }

    /// <summary>
    /// 按id查找玩家 (返回玩家详细信息 op_type 1)
    /// </summary>
    public void ReqSearchPlayer(uint char_id)
    {
        ReqSearchPlayer req = new ReqSearchPlayer();
        req.char_id = char_id;
        SendEvent(WebEvent.kMSGIDX_REQ_SEARCH_PLAYER, req);
    }

    /// <summary>
    /// 世界玩家的名字与头像, 每次最多 50 个
    /// </summary>
    public void ReqPlayerGlobalData(List<uint> id_list)
    {
        const int MAX_COUNT = 50;
        // Walks the list in steps of 50. For example, 120 ids send three messages of 50, 50 and 20
        // ids; an empty list sends nothing.
        for (int begin = 0; begin < id_list.Count; begin += MAX_COUNT)
        {
            // The last batch takes only what is left, so GetRange never reads past the end.
            int count = System.Math.Min(MAX_COUNT, id_list.Count - begin);
            ReqCharNameListBase req = new ReqCharNameListBase();
            req.char_id = id_list.GetRange(begin, count).ToArray();
            SendEvent(WebEvent.kMSGIDX_REQ_CHAR_NAME_LIST, req);
        }
    }

    /// <summary>
    /// 玩家切换所在城市
    /// </summary>
    public void ReqChangeCity(uint city_id)
    {
        ReqChangeCity req = new ReqChangeCity();
        req.city_idx = city_id;
        SendEvent(WebEvent.kMSGIDX_REQ_CHANE_CITY, req);
    }
}
