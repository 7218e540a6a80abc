/// <summary>
/// Holds two sets of numeric identifiers as public, writable uint instance fields: the EVENT_WEB
/// values, which are internal network and connection events, and the kMSGIDX values, which are
/// message codes for client requests (REQ), server replies (REP) and notifications. Because none of
/// them is const or static, code has to read them through an EventWeb instance, and any holder of
/// that instance can change them. The class does not check that values are unique, and one value is
/// shared by two fields.
/// </summary>
public class EventWeb
{
    /// <summary>
    /// The event values go up in steps of 1048576: 234881024, 235929600, 236978176 and so on,
    /// through 241172480.
    /// </summary>
    public uint EVENT_WEB_REQUEST_CONNECT = 234881024;
    public uint EVENT_WEB_CONNECTED = 235929600;
    public uint EVENT_WEB_DISCONNECT = 236978176;
    public uint EVENT_WEB_DATAREPLAY = 238026752;
    public uint EVENT_WEB_CONNECT_TIME_OUT = 239075328;
    public uint EVENT_WEB_REQUEST_SEND = 240123904;   //请求发送
    public uint EVENT_WEB_REQUEST_DISCONNECT = 241172480; //断线
    /// <summary>
    /// This value and the one after it are not on the 1048576 step. They are 241172480 plus 1 and
    /// plus 2, so they sit right after EVENT_WEB_REQUEST_DISCONNECT without a gap.
    /// </summary>
    public uint EVENT_WEB_REQUEST_TIME_OUT = 241172481; //请求超时
    public uint EVENT_WEB_CLEAR_RELOG = 241172482;  //清除重登标记

    /// <summary>
    /// The step pattern starts again here: 242221056 is 241172480 plus 1048576, so the values at
    /// 241172481 and 241172482 fall between two steps.
    /// </summary>
    public uint EVENT_WEB_CHANGE_CHARINFO_FROM_SERVER = 242221056; //网络插入的角色信息变更事件

    public uint EVENT_WEB_RELOGIN_START = 243269632; //重登协议开始发送
    public uint EVENT_WEB_RELOGIN_FINISH = 244318208; //重登协议返回
    public uint EVENT_WEB_REQ_RECORD_LAST_SCENE_ID = 245366784; //请求缓存上次sceneid
    public uint EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK = 246415360; //开启网络状态检查

    /// <summary>
    /// This value skips several steps. 250609664 minus 246415360 is 4194304, which is four steps of
    /// 1048576, so no event takes the three step values in between.
    /// </summary>
    public uint EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER = 250609664;       //主角信息的某个字段更新的事件
    /// <summary>
    /// This value is declared outside the message region, but 5002 is in the same 5000s range as
    /// client requests such as kMSGIDX_SCENE_RES_LOADED (5001) and kMSGIDX_REQ_CHAT (5003).
    /// </summary>
    public uint kMSGIDX_DEBUG_COMMAND = 5002;
    #region ######################################msg CMD##################################
    /// <summary>
    /// In the handshake group, each reply code is its request code plus 4000: heart beat is 2004
    /// and 6004, speed check is 2003 and 6003, encryption is 2002 and 6002, and login is 2001 and
    /// 6001. The ping pair later in the class (2005 and 6005) follows the same offset.
    /// </summary>
    public uint kMSGIDX_REQ_HEART_BEAT = 2004;
    public uint kMSGIDX_REP_HEART_BEAT = 6004;
    public uint kMSGIDX_REQ_SPEED_HACK_CHECK = 2003;
    public uint kMSGIDX_REP_SPEED_HACK_CHECK = 6003;

    public uint kMSGIDX_REQ_ENCRYPT_INFO = 2002;
    public uint kMSGIDX_REP_ENCRYPT_INFO = 6002;

    public uint kMSGIDX_REQ_LOGIN_INFO_LOG = 2006;

    public uint kMSGIDX_REQ_LOGIN = 2001;
    public uint kMSGIDX_REP_LOGIN = 6001;
    /// <summary>
    /// The character messages use a different offset: 3001 goes to 15001 and 3002 goes to 15002, a
    /// gap of 12000. A reply code cannot be worked out from its request with one fixed rule.
    /// </summary>
    public uint kMSGIDX_REQ_CHARACTER_LIST = 3001;
    public uint kMSGIDX_REP_CHARACTER_LIST = 15001;
    public uint kMSGIDX_REQ_CREATE_CHARACTER = 3002;
    public uint kMSGIDX_REP_CREATE_CHARACTER = 15002;

    /// <summary>
    /// Game entry uses another offset: 4001 to 14001 is a gap of 10000. Scene entry, next, goes
    /// from 4002 to 19002.
    /// </summary>
    public uint kMSGIDX_REQ_ENTERGAME = 4001;
    public uint kMSGIDX_REP_ENTERGAME = 14001;

    // kMSGIDX_REQ_ENTER_SCENE
    public uint kMSGIDX_REQ_ENTER_SCENE = 4002;
    public uint kMSGIDX_REP_ENTER_SCENE = 19002;


    public uint kMSGIDX_REQ_TRANSFER = 5004;


    public uint kMSGIDX_REQ_PING = 2005;
    /// <summary>
    /// kMSGIDX_CHARACTER_INFO has no REQ or REP prefix. Its value, 19001, is in the same range as
    /// most reply codes.
    /// </summary>
    public uint kMSGIDX_CHARACTER_INFO = 19001;

    public uint kMSGIDX_SCENE_RES_LOADED = 5001;

    //角色级别系统
    public uint kMSGIDX_REP_CD_TIME_LIST = 19008;

    // 副本===============================================
    public uint kMSGIDX_REQ_INSTANCE_PASS_INFO = 5301;
    public uint kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO = 5302;
    /// <summary>
    /// The reply for this request is kMSGIDX_REP_COMPETITION_RESET_TIME, which is 14011 and not in
    /// the 19000s like the other instance replies.
    /// </summary>
    public uint kMSGIDX_REQ_COMPETITION_RESET_TIME = 5304;
    public uint kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES = 5309;

    public uint kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES = 19106;

    public uint kMSGIDX_REP_GLOBAL_NAME_INIT_LIST = 19320; //名字初始化协议

    public uint kMSGIDX_REQ_CHAR_NAME_LIST = 5020;//给新玩家的推荐名字协议
    public uint kMSGIDX_REQ_CHANE_CITY = 5016;

    // 背包_item===============================================
    public uint kMSGIDX_REP_ITEM_OPERATION_RESULT = 19500;
    /// <summary>
    /// The item replies and notifications here are numbered one after another, from 19500 to 19503.
    /// The item requests below run from 5500 to 5510, skipping 5508.
    /// </summary>
    public uint kMSGIDX_NOTIFY_ITEM_LIST = 19501;
    public uint kMSGIDX_REP_CHEST_EFFECT_LIST = 19502;
    public uint kMSGIDX_REP_ITEM_CLIENT_RESULT = 19503;

    public uint kMSGIDX_RACE_CAR_OPT_RESULT = 19070;
    public uint kMSGIDX_RACE_CAR_LIST = 19071;
    public uint kMSGIDX_RACE_CAR_PAINTING_UPDATE = 19073;
    public uint kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE = 19074;

    public uint kMSGIDX_REQ_ITEM_USE = 5500;
    public uint kMSGIDX_REQ_ITEM_EQUIP = 5501;
    public uint kMSGIDX_REQ_ITEM_UNEQUIP = 5502;
    public uint kMSGIDX_REQ_ITEM_LEVELUP = 5503;
    public uint kMSGIDX_REQ_ITEM_COMPOSE = 5504;
    public uint kMSGIDX_REQ_ITEM_CREATE = 5505;
    public uint kMSGIDX_REQ_ITEM_QUERYBAG = 5506;
    public uint kMSGIDX_REQ_MAIN_THING_LEVELUP = 5507;
    public uint kMSGIDX_REQ_ITEM_SELL = 5509;
    public uint kMSGIDX_REQ_ITEM_COMPOSE_MATER = 5510;

    // 夺宝
    public uint kMSGIDX_REQ_OPEN_INDIANA = 5551;
    public uint kMSGIDX_REP_INDIANA_RESULT = 19551;

    public uint kMSGIDX_REQ_SELECT_CAR_GIRL = 5150;
    public uint kMSGIDX_REQ_OPERATOR_CAR_GIRL = 5151; //对赛车娘系统的操作
    /// <summary>
    /// Some codes here have neither a REQ nor a REP prefix. The comments on these two fields
    /// describe them as the car girl list sent down and the result of car girl operations.
    /// </summary>
    public uint kMSGIDX_CAR_GIRL_LIST = 19076; //下发赛车娘列表
    public uint kMSGIDX_CAR_GIRL_OPT_RESULT = 19077; //赛车娘相关操作的结果

    public uint kMSGIDX_TREASURE_RESULT = 19490;

    public uint kMSGIDX_REQ_GET_TREASURE = 5340;

    // 成就系统
    public uint kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD = 5120;
    public uint kMSGIDX_REQ_ACHIEVEMENT_TEST = 5121;
    public uint kMSGIDX_REQ_LOTTERY_AWARD = 5376;//抽奖活动协议
    public uint kMSGIDX_REP_LOTTTERY_AWARD_LIST = 19620;


    public uint kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO = 19210;
    public uint kMSGIDX_REP_ACHIEVEMENT_CHANGE = 19219;

    public uint kMSGIDX_REQ_DRIVE_LEVEL = 5170;
    public uint kMSGIDX_REP_DRIVE_RESULT = 19231;

    //车队系统==========
    public uint kMSGIDX_REQ_CAR_TEAM_LEVEL_RANK = 37101;
    public uint kMSGIDX_REQ_CAR_TEAM_OPERATION = 5650;
    public uint kMSGIDX_REQ_RANK_OBJ = 5600;

    public uint kMSGIDX_REQ_GROUP_SET_PLACARD = 5651; //设置车队宣言和公告

    public uint kMSGIDX_REP_GROUP_OPERATION_ERROR = 19651;
    public uint kMSGIDX_REP_GROUP_OPERATION_RESULT = 19652;
    public uint kMSGIDX_REP_GROUP_LIST = 19653; //车队列表
    public uint kMSGIDX_REP_GROUP_MEMBER_LIST = 19654; //成员列表
    /// <summary>
    /// This rank reply is 27261, outside the 19651 to 19657 run used by the other car team replies
    /// around it.
    /// </summary>
    public uint kMSGIDX_REP_CAR_TEAM_RANK = 27261;
    public uint kMSGIDX_REP_GROUP_SET_PLACARD = 19655; //设置车队宣言和公告
    public uint kMSGIDX_REP_GROUP_APPLY_LIST = 19656;//群组申请加入列表
    public uint kMSGIDX_REP_GROUP_RANK_LIST = 19657;//群组排名列表
    //车友圈系统==============
    public uint kMSGIDX_REQ_PRESENT_ENERGY = 5315; //请求送车油
    public uint kMSGIDX_REQ_LOAD_TX_FRIEND_LIST = 5316; //请求加载车友圈列表
    public uint kMSGIDX_REQ_FRIEND_OPERATOR = 5317;
    public uint kMSGIDX_REQ_PLAYER_DETAIL_INFO = 5318; //请求玩家详细信息
    /// <summary>
    /// kMSGIDX_REQ_FRIEND_SPECIAL_DATA also has the value 5319. Anything that looks up a message by
    /// its number cannot tell these two fields apart.
    /// </summary>
    public uint kMSGIDX_REQ_SEARCH_PLAYER = 5319; //查找玩家
    public uint kMSGIDX_REP_FRIEND_DETAIL_INFO = 19300; //返回好友详细信息

    public uint kMSGIDX_REP_FRIEND_OP_RESULT = 19301; //车友圈操作结果

    public uint kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO = 19303; //返回对方详细信息(机器人)

    public uint kMSGIDX_REP_PRESENT_RESULT = 19305; //赠送车油返回

    public uint kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX = 19321;//添加职业index协议

    // 任务系统 =============================
    public uint kMSGIDX_REQ_GET_TASK_AWARD = 5620;
    public uint kMSGIDX_REQ_TASK_TEST = 5621;

    public uint kMSGIDX_REP_SHOW_TASK_LIST_INFO = 19610;
    public uint kMSGIDX_REP_TASK_CHANGE = 19611;
    public uint kMSGIDX_REQ_AWACD_COST_GIFT = 5610;

    public uint kMSGIDX_REQ_RECEIVE_VIP_CARD_REWARD = 5321;

    // 活动系统
    public uint kMSGIDX_ACTIVE_AWARD = 5640;
    public uint kMSGIDX_REQ_ACTIVE_TEST = 5641;
    public uint kMSGIDX_REQ_GET_ACTIVE_CODE_PRIZE = 5210;

    //领取vip月卡的协议
    public uint kMSGIDX_REP_VIP_CARD_REWARD = 19560;
    
    public uint kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO = 19630;
    public uint kMSGIDX_REP_ACTIVE_CHANGE = 19631;
    public uint kMSGIDX_REP_ACTIVE_CODE_RESULT = 19640;

    //商店系统 =============================
    public uint kMSGIDX_REQ_MALL_BUY_TYPE = 5110;
    public uint kMSGIDX_REP_MARKET_RESULT = 19200;

    public uint kMSGIDX_REQ_BUY_PHYSICAL = 5080;//购买体力

    // 体力操作结果
    public uint kMSGIDX_PYHSICAL_OPT_RESULT = 19060;

    public uint kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO = 19201;

    //在线奖励
    public uint kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS = 5130;

    public uint kMSGIDX_REP_ONLINE_AWARDS_INFO = 19230;

    public uint kMSGIDX_REQ_CALC_INSTANCE_RESULT = 5300; //请求计算副本结果
    public uint kMSGIDX_REQ_INSTANCE_BUY_ITEM = 5303;
    public uint kMSGIDX_REQ_INS_DELETE_USED_ITEM = 5305;

    public uint kMSGIDX_REQ_TURN_TABLE = 5307;
    public uint kMSGIDX_REP_TURN_TABLE_RESULT = 19104;

    public uint kMSGIDX_REP_INSTANCE_RESULT = 19095;
    public uint kMSGIDX_REP_INSTANCE_PASS_INFO = 19096;
    /// <summary>
    /// This reply sits in the 27000s, next to other codes such as 27202, 27220 to 27222, and 27261,
    /// instead of the 19090s used by the instance replies around it.
    /// </summary>
    public uint kMSGIDX_REP_GLOBAL_INSTANCE = 27251;
    public uint kMSGIDX_REP_CARMASTER_INSTANCE = 19098;
    public uint kMSGIDX_REP_COMPETITION_RESET_TIME = 14011;
    public uint kMSGIDX_REP_RESET_COMPETITION_TIMES = 19100;
    public uint kMSGIDX_REP_SINGLE_COMPETITION_TIMES = 19101;
    public uint kMSGIDX_REP_PLAYER_COMPETITION_INFO = 19102;
    public uint kMSGIDX_NOTIFY_CHAR_MODIFICATION = 19005;

    public uint kMSGIDX_REP_RANK_OBJ = 19600;
    public uint kMSGIDX_REP_RANK_OBJ_RESULT = 19601;

    public uint kMSGIDX_REQ_SELECT_RACE_CAR = 5140; //选择当前主角那到模组的真实赛车
    /// <summary>
    /// The name starts with an uppercase K, unlike the other kMSGIDX fields, so any reference must
    /// use this exact spelling.
    /// </summary>
    public uint KMSGIDX_REQ_PAINT_RACE_CAR = 5141; //对一辆车进行上色
    public uint kMSGIDX_REQ_INS_CAR_AI_INFO = 5306;
    public uint kMSGIDX_REP_AI_CAR_LIST = 19103;
    ///活动系统

    public uint kMSGIDX_REQ_OPEN_ACTIVITY_INIT_LIST = 5190;
    public uint kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST = 19270;


    /// <summary>
    /// The notice update reply is 14020, in the same range as 14001, 14002 and 14011, not the 19270
    /// range used by the activity reply above it.
    /// </summary>
    public uint kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE = 14020;

    //角色公告活动系统 2016-12-16

    public uint kMSGIDX_REQ_NOTICE_AWARD = 5160;
    public uint kMSGIDX_REQ_GET_CHAR_NOTICE_LIST = 5161;
    public uint kMSGIDX_REP_GAME_NOTICE_UPDATE = 19220;
    public uint kMSGIDX_REP_GAME_NOTICE_DELETE = 19221;
    public uint kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST = 19222;
    public uint kMSGIDX_REP_GAME_NOTICE_LIST = 19223;
    public uint kMSGIDX_REP_GET_NOTICE_RESULT = 19224;


    ///邮件系统
    public uint kMSGIDX_REQ_MAIL_LIST = 5090;
    public uint kMSGIDX_REQ_READ_MAIL = 5091;
    public uint kMSGIDX_REQ_SEND_MAIL = 5092;
    public uint kMSGIDX_REQ_TAKE_MAIL = 5093;
    public uint kMSGIDX_REQ_DELETE_MAIL = 5094;
    public uint kMSGIDX_REQ_MAIL_TEST = 5095;

    public uint kMSGIDX_REP_MAIL_LIST = 19011;
    public uint kMSGIDX_REP_READ_MAIL = 19012;
    public uint kMSGIDX_NOTIFY_MAIL_COUNT = 19013;
    public uint kMSGIDX_REP_MAIL_COMMAND = 19014;
    public uint kMSGIDX_NOTIFY_DELETE_MAIL = 19015;

    public uint kMSGIDX_DELETE_MSG = 19017;//删除消息
    public uint kMSGIDX_REFRESH_MAIL_TIPS = 19018;//刷新mail tip
    public uint kMSGIDX_UPDATE_MAIL_SHOW = 19019;//刷新邮件界面
    //顶号
    public uint kMSGIDX_REP_KICKOUT = 14002;

    public uint kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME = 5299;
    //chat
    public uint kMSGIDX_REQ_CHAT = 5003;

    public uint kMSGIDX_CHAT = 19003;

    public uint kMSGIDX_REQ_SIGN_NAME_SETTINGS = 5012;
    public uint kMSGIDX_REP_SIGN_NAME_OP_RESULT = 19190;

    //改名
    public uint kMSGIDX_REQ_CHANE_NAME = 5017;
    public uint kMSGIDX_REP_CHANGE_NAME_OP_RESULT = 19191;

    public uint kMSGIDX_REP_GAG_RESULT = 19290; //屏蔽人返回

    // 车帮
    public uint kMSGIDX_REQ_CAR_BAND_CHAT_LIST = 5330;
    public uint kMSGIDX_REP_CAR_BAND_CHAT_LIST = 19250;

    public uint kMSGIDX_REP_NOTICE_SYSTEM = 19280;

    public uint kMSGIDX_REQ_NOTICE_SYSTEM = 5200;

    public uint kMSGIDX_REQ_SYNC_CAR_INFO = 5361;
    public uint kMSGIDX_REP_INSTANCE_CAR_INFO = 19351;

    /// <summary>
    /// This is the reply to kMSGIDX_REQ_PING (2005), following the plus-4000 rule of the handshake
    /// group.
    /// </summary>
    public uint kMSGIDX_REP_PING = 6005; 
    //pvp
    public uint kMSGIDX_REQ_GROUP_OPERATOR = 5310;
    public uint kMSGIDX_REP_PVP_GROUP_ADD = 19340;
    public uint kMSGIDX_REP_PVP_QUIT = 19341;
    public uint kMSGIDX_NOTIFY_PVP_CAR_INFO = 19342;
    public uint kMSGIDX_REP_CHANGE_PVP_SCENE = 27202;
    //c2s
    public uint kMSGIDX_PVP_RES_LOADED = 37200;
    /// <summary>
    /// Two quit requests exist for pvp: this one at 37203, next to kMSGIDX_PVP_RES_LOADED (37200),
    /// and kMSGIDX_REQ_PVP_QUIT at 5351. The two fields are not interchangeable.
    /// </summary>
    public uint kMSGIDX_REQ_QUIT_PVP = 37203;

    public uint kMSGIDX_REP_INSTANCE_UDPATE = 19350;

    public uint kMSGIDX_CALC_PVP_RESULT = 5360;

    /// <summary>
    /// This value equals kMSGIDX_REQ_SEARCH_PLAYER (5319). The replies listed with it, 27220 and
    /// 27221, are the only thing separating the friend data flow from player search.
    /// </summary>
    public uint kMSGIDX_REQ_FRIEND_SPECIAL_DATA = 5319;
    public uint kMSGIDX_REP_FRIEND_COMP_DATA = 27220;
    public uint kMSGIDX_REP_FRIEND_BIG_AWARD_DATA = 27221;

    //精英赛系统
    public uint kMSGIDX_REQ_CARRER_RANK_CHANGE = 5311;
    public uint kMSGIDX_REQ_SAVE_MONEY_COUNT = 5611; //存钱罐
    public uint kMSGIDX_RACE_CAR_ADD = 19072;

    public uint kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD = 5312;
    public uint kMSGIDX_REP_CLASSIACL_MODEL_REWARD = 19108;

    public uint kMSGIDX_NEW_HAND_AWARD = 5630; //新手引导

    //前端配置文件
    public uint kMSGIDX_REQ_CLIENT_SETTINGS = 5010;
    public uint kMSGIDX_REP_CLIENT_SETTINGS = 19006;
    public uint kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT = 27222;
    public uint kMSGIDX_REQ_INTEGRAL_PVP_FAIL = 5313; //"精英赛积分pvp失败

    public uint kMSGIDX_REQ_INVITE_PVP = 5352;//车量pvp
    public uint kMSGIDX_REQ_PVP_ADD = 5350;
    public uint kMSGIDX_REQ_PVP_QUIT = 5351;


    //车与娘的羁绊
    public uint kMSGIDX_REQ_CHATER_REWARD = 5371;
    public uint kMSGIDX_REP_CARRER_CHATER_REWARD = 19109;

    /// <summary>
    /// The token reply is numbered 15003, right after the character list and create replies (15001
    /// and 15002), although it is declared much further down.
    /// </summary>
    public uint kMSGIDX_REP_NEW_TOKEN = 15003;

    //排行榜
    public uint kMSGIDX_REQ_CHALLENGE_RANG_LIST = 5380;
    /// <summary>
    /// The leaderboard requests 5380 and 5381 get the replies 19110 and 19111, so each reply here
    /// is its request plus 13730.
    /// </summary>
    public uint kMSGIDX_REP_CHALLENGE_RANGE_LIST = 19110;
    public uint kMSGIDX_REQ_MADMAN_RANK_LIST = 5381;
    public uint kMSGIDX_REP_MADMAN_RACE_LIST = 19111;
    #endregion
}
