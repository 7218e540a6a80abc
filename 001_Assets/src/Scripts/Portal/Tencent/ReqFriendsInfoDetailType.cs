
/// <summary>
/// 向平台请求好友详细信息时, 所给id的种类 (idPro) 或请求的内容
/// </summary>
public enum ReqFriendsInfoDetailType
{
    ByUserId,
    ByOpendId,
    ByCharId,
    NAME_TITLE_ICON = ByCharId,             //名字, 称号, 头像 (按角色id)
    ValueAuthorizedFriend = ByOpendId,      //已授权的平台好友 (按openid)
}
