/// <summary>
/// Gives each message exchanged with the game server its own numeric id, so code can name a message
/// by this enum instead of a bare number. REQ names mark messages sent to the server, and REP or
/// NOTIFY names mark those coming back. The ids group by range: 2xxx and 6xxx for connection and
/// login, 3xxx and 15xxx for character setup, 4xxx and 14xxx for entering the game and server
/// notices, 5xxx for in-game requests, and 19xxx and 27xxx for in-game replies. Every member has an
/// explicit value, so declaration order never changes a number.
/// </summary>
public enum EventWebEnum
{
    /// <summary>
    /// Zero is the value of default(EventWebEnum) and of any unassigned field of this type, and no
    /// other member uses 0. So a zeroed message id reads as kMSGIDX_NULL, not as a real message.
    /// </summary>
    kMSGIDX_NULL                                        = 0,
    // 自定义增加的消息
    kMSGIDX_DEBUG_COMMAND                               = 5002,

    /// <summary>
    /// The heartbeat request and reply differ by exactly 4000 (2004 and 6004). The same offset
    /// links 2001/6001, 2002/6002, 2003/6003 and 2005/6005 in this connection block.
    /// </summary>
    kMSGIDX_REQ_HEART_BEAT                              = 2004, // 请求心跳
    kMSGIDX_REP_HEART_BEAT                              = 6004, // 返回心跳
    kMSGIDX_REQ_SPEED_HACK_CHECK                        = 2003, // 通知客户端进行超频检测
    kMSGIDX_REP_SPEED_HACK_CHECK                        = 6003, // 客户端进行超频检测
    kMSGIDX_REQ_ENCRYPT_INFO                            = 2002, // 请求加密方式
    kMSGIDX_REP_ENCRYPT_INFO                            = 6002, // 返回加密方式
    /// <summary>
    /// No member carries 6006, so this login-info log has no reply id in the +4000 pattern.
    /// </summary>
    kMSGIDX_REQ_LOGIN_INFO_LOG                          = 2006, // 设备登录信息日志

    kMSGIDX_REQ_LOGIN                                   = 2001, // 登录
    kMSGIDX_REP_LOGIN                                   = 6001, // 登录返回
    /// <summary>
    /// The PP channel ids run from 2101 to 2104, just above the login block, and none of them has a
    /// matching reply member in this enum.
    /// </summary>
    kMSGIDX_REQ_LOGIN_PP_SUCCESS                        = 2101, // PP渠道登录成功
    kMSGIDX_REQ_LOGIN_PP_START                          = 2102, // PP渠道客户端通知PP驱动启动登陆
    kMSGIDX_REQ_BILL_PP                                 = 2103, // PP渠道支付
    kMSGIDX_REQ_RELOGIN_PP                              = 2104, // PP渠道换账号

    /// <summary>
    /// Character list and creation replies sit 12000 above their requests (3001 to 15001, 3002 to
    /// 15002), not 4000 as in the connection block. A reply id therefore cannot be worked out from
    /// a request id with one fixed offset.
    /// </summary>
    kMSGIDX_REQ_CHARACTER_LIST                          = 3001, // 请求角色列表
    kMSGIDX_REP_CHARACTER_LIST                          = 15001,// 返回角色列表
    kMSGIDX_REQ_CREATE_CHARACTER                        = 3002, // 请求创建角色
    kMSGIDX_REP_CREATE_CHARACTER                        = 15002,// 返回玩家角色信息

    /// <summary>
    /// Entering the game pairs 4001 with 14001 (+10000), while entering a scene pairs 4002 with
    /// 19002 (+15000). Each partner has to be looked up by name.
    /// </summary>
    kMSGIDX_REQ_ENTERGAME                               = 4001, // 请求进入游戏
    kMSGIDX_REP_ENTERGAME                               = 14001,// 返回进入游戏
    kMSGIDX_REQ_ENTER_SCENE                             = 4002, // 请求进入场景
    kMSGIDX_REP_ENTER_SCENE                             = 19002,// 返回进入场景
    /// <summary>
    /// 5004 has no reply member of its own in this enum.
    /// </summary>
    kMSGIDX_REQ_TRANSFER                                = 5004, // 请求传送
    /// <summary>
    /// Its reply, kMSGIDX_REP_PING, is declared much further down as 6005. Partners need not sit
    /// next to each other in the list.
    /// </summary>
    kMSGIDX_REQ_PING                                    = 2005, // 请求PING值
    /// <summary>
    /// 19001 has neither REQ nor REP in its name, but it lies in the 19xxx block that the rest of
    /// the enum uses for replies and notifications.
    /// </summary>
    kMSGIDX_CHARACTER_INFO                              = 19001,// 返回玩家角色信息
    /// <summary>
    /// The PVP path has its own id for the same loaded-resources step, kMSGIDX_PVP_RES_LOADED at
    /// 37200, outside the 5xxx request range.
    /// </summary>
    kMSGIDX_SCENE_RES_LOADED                            = 5001, // 场景资源加载完毕

    kMSGIDX_REP_CD_TIME_LIST                            = 19008,// 返回CD时间列表

    /// <summary>
    /// The 53xx requests are spread across the enum: 5300, 5303, 5305, 5306, 5307, 5310 to 5313 and
    /// 5315 to 5319 are declared elsewhere. Check the whole list before taking a number in this
    /// range.
    /// </summary>
    kMSGIDX_REQ_INSTANCE_PASS_INFO                      = 5301, // 请求玩法引导完毕
    // 请求刷新该玩家的赛事信息
    kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO               = 5302,
    // 请求重置赛事信息
    kMSGIDX_REQ_COMPETITION_RESET_TIME                  = 5304,
    // 请求在线老虎机次数
    kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES                = 5309,
    /// <summary>
    /// Pairs with kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES (5309) just above. The two ids share no
    /// fixed offset.
    /// </summary>
    kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES                = 19106,
    // 游戏内所有玩家的昵称列表
    kMSGIDX_REP_GLOBAL_NAME_INIT_LIST                   = 19320,
    // 请求修改昵称
    kMSGIDX_REQ_CHAR_NAME_LIST                          = 5020,
    kMSGIDX_REQ_CHANE_CITY                              = 5016,

    // 道具使用、装备等的返回结果
    kMSGIDX_REP_ITEM_OPERATION_RESULT                   = 19500,
    // 通知道具发生变化
    kMSGIDX_NOTIFY_ITEM_LIST                            = 19501,
    // 当前可领取的宝箱道具效果
    kMSGIDX_REP_CHEST_EFFECT_LIST                       = 19502,
    // 印第安那结果
    kMSGIDX_REP_INDIANA_RESULT                          = 19551,
    // 赛车改装操作结果
    kMSGIDX_RACE_CAR_OPT_RESULT                         = 19070,
    // 所有赛车列表
    kMSGIDX_RACE_CAR_LIST                               = 19071,
    // 赛车改装涂漆
    kMSGIDX_RACE_CAR_PAINTING_UPDATE                    = 19073,
    // 赛车改装涂装
    kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE                 = 19074,

    /// <summary>
    /// The item requests run from 5500 to 5507 and then 5509, with no member at 5508. Per their
    /// comments, the outcomes come back on kMSGIDX_REP_ITEM_OPERATION_RESULT (19500) and
    /// kMSGIDX_NOTIFY_ITEM_LIST (19501) above.
    /// </summary>
    kMSGIDX_REQ_ITEM_USE                                = 5500, // 道具使用
    kMSGIDX_REQ_ITEM_EQUIP                              = 5501, // 道具装备
    kMSGIDX_REQ_ITEM_UNEQUIP                            = 5502, // 道具卸下
    kMSGIDX_REQ_ITEM_LEVELUP                            = 5503, // 道具升级
    kMSGIDX_REQ_ITEM_COMPOSE                            = 5504, // 道具扩展格子
    kMSGIDX_REQ_ITEM_CREATE                             = 5505, // 道具创建
    kMSGIDX_REQ_ITEM_QUERYBAG                           = 5506, // 道具查询
    /// <summary>
    /// 5551 and its result id 19551 above differ by 14000, the same gap as item use 5500 and its
    /// result 19500.
    /// </summary>
    kMSGIDX_REQ_OPEN_INDIANA                            = 5551, // 印第安纳打开
    kMSGIDX_REQ_MAIN_THING_LEVELUP                      = 5507, // 汽车玩意升级
    kMSGIDX_REP_ITEM_SELL                               = 5509, // 出售道具物品请求

    /// <summary>
    /// The car-girl requests 5150 and 5151 are answered on 19076 (list) and 19077 (operation
    /// result). Those ids sit among the race-car ids 19070 to 19074, not near 5150.
    /// </summary>
    kMSGIDX_REQ_SELECT_CAR_GIRL                         = 5150, // 选择汽车女郎
    kMSGIDX_REQ_OPERATOR_CAR_GIRL                       = 5151, // 汽车女郎的一些操作
    kMSGIDX_CAR_GIRL_LIST                               = 19076,// 返回汽车女郎列表
    kMSGIDX_CAR_GIRL_OPT_RESULT                         = 19077,// 返回汽车女郎操作结果

    /// <summary>
    /// The treasure result is declared before its request, kMSGIDX_REQ_GET_TREASURE (5340), on the
    /// next line.
    /// </summary>
    kMSGIDX_TREASURE_RESULT                             = 19490,// 宝物返回结果
    kMSGIDX_REQ_GET_TREASURE                            = 5340, // 获得新宝物

    // 领取成就奖励
    kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD                   = 5120,
    // 请求成就测试
    kMSGIDX_REQ_ACHIEVEMENT_TEST                        = 5121,
    // 玩家角色成就列表
    kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO              = 19210,
    // 成就更新
    kMSGIDX_REP_ACHIEVEMENT_CHANGE                      = 19219,

    // 赛车升级
    kMSGIDX_REQ_DRIVE_LEVEL                             = 5170,
    // 赛车升级回应
    kMSGIDX_REP_DRIVE_RESULT                            = 19231,

    // 车队相关操作
    kMSGIDX_REQ_CAR_TEAM_OPERATION                      = 5180,
    /// <summary>
    /// Ranking answers arrive on kMSGIDX_REP_RANK_OBJ (19600) and kMSGIDX_REP_RANK_OBJ_RESULT
    /// (19601), declared further down. The team history request 5601 gets its period data on 19264
    /// and 19265 below.
    /// </summary>
    kMSGIDX_REQ_RANK_OBJ                                = 5600, // 请求进入排行榜消息
    kMSGIDX_REQ_CAR_TEAM_HISTORY_RANK                   = 5601, // 请求进入排行榜消息
    // 车队相关操作返回
    kMSGIDX_REP_CAR_TEAMP_OPERATION_ERROR               = 19260,
    /// <summary>
    /// The team operation replies fill 19260 to 19265. 19260 carries operation errors and 19261 the
    /// normal result.
    /// </summary>
    kMSGIDX_REP_CAR_TEAM_OPERATION_RESULT               = 19261,
    kMSGIDX_REP_CAR_TEAM_LIST                           = 19262,
    // 返回排行榜数据
    kMSGIDX_REP_CAR_TEAM_RANK_LIST                      = 19263,
    /// <summary>
    /// 14030 sits in the 14xxx notice block with kickout (14002), competition reset (14011) and
    /// activity update (14020). The period data itself comes on 19264 and 19265.
    /// </summary>
    kMSGIDX_REP_NOTICE_CAR_TEAM_HISTORY_RANK_PERIOD     = 14030,
    kMSGIDX_REP_CAR_TEAM_HISTORY_RANK_PERIOD            = 19264,
    kMSGIDX_REP_CAR_TEAM_HISTORY_RANK_SINGLE_PERIOD     = 19265,

    // 能量赠送
    kMSGIDX_REQ_PRESENT_ENERGY                          = 5315,
    // 请求同乡好友列表
    kMSGIDX_REQ_LOAD_TX_FRIEND_LIST                     = 5316,
    // 好友操作
    kMSGIDX_REQ_FRIEND_OPERATOR                         = 5317,
    // 好友详细信息
    kMSGIDX_REQ_PLAYER_DETAIL_INFO                      = 5318,
    // 搜索好友
    kMSGIDX_REQ_SEARCH_PLAYER                           = 5319,
    // 返回好友详细信息
    kMSGIDX_REP_FRIEND_DETAIL_INFO                      = 19300,
    // 好友操作结果
    kMSGIDX_REP_FRIEND_OP_RESULT                        = 19301,
    // 返回机器人玩家信息
    kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO                = 19303,
    // 赠送体力结果
    kMSGIDX_REP_PRESENT_RESULT                          = 19305,
    // 世界玩家职业的玩家id
    kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX              = 19321,


    // 领取任务奖励
    kMSGIDX_REQ_GET_TASK_AWARD                          = 5620,
    // 任务测试
    kMSGIDX_REQ_TASK_TEST                               = 5621,
    // 玩家任务信息
    kMSGIDX_REP_SHOW_TASK_LIST_INFO                     = 19610,
    // 任务更新
    kMSGIDX_REP_TASK_CHANGE                             = 19611,
    // 领取赠送礼品
    kMSGIDX_REQ_AWACD_COST_GIFT                         = 5610,

    // 汽车商城购买道具
    kMSGIDX_REQ_MALL_BUY_TYPE                           = 5110,
    /// <summary>
    /// Pairs with the mall purchase request kMSGIDX_REQ_MALL_BUY_TYPE (5110) just above.
    /// </summary>
    kMSGIDX_REP_MARKET_RESULT                           = 19200,

    // 体力购买
    kMSGIDX_REQ_BUY_PHYSICAL                            = 5080,
    /// <summary>
    /// Result id for the stamina purchase request 5080 above.
    /// </summary>
    kMSGIDX_PYHSICAL_OPT_RESULT                         = 19060,

    // 领取每日在线奖励
    kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS                   = 5130,
    /// <summary>
    /// Pairs with kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS (5130) above.
    /// </summary>
    kMSGIDX_REP_ONLINE_AWARDS_INFO                      = 19230,

    // 请求结算 
    kMSGIDX_REQ_CALC_INSTANCE_RESULT                    = 5300,
    // 应用玩法道具
    kMSGIDX_REQ_INSTANCE_BUY_ITEM                       = 5303,
    // 玩法删除使用道具
    kMSGIDX_REQ_INS_DELETE_USED_ITEM                    = 5305,
    // 请求大转盘
    kMSGIDX_REQ_TURN_TABLE                              = 5307,
    // 返回大转盘
    kMSGIDX_REP_TURN_TABLE_RESULT                       = 19104,

    // 返回玩法操作结果
    kMSGIDX_REP_INSTANCE_RESULT                         = 19095,
    // 返回玩法进度
    kMSGIDX_REP_INSTANCE_PASS_INFO                      = 19096,
    // 返回全局玩法信息 机器人玩法会用到
    kMSGIDX_REP_GLOBAL_INSTANCE                         = 27251,
    // 返回汽车大师玩法结果
    kMSGIDX_REP_CARMASTER_INSTANCE                      = 19098,

    // 返回赛事赛事重置时间
    kMSGIDX_REP_COMPETITION_RESET_TIME                  = 14011,
    // 返回重置单人赛事信息
    kMSGIDX_REP_RESET_COMPETITION_TIMES                 = 19100,
    // 返回单人赛事信息
    kMSGIDX_REP_SINGLE_COMPETITION_TIMES                = 19101,
    // 返回玩家赛事信息
    kMSGIDX_REP_PLAYER_COMPETITION_INFO                 = 19102,

    // 通知客户端玩家数据信息
    kMSGIDX_NOTIFY_CHAR_MODIFICATION                    = 19005,

    // 排行榜
    kMSGIDX_REP_RANK_OBJ                                = 19600,
    // 排行榜结果
    kMSGIDX_REP_RANK_OBJ_RESULT                         = 19601,

    // 选择赛车开始赛车
    kMSGIDX_REQ_SELECT_RACE_CAR                         = 5140,
    // 赛车改装操作
    KMSGIDX_REQ_PAINT_RACE_CAR                          = 5141,

    // 请求赛车AI属性
    kMSGIDX_REQ_INS_CAR_AI_INFO                         = 5306,
    /// <summary>
    /// Answers kMSGIDX_REQ_INS_CAR_AI_INFO (5306) above. The paint request a few lines up is
    /// spelled KMSGIDX with a capital K, so a case-sensitive Enum.Parse on its name has to use that
    /// exact spelling.
    /// </summary>
    kMSGIDX_REP_AI_CAR_LIST                             = 19103,

    // 请求活动初始化列表
    kMSGIDX_REQ_OPEN_ACTIVITY_INIT_LIST                 = 5190,
    // 返回活动初始化列表
    kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST                 = 19270,
    // 通知玩家活动开启完毕
    kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE                  = 14020,

    // 请求通知补偿
    kMSGIDX_REQ_NOTICE_AWARD                            = 5160,
    // 请求玩家通知列表
    kMSGIDX_REQ_GET_CHAR_NOTICE_LIST                    = 5161,
    // 返回通知更新
    kMSGIDX_REP_GAME_NOTICE_UPDATE                      = 19220,
    // 返回删除通知
    kMSGIDX_REP_GAME_NOTICE_DELETE                      = 19221,
    // 返回玩家可领取通知补偿列表
    kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST                  = 19222,
    // 返回全部通知列表
    kMSGIDX_REP_GAME_NOTICE_LIST                        = 19223,
    // 返回通知操作结果
    kMSGIDX_REP_GET_NOTICE_RESULT                       = 19224,

    // 请求邮件列表
    kMSGIDX_REQ_MAIL_LIST                               = 5090,
    // 阅读邮件 
    kMSGIDX_REQ_READ_MAIL                               = 5091,
    // 发送邮件
    kMSGIDX_REQ_SEND_MAIL                               = 5092,
    // 领取附件
    kMSGIDX_REQ_TAKE_MAIL                               = 5093,
    // 删除邮件
    kMSGIDX_REQ_DELETE_MAIL                             = 5094,
    // 请求邮件测试
    kMSGIDX_REQ_MAIL_TEST                               = 5095,

    // 返回邮件列表
    kMSGIDX_REP_MAIL_LIST                               = 19011,
    // 返回已读错误
    kMSGIDX_REP_READ_MAIL                               = 19012,
    // 通知未读邮件数量
    kMSGIDX_NOTIFY_MAIL_COUNT                           = 19013,
    // 返回邮件回应
    kMSGIDX_REP_MAIL_COMMAND                            = 19014,
    // 通知邮件已经删除
    kMSGIDX_NOTIFY_DELETE_MAIL                          = 19015,
    // 删除回复
    kMSGIDX_DELETE_MSG                                  = 19017,
    // 邮件状态
    kMSGIDX_REFRESH_MAIL_TIPS                           = 19018,
    // 邮件显示更新
    kMSGIDX_UPDATE_MAIL_SHOW                            = 19019,

    /// <summary>
    /// Arrives without any request. It shares the 14xxx block with the other server-pushed notices.
    /// </summary>
    kMSGIDX_REP_KICKOUT                                 = 14002, // 异地登录踢线通知
    kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME                 = 5299, // 修改系统时间

    /// <summary>
    /// Chat goes out on 5003 and comes back on 19003, the same +14000 gap as items (5500/19500) and
    /// Indiana (5551/19551).
    /// </summary>
    kMSGIDX_REQ_CHAT                                    = 5003, // 聊天
    kMSGIDX_CHAT                                        = 19003, // 聊天
    // 请求车队聊天列表
    kMSGIDX_REQ_CAR_BAND_CHAT_LIST                      = 5330,
    // 返回车队聊天列表
    kMSGIDX_REP_CAR_BAND_CHAT_LIST                      = 19250,
    // 请求和响应系统内容
    kMSGIDX_REP_NOTICE_SYSTEM                           = 19280,
    /// <summary>
    /// Here the reply, 19280, is declared before its request, 5200.
    /// </summary>
    kMSGIDX_REQ_NOTICE_SYSTEM                           = 5200,

    /// <summary>
    /// The instance car sync 5361 pairs with 19351 on the next line, and sits one above the PVP
    /// settlement id 5360 declared below.
    /// </summary>
    kMSGIDX_REQ_SYNC_CAR_INFO                           = 5361, // 玩法赛车信息同步
    kMSGIDX_REP_INSTANCE_CAR_INFO                       = 19351, // 返回玩法赛车信息
    /// <summary>
    /// Reply to kMSGIDX_REQ_PING (2005), 4000 above it like the other connection replies.
    /// </summary>
    kMSGIDX_REP_PING                                    = 6005, // 返回PING值

    // 玩法匹配相关消息
    kMSGIDX_REQ_GROUP_OPERATOR                          = 5310,
    // 返回	PVP组队通知
    kMSGIDX_REP_PVP_GROUP_ADD                           = 19340,
    // 返回	PVP离开通知
    kMSGIDX_REP_PVP_QUIT                                = 19341,
    // 返回	PVP玩家赛车信息
    kMSGIDX_NOTIFY_PVP_CAR_INFO                         = 19342,
    // 通知客户端切换场景
    kMSGIDX_REP_CHANGE_PVP_SCENE                        = 27202,
    // 客户端上传场景资源加载完毕
    kMSGIDX_PVP_RES_LOADED                              = 37200,
    // 请求退出PVP
    kMSGIDX_REQ_QUIT_PVP                                = 37203,
    // 返回更新
    kMSGIDX_REP_INSTANCE_UDPATE                         = 19350,

    // PVP结算
    kMSGIDX_CALC_PVP_RESULT                             = 5360,

    // 请求好友赛事信息和邻居悬赏信息
    kMSGIDX_REQ_FRIEND_SPECIAL_DATA                     = 5319,
    // 返回好友赛事信息
    kMSGIDX_REP_FRIEND_COMP_DATA                        = 27220,
    // 返回邻居悬赏信息
    kMSGIDX_REP_FRIEND_BIG_AWARD_DATA                   = 27221,

    // 请求修改玩家职业列表
    kMSGIDX_REQ_CARRER_RANK_CHANGE                      = 5311,
    // 请求存档
    kMSGIDX_REQ_SAVE_MONEY_COUNT                        = 5611,

    // 通知客户端, 赛车到了车库
    kMSGIDX_RACE_CAR_ADD                                = 19072,

    // 请求领取经典赛道可领取积分奖励
    kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD               = 5312,
    // 返回玩家可领积分奖励
    kMSGIDX_REP_CLASSIACL_MODEL_REWARD                  = 19108,

    // 新手红包奖励
    kMSGIDX_NEW_HAND_AWARD                              = 5630,

    // 请求设置
    kMSGIDX_REQ_CLIENT_SETTINGS                         = 5010,
    // 返回设置
    kMSGIDX_REP_CLIENT_SETTINGS                         = 19006,

    // 返回经典赛道玩法结果
    kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT               = 27222,
    // PVP请求服务器认定失败
    kMSGIDX_REQ_INTEGRAL_PVP_FAIL                       = 5313,
    // 发送邀请PVP
    kMSGIDX_REQ_INVITE_PVP                              = 5352,
    // 加人pvp房间
    kMSGIDX_REQ_PVP_ADD                                 = 5350,
    // 玩家退出pvp
    kMSGIDX_REQ_PVP_QUIT                                = 5351,
    // 请求玩家可领取职业竞赛积分奖励
    kMSGIDX_REQ_CHATER_REWARD                           = 5371,
    // 返回玩家职业竞赛积分可领奖励列表
    kMSGIDX_REP_CARRER_CHATER_REWARD                    = 19109,
    /// <summary>
    /// A member written without a value takes the previous member's value plus one. Each addition
    /// therefore needs an explicit number checked against the whole enum. For example, one appended
    /// after kMSGIDX_REQ_LOAD_TX_FRIEND_LIST would silently become 5317, the value of
    /// kMSGIDX_REQ_FRIEND_OPERATOR. 5319 is already shared by kMSGIDX_REQ_SEARCH_PLAYER and
    /// kMSGIDX_REQ_FRIEND_SPECIAL_DATA, so a switch over this enum can hold a case for only one of
    /// them, and converting 5319 back to a name yields just one.
    /// </summary>
    kMSGIDX_REP_NEW_TOKEN                               = 15003, //返回新的token
}
