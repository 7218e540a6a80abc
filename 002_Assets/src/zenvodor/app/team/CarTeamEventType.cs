/*
 * Numbers car-team operations for requests and results alike. Every value is set explicitly, so
 * inserting a member never shifts another. Values 0-15 each carry one or more alias names. Because
 * aliases share a value, a switch cannot list two aliases of one value as separate case labels,
 * and ToString on such a value may yield any of its names.
 */
namespace zenvodor.app.team
{
    /**
    @brief 车队操作类型 (请求与结果共用; 请求名与结果名指同一操作时取同一值,
    c2ss.ReqCarTeamOperation.ToBin 与 ss2c.RepCarTeamOperationResult.FromBin 按 CAR_TEAM_EVENT_TYPE_* / GROUP_EVENT_TYPE_* 名分数据区)
    */
    public enum CarTeamEventType
    {
        CAR_TEAM_EVENT_TYPE_CREATE = 0,                 // 创建车队
        CREATE_WORLD_CAR_TEAM = CAR_TEAM_EVENT_TYPE_CREATE,
        CREATE_CAR = CAR_TEAM_EVENT_TYPE_CREATE,

        CAR_TEAM_EVENT_TYPE_JOIN = 1,                   // 申请加入 / 批准加入
        JOIN_CAR_TEAM = CAR_TEAM_EVENT_TYPE_JOIN,

        CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_JOIN = 2,     // 通知: 成员加入
        MEMBER_JOIN = CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_JOIN,

        CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_QUIT = 3,     // 通知: 成员离开
        MEMBER_QUIT = CAR_TEAM_EVENT_TYPE_NOTICE_MEMBER_QUIT,

        CAR_TEAM_EVENT_TYPE_INTEGER_CHANGE = 4,         // 积分变化
        EVENT_MEMBER_INTEGER = CAR_TEAM_EVENT_TYPE_INTEGER_CHANGE,

        CAR_TEAM_EVENT_TYPE_DATA = 5,                   // 车队数据 (含宣言)
        MODIFY_PLACARD = CAR_TEAM_EVENT_TYPE_DATA,
        /// <summary>
        /// GET_MEMBER_LIST equals MODIFY_PLACARD, so a value of 5 alone does not show which of the
        /// two was sent.
        /// </summary>
        GET_MEMBER_LIST = CAR_TEAM_EVENT_TYPE_DATA,     // 请求我的车队: 回车队数据与成员列表

        CAR_TEAM_EVENT_TYPE_RANK_AWARD_TEAM = 6,        // 排行奖励已领
        RANK_AWARD_FINISHED = CAR_TEAM_EVENT_TYPE_RANK_AWARD_TEAM,
        /// <summary>
        /// Both names equal 6, so a draw request and a finished-award result carry the same number.
        /// </summary>
        DRAW_SEASON_AWARD = CAR_TEAM_EVENT_TYPE_RANK_AWARD_TEAM,

        CAR_TEAM_EVENT_TYPE_DP_RANK = 7,                // 排名更新
        RANK_DATA_CHANGE = CAR_TEAM_EVENT_TYPE_DP_RANK,

        /// <summary>
        /// Three more names share 8 with this one, and any of them selects the same operation.
        /// </summary>
        GROUP_EVENT_TYPE_PURVIEW_TYPE = 8,              // 设置成员权限
        CHANGE_MEMBER_POWER = GROUP_EVENT_TYPE_PURVIEW_TYPE,
        CHANGE_POWER = GROUP_EVENT_TYPE_PURVIEW_TYPE,
        CT_CHANGE_EMEMBER_POWER = GROUP_EVENT_TYPE_PURVIEW_TYPE,

        GROUP_EVENT_TYPE_AIMS_FUNDS = 9,                // 捐献经费
        DONATE_TEAM = GROUP_EVENT_TYPE_AIMS_FUNDS,
        DONATE_MONEY = GROUP_EVENT_TYPE_AIMS_FUNDS,

        GROUP_EVENT_TYPE_SET_JOIN_TYPE = 10,            // 进团类型与风气
        CHANGE_FLEET_MORALE = GROUP_EVENT_TYPE_SET_JOIN_TYPE,
        CHANGE_JOIN_STYLE = GROUP_EVENT_TYPE_SET_JOIN_TYPE,

        CAR_TEAM_EVENT_TYPE_DELETE_MEMBER = 11,         // 踢出成员
        KICK_MEMBER = CAR_TEAM_EVENT_TYPE_DELETE_MEMBER,
        RESULT_GROUP_KICK = CAR_TEAM_EVENT_TYPE_DELETE_MEMBER,

        GROUP_EVENT_TYPE_ADD_APPLY_LIST_TYPE = 12,      // 已加入申请列表
        RESULT_GROUP_APPLY = GROUP_EVENT_TYPE_ADD_APPLY_LIST_TYPE,

        GROUP_EVENT_TYPE_UP_LEVEL_TYPE = 13,            // 车队升级
        UPGRADE_FLEET = GROUP_EVENT_TYPE_UP_LEVEL_TYPE,
        RESULT_GROUP_UPGRADE = GROUP_EVENT_TYPE_UP_LEVEL_TYPE,

        GROUP_EVENT_TYPE_MAINTAINING_TYPE = 14,         // 车队维护
        MEINTAIN_TEAM = GROUP_EVENT_TYPE_MAINTAINING_TYPE,
        RESULT_GROUP_MAINTAIN = GROUP_EVENT_TYPE_MAINTAINING_TYPE,

        GROUP_EVENT_TYPE_APPLY_LIST_TYPE = 15,          // 申请列表
        GET_JOIN_WAIT_LIST = GROUP_EVENT_TYPE_APPLY_LIST_TYPE,

        /// <summary>
        /// From 16 on, only QUIT_CAR_TEAM has an alias.
        /// </summary>
        QUIT_CAR_TEAM = 16,                             // 退出车队 (自己)
        QUIT_CAR = QUIT_CAR_TEAM,

        KICK_OFF = 17,                                  // 自己被踢出

        GET_CAR_TEAM_LIST = 18,                         // 车队列表
        GET_CAR_TEAM_RANK = 19,                         // 车队积分榜

        /// <summary>
        /// Values 20-23 are explicitly numbered like the rest, so their numbers stay fixed even if
        /// entries are added above them.
        /// </summary>
        CT_SUCCESSION = 20,                             // 旧消息 (不再处理)
        CT_ENTER_GROUP = 21,
        CAN_B_KICKED = 22,
        CAN_B_QUIT = 23,
    }
}
