/*
 * Turns raw server message payloads into typed protocol objects for the rest of the client. When
 * the component is enabled it hands NetEventHandlerBase one parse function per message id through
 * SubscribeEventNotify, and it removes them again with UnsubscribeEventNotify when it is disabled;
 * in both cases the base lifecycle method runs first. Every parse function wraps the payload bytes
 * in a ByteArray, calls FromBin on a protocol object and returns that object as a plain object.
 * Most parsers build a new object per message, but the heartbeat and chat parsers reuse one object
 * and instance car info cycles through a pool of thirty, so results from those three must be
 * consumed before later messages overwrite them. Parsing a scene entry also raises a follow-up
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using zenvodor.protocol.fep2c;
using zenvodor.protocol.ws2c;
using zenvodor.protocol.ls2c;
using zenvodor.protocol.rl2c;
using Net;
/// <summary>
/// Unity component that maps server message ids to decoders and exposes the last awakened instance
/// through a static accessor.
/// </summary>
public class NetEventHandler : NetEventHandlerBase {
    /// <summary>
    /// Only Awake assigns this field, so it keeps pointing at the component that woke most
    /// recently.
    /// </summary>
    protected static NetEventHandler _Instance;

    /// <summary>
    /// Returns null until some instance's Awake has run. If several instances exist, it returns
    /// whichever woke last.
    /// </summary>
    public static NetEventHandler Instance {
        get {
            return _Instance;
        }
    }

    /// <summary>
    /// Awake runs before OnEnable on the same component, so Instance is already set by the time the
    /// parsers are registered.
    /// </summary>
    void Awake() {
        _Instance = this;
    }

    /// <summary>
    /// Registers the decoders each time the component is enabled. Keep this list paired with
    /// OnDisable: a new message needs a subscribe here and an unsubscribe there with the same id
    /// and the same method.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        // Message ids live in the WebEvent enum and are cast to ushort because the subscription
        // API keys handlers by that type. The handler is passed as a method group that takes the
        // payload bytes and returns the decoded object.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_HEART_BEAT, ParseRepHeartBeat);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SPEED_HACK_CHECK, ParseRepSpeedHackCheck);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ENCRYPT_INFO, ParseRepEncryptInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_LOGIN, ParseRepLog);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHARACTER_LIST, ParseRepCharacterList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CREATE_CHARACTER, ParseRepCreateCharacter);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ENTERGAME, ParseRepEnterGame);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_CHARACTER_INFO, ParseCharacterInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ENTER_SCENE, ParseEnterScene);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CD_TIME_LIST, ParseRepCDTimeList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GLOBAL_NAME_INIT_LIST, ParseGlobalNameInitList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT, ParseItemOperationResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_ITEM_LIST, ParseItemList);
        // ParseChestEfeectList keeps its spelling as declared below; a renamed method must be
        // updated in both this list and OnDisable.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHEST_EFFECT_LIST, ParseChestEfeectList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INDIANA_RESULT, ParseIndianaResultList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_CAR_GIRL_LIST, ParseGirlList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_CAR_GIRL_OPT_RESULT, ParseCarGirlOptResult);
        // kMSGIDX_TREASURE_RESULT goes to ParseIndianaResult, which decodes RepTreasureResult.
        // kMSGIDX_REP_INDIANA_RESULT is a separate id and goes to ParseIndianaResultList.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_TREASURE_RESULT, ParseIndianaResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_LOTTTERY_AWARD_LIST, ParseLottteryAwardList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO, ParseShowAchievementList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, ParseAchievementChange);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_DRIVE_RESULT, ParseRepDriveResult);
        // The group operation ids use the CarTeam parsers: errors decode RepCarTeampOperationError
        // and results decode RepCarTeamOperationResult.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_OPERATION_ERROR, ParseRepCarTeamOperationError);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT, ParseRepCarTeamOperationResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_LIST, ParseRepCarTeamList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, ParseRepTeamMemberList);
        // kMSGIDX_REP_CAR_TEAM_RANK decodes a level list, RepCarTeamLevelList. The group rank
        // ranking arrives separately as kMSGIDX_REP_GROUP_RANK_LIST.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CAR_TEAM_RANK, ParseCarTeamLevelList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_RANK_LIST, ParseRepCarTeamRankList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_SET_PLACARD, ParseRepGroupSetPlacard);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST, ParseRepGroupApplyList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_DETAIL_INFO, ParseRepFriendDetailInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT, ParseRepFriendOPResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO, ParseRepPlayerDetailInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PRESENT_RESULT, ParseRepPresentResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX, ParseRepGlobalPlayerCarrerIndex);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOW_TASK_LIST_INFO, ParseRepTaskListInfo);
		SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_TASK_CHANGE, ParseRepTackChange);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_VIP_CARD_REWARD, ParseRepVipCardReward);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT, ParseCarOperationResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_LIST, ParseCarList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_AI_CAR_LIST, ParseAICarInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES, ParseTotalOfferRewardTimes);
        // The painting and decal flag ids are registered here but removed in OnDisable next to the
        // group entries. The order of the two lists does not have to match; only the id and method
        // pairs do.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE, ParsePaintInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE, ParsePaintFlagInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, ParseActivityOpenInit);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, ParseActivityStatusUpdate);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_PASS_INFO, ParsePassInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, ParseGlobalInstanceInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_TURN_TABLE_RESULT, ParseTurnTableResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_RANK_OBJ, ParseRankOperatorResultList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_RANK_OBJ_RESULT, ParseRankOperatorResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, ParseBigRewardRankResultList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME, ParseCompetitionResetTime);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SINGLE_COMPETITION_TIMES, ParseSingleCompetitionTimes);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PLAYER_COMPETITION_INFO, ParsePlayerCompetitionInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_RESET_COMPETITION_TIMES, ParseResetCompetitionTimes);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MARKET_RESULT, ParseShopBuyResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_PYHSICAL_OPT_RESULT, ParsePhysicalBuyResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION, ParseCharInfoChangeResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO, ParseShopBuyNumInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, ParseLoginAward);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE, ParseGameNoticeUpdate);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE, ParseGameNoticeDel);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST, ParseCharNoticeList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST, ParseNoticeList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT, ParseNoticeAwardResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MAIL_LIST, ParseMailList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_READ_MAIL, ParseReadMail);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_MAIL_COUNT, ParseNotifyMailCount);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MAIL_COMMAND, ParseMailCommand);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL, ParseDeleteMail);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_KICKOUT, ParseKickout);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_RESULT, ParseInstanceResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_CHAT, ParseChatInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAG_RESULT, ParseGagResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CAR_BAND_CHAT_LIST, ParseGuildChatListInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_NOTICE_SYSTEM, ParseNoticeSysInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT, ParseItemOptResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT, ParseSignOpResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHANGE_NAME_OP_RESULT, ParseNameOpResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PVP_GROUP_ADD, ParsePVPInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PVP_QUIT, ParsePVPQUIT);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_PVP_CAR_INFO, ParseNotifyPvpCarInfoList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_CAR_INFO, ParseInstanceCarInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PING, ParseRepPingInfo);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_UDPATE, ParseNotifyInstanceInfoUpdate);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE, ParseEnterPvpScene);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA, ParseFriendSpecialDataList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_ADD, ParseAddRaceCar);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CLIENT_SETTINGS, ParseClientSettings);

        // Classical mode results and rewards, career chapter rewards and token renewal are
        // registered as their own group after client settings.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, ParseClassicalResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CLASSIACL_MODEL_REWARD, ParseRepClassicalModelReward);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CARRER_CHATER_REWARD, ParseRepCarrerChaterReward);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_NEW_TOKEN, ParseRepNewToken);

        // challenge
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST, ParseRepChallengeRangeList);
        // The active list, active change, active code and madman rank ids are registered together
        // with the challenge range list.
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO, ParseRepShowActiveList);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACTIVE_CHANGE, ParseRepActiveChange);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACTIVE_CODE_RESULT, ParseRepActiveCodeResult);
        SubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST, ParseRepMadMenRankList);
    }


    /// <summary>
    /// Removes the decoders when the component is disabled. Each call must name the same id and
    /// method that OnEnable used for that message.
    /// </summary>
    protected override void OnDisable() {
        base.OnDisable();
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_HEART_BEAT, ParseRepHeartBeat);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SPEED_HACK_CHECK, ParseRepSpeedHackCheck);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ENCRYPT_INFO, ParseRepEncryptInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_LOGIN, ParseRepLog);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHARACTER_LIST, ParseRepCharacterList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CREATE_CHARACTER, ParseRepCreateCharacter);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ENTERGAME, ParseRepEnterGame);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_CHARACTER_INFO, ParseCharacterInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ENTER_SCENE, ParseEnterScene);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CD_TIME_LIST, ParseRepCDTimeList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GLOBAL_NAME_INIT_LIST, ParseGlobalNameInitList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ITEM_OPERATION_RESULT, ParseItemOperationResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_ITEM_LIST, ParseItemList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHEST_EFFECT_LIST, ParseChestEfeectList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INDIANA_RESULT, ParseIndianaResultList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_CAR_GIRL_LIST, ParseGirlList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_CAR_GIRL_OPT_RESULT, ParseCarGirlOptResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_TREASURE_RESULT, ParseIndianaResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_LOTTTERY_AWARD_LIST, ParseLottteryAwardList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO, ParseShowAchievementList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, ParseAchievementChange);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_DRIVE_RESULT, ParseRepDriveResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_OPERATION_ERROR, ParseRepCarTeamOperationError);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_OPERATION_RESULT, ParseRepCarTeamOperationResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_LIST, ParseRepCarTeamList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_MEMBER_LIST, ParseRepTeamMemberList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CAR_TEAM_RANK, ParseCarTeamLevelList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_RANK_LIST, ParseRepCarTeamRankList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_SET_PLACARD, ParseRepGroupSetPlacard);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GROUP_APPLY_LIST, ParseRepGroupApplyList);
        // These two paint entries pair with the subscriptions made next to the reward-times entry
        // in OnEnable.
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_PAINTING_UPDATE, ParsePaintInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE, ParsePaintFlagInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_DETAIL_INFO, ParseRepFriendDetailInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT, ParseRepFriendOPResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO, ParseRepPlayerDetailInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PRESENT_RESULT, ParseRepPresentResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX, ParseRepGlobalPlayerCarrerIndex);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOW_TASK_LIST_INFO, ParseRepTaskListInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_TASK_CHANGE, ParseRepTackChange);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_VIP_CARD_REWARD, ParseRepVipCardReward);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_OPT_RESULT, ParseCarOperationResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_LIST, ParseCarList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_AI_CAR_LIST, ParseAICarInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_TOTAL_OFFER_REWARD_TIMES, ParseTotalOfferRewardTimes);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, ParseActivityOpenInit);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, ParseActivityStatusUpdate);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_PASS_INFO, ParsePassInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, ParseGlobalInstanceInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_TURN_TABLE_RESULT, ParseTurnTableResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_RANK_OBJ, ParseRankOperatorResultList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_RANK_OBJ_RESULT, ParseRankOperatorResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, ParseBigRewardRankResultList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME, ParseCompetitionResetTime);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PLAYER_COMPETITION_INFO, ParsePlayerCompetitionInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SINGLE_COMPETITION_TIMES, ParseSingleCompetitionTimes);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_RESET_COMPETITION_TIMES, ParseResetCompetitionTimes);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO, ParseShopBuyNumInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MARKET_RESULT, ParseShopBuyResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_PYHSICAL_OPT_RESULT, ParsePhysicalBuyResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION, ParseCharInfoChangeResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, ParseLoginAward);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAME_NOTICE_UPDATE, ParseGameNoticeUpdate);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAME_NOTICE_DELETE, ParseGameNoticeDel);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST, ParseCharNoticeList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAME_NOTICE_LIST, ParseNoticeList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GET_NOTICE_RESULT, ParseNoticeAwardResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MAIL_LIST, ParseMailList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_READ_MAIL, ParseReadMail);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_MAIL_COUNT, ParseNotifyMailCount);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MAIL_COMMAND, ParseMailCommand);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_DELETE_MAIL, ParseDeleteMail);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_KICKOUT, ParseKickout);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_RESULT, ParseInstanceResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_CHAT, ParseChatInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_GAG_RESULT, ParseGagResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CAR_BAND_CHAT_LIST, ParseGuildChatListInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_NOTICE_SYSTEM, ParseNoticeSysInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT, ParseItemOptResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT, ParseSignOpResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHANGE_NAME_OP_RESULT, ParseNameOpResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PVP_GROUP_ADD, ParsePVPInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PVP_QUIT, ParsePVPQUIT);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_NOTIFY_PVP_CAR_INFO, ParseNotifyPvpCarInfoList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_CAR_INFO, ParseInstanceCarInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_PING, ParseRepPingInfo);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_INSTANCE_UDPATE, ParseNotifyInstanceInfoUpdate);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE, ParseEnterPvpScene);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA, ParseFriendSpecialDataList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_RACE_CAR_ADD, ParseAddRaceCar);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CLIENT_SETTINGS, ParseClientSettings);

        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, ParseClassicalResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CLASSIACL_MODEL_REWARD, ParseRepClassicalModelReward);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CARRER_CHATER_REWARD, ParseRepCarrerChaterReward);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_NEW_TOKEN, ParseRepNewToken);
        
        // challenge
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST, ParseRepChallengeRangeList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_SHOW_ACTIVE_LIST_INFO, ParseRepShowActiveList);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACTIVE_CHANGE, ParseRepActiveChange);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_ACTIVE_CODE_RESULT, ParseRepActiveCodeResult);
        UnsubscribeEventNotify((ushort)WebEvent.kMSGIDX_REP_MADMAN_RACE_LIST, ParseRepMadMenRankList);
    }

    /// <summary>
    /// This single heartbeat object is shared by every heartbeat message. Each parse overwrites its
    /// fields, so a consumer that keeps a reference sees the values of the latest heartbeat, not
    /// the one it was handed.
    /// </summary>
    RepHeartBeat elemHeartBeat = new RepHeartBeat();
    /// <summary>
    /// Refills the shared elemHeartBeat in place and returns that same instance rather than
    /// allocating one per beat.
    /// </summary>
    object ParseRepHeartBeat(byte[] data) {
        elemHeartBeat.FromBin(new ByteArray(data));
        return elemHeartBeat;
    }

    /// <summary>
    /// Decodes the speed check reply into a new RepSpeedHackCheck, so each result is independent of
    /// earlier ones.
    /// </summary>
    object ParseRepSpeedHackCheck(byte[] data) {
        RepSpeedHackCheck elem = new RepSpeedHackCheck();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the encryption info reply into a new RepEncryptInfo for whichever consumer handles
    /// this id.
    /// </summary>
    object ParseRepEncryptInfo(byte[] data) {
        RepEncryptInfo elem = new RepEncryptInfo();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Handles kMSGIDX_REP_LOGIN: despite the short name ParseRepLog, the payload is decoded as a
    /// RepLogin.
    /// </summary>
    object ParseRepLog(byte[] data) {
        RepLogin elem = new RepLogin();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Builds the account's character list from the payload into a new RepCharacterList.
    /// </summary>
    object ParseRepCharacterList(byte[] data) {
        RepCharacterList elem = new RepCharacterList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the character creation reply into a new RepCreateCharacter.
    /// </summary>
    object ParseRepCreateCharacter(byte[] data) {
        RepCreateCharacter elem = new RepCreateCharacter();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the enter-game reply into a new RepEnterGame.
    /// </summary>
    object ParseRepEnterGame(byte[] data) {
        RepEnterGame elem = new RepEnterGame();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes kMSGIDX_CHARACTER_INFO into a new CharacterInfo object.
    /// </summary>
    object ParseCharacterInfo(byte[] data) {
        CharacterInfo elem = new CharacterInfo();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the scene entry reply and, as a side effect, asks for the scene type to be recorded
    /// as the last scene.
    /// </summary>
    object ParseEnterScene(byte[] data) {
        EnterScene elem = new EnterScene();
        elem.FromBin(new ByteArray(data));
        // FromBin must run before this line. Without it, location.scene_type_idx would still hold
        // its default and that value would be sent instead. The event is raised before this parser
        // returns the decoded object.
        SendEvent(WebEvent.EVENT_WEB_REQ_RECORD_LAST_SCENE_ID, elem.location.scene_type_idx);
        return elem;
    }

    /// <summary>
    /// Decodes the cooldown list into a new RepCdTimeList.
    /// </summary>
    object ParseRepCDTimeList(byte[] data) {
        RepCdTimeList elem = new RepCdTimeList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the global name list into RepGlobalNameInitListBase, the base type of that message
    /// rather than a derived one.
    /// </summary>
    object ParseGlobalNameInitList(byte[] data) {
        RepGlobalNameInitListBase elem = new RepGlobalNameInitListBase();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the item operation reply into a new RepItemOperationResult. The client-side item
    /// result id uses a different type, RepItemShowResult, in ParseItemOptResult.
    /// </summary>
    object ParseItemOperationResult(byte[] data) {
        RepItemOperationResult elem = new RepItemOperationResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the pushed item list into a new NotifyItemList.
    /// </summary>
    object ParseItemList(byte[] data) {
        NotifyItemList elem = new NotifyItemList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the chest effect list into a new RepChestEffectList.
    /// </summary>
    object ParseChestEfeectList(byte[] data) {
        RepChestEffectList elem = new RepChestEffectList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_INDIANA_RESULT, and produces a RepIndianaResultList.
    /// </summary>
    object ParseIndianaResultList(byte[] data) {
        RepIndianaResultList elem = new RepIndianaResultList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_CAR_TEAM_RANK and decodes a RepCarTeamLevelList.
    /// </summary>
    object ParseCarTeamLevelList(byte[] data)
    {
        RepCarTeamLevelList elem = new RepCarTeamLevelList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }


    /// <summary>
    /// Decodes the car girl list into a new NotifyCarGirlList.
    /// </summary>
    object ParseGirlList(byte[] data) {
        NotifyCarGirlList elem = new NotifyCarGirlList();
        elem.FromBin(new ByteArray(data));
        return elem;

    }

    /// <summary>
    /// Decodes the car girl operation result into a new NotifyCarGirlOptResult.
    /// </summary>
    object ParseCarGirlOptResult(byte[] data) {
        NotifyCarGirlOptResult elem = new NotifyCarGirlOptResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_TREASURE_RESULT: the payload is decoded as a RepTreasureResult, not
    /// an Indiana type.
    /// </summary>
    object ParseIndianaResult(byte[] data) {
        RepTreasureResult elem = new RepTreasureResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }


    /// <summary>
    /// Decodes kMSGIDX_REP_LOTTTERY_AWARD_LIST into a RepLotteryAwardList. The spelling of the id
    /// and the method differs from the type name.
    /// </summary>
    object ParseLottteryAwardList(byte[] data) {
        RepLotteryAwardList elem = new RepLotteryAwardList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the full achievement list; ParseAchievementChange below handles the incremental
    /// change message.
    /// </summary>
    object ParseShowAchievementList(byte[] data) {
        RepShowAchievementList elem = new RepShowAchievementList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    /// <summary>
    /// Decodes an achievement change into its own new RepAchievementChange, so it does not mutate a
    /// list decoded earlier.
    /// </summary>
    object ParseAchievementChange(byte[] data) {
        RepAchievementChange elem = new RepAchievementChange();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the drive result into a new RepDriveResult.
    /// </summary>
    object ParseRepDriveResult(byte[] data) {
        RepDriveResult elem = new RepDriveResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_OPERATION_ERROR; the protocol type name is spelled
    /// RepCarTeampOperationError.
    /// </summary>
    object ParseRepCarTeamOperationError(byte[] data) {
        RepCarTeampOperationError elem = new RepCarTeampOperationError();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_OPERATION_RESULT.
    /// </summary>
    object ParseRepCarTeamOperationResult(byte[] data) {
        RepCarTeamOperationResult elem = new RepCarTeamOperationResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_LIST and decodes a RepCarTeamList.
    /// </summary>
    object ParseRepCarTeamList(byte[] data) {
        RepCarTeamList elem = new RepCarTeamList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    
    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_MEMBER_LIST. The decoded type is TeamMemberList, without
    /// the Rep prefix the other group replies use.
    /// </summary>
    object ParseRepTeamMemberList(byte[] data)
    {
        TeamMemberList elem = new TeamMemberList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_RACE_CAR_PAINTING_UPDATE.
    /// </summary>
    object ParsePaintInfo (byte[] data) {
        NotifyRaceCarPaintingUpdate elem = new NotifyRaceCarPaintingUpdate ();
        elem.FromBin (new ByteArray (data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE.
    /// </summary>
    object ParsePaintFlagInfo (byte[] data) {
        NotifyRaceCarDecalsFlagUpdate elem = new NotifyRaceCarDecalsFlagUpdate ();
        elem.FromBin (new ByteArray (data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_RANK_LIST, which is separate from the car team level list.
    /// </summary>
    object ParseRepCarTeamRankList(byte[] data)
    {
        RepCarTeamRankList elem = new RepCarTeamRankList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_SET_PLACARD and decodes a RepSetGroupPlacard.
    /// </summary>
    object ParseRepGroupSetPlacard(byte[] data)
    {
        RepSetGroupPlacard elem = new RepSetGroupPlacard();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GROUP_APPLY_LIST.
    /// </summary>
    object ParseRepGroupApplyList(byte[] data)
    {
        RepGroupApplyDataList elem = new RepGroupApplyDataList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_FRIEND_DETAIL_INFO. The payload is a list of friend details,
    /// RepFriendListDetailList, rather than a single entry.
    /// </summary>
    object ParseRepFriendDetailInfo(byte[] data)
    {
        RepFriendListDetailList elem = new RepFriendListDetailList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes a friend operation result into a new RepFriendOPResult.
    /// </summary>
    object ParseRepFriendOPResult(byte[] data)
    {
        RepFriendOPResult elem = new RepFriendOPResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_ROBOT_REP_PLAYER_DETAIL_INFO and decodes a RepPlayerDetailInfo.
    /// </summary>
    object ParseRepPlayerDetailInfo(byte[] data)
    {
        RepPlayerDetailInfo elem = new RepPlayerDetailInfo();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the present result into a new RepPresentResult.
    /// </summary>
    object ParseRepPresentResult(byte[] data)
    {
        RepPresentResult elem = new RepPresentResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GLOBAL_PLAYER_CARRER_INDEX; the decoded type is
    /// RepGlobalPlayerCarrer.
    /// </summary>
    object ParseRepGlobalPlayerCarrerIndex(byte[] data)
    {
        RepGlobalPlayerCarrer elem = new RepGlobalPlayerCarrer();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the full task list; ParseRepTackChange handles single task changes.
    /// </summary>
    object ParseRepTaskListInfo(byte[] data)
    {
        RepShowTaskList elem = new RepShowTaskList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_TASK_CHANGE and decodes a RepTaskChange.
    /// </summary>
    object ParseRepTackChange(byte[] data) {
        RepTaskChange elem = new RepTaskChange();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the VIP card reward reply into a new RepVipCardReward.
    /// </summary>
    object ParseRepVipCardReward(byte[] data)
    {
        RepVipCardReward elem = new RepVipCardReward();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_MARKET_RESULT: the market reply is decoded as a ShopHandleResult.
    /// </summary>
    object ParseShopBuyResult(byte[] data)
    {
        ShopHandleResult elem = new ShopHandleResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_PYHSICAL_OPT_RESULT; the type keeps the spelling PyhiscalOptResult.
    /// </summary>
    object ParsePhysicalBuyResult(byte[] data) {
        PyhiscalOptResult elem = new PyhiscalOptResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_NOTIFY_CHAR_MODIFICATION: character changes pushed by the server are
    /// decoded as NotifyCharModification.
    /// </summary>
    object ParseCharInfoChangeResult(byte[] data)
    {
        NotifyCharModification elem = new NotifyCharModification();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_RACE_CAR_OPT_RESULT.
    /// </summary>
    object ParseCarOperationResult(byte[] data)
    {
        NotifyRaceCarOptResult elem = new NotifyRaceCarOptResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_RACE_CAR_LIST and decodes the full race car list.
    /// </summary>
    object ParseCarList(byte[] data)
    {
        NotifyRaceCarList elem = new NotifyRaceCarList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_AI_CAR_LIST; the decoded type is NotifyAICarInfoList.
    /// </summary>
    object ParseAICarInfo(byte[] data)
    {
        NotifyAICarInfoList elem = new NotifyAICarInfoList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the total offer reward count into a new RepTotalOfferRewardTimes.
    /// </summary>
    object ParseTotalOfferRewardTimes(byte[] data)
    {
        RepTotalOfferRewardTimes elem = new RepTotalOfferRewardTimes();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_INSTANCE_PASS_INFO.
    /// </summary>
    object ParsePassInfo(byte[] data)
    {
        RepInstancePassInfo elem = new RepInstancePassInfo();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_RANK_OBJ_RESULT. The list form, kMSGIDX_REP_RANK_OBJ, goes to
    /// ParseRankOperatorResultList.
    /// </summary>
    object ParseRankOperatorResult(byte[] data)
    {
        RepRankOperatorResult elem = new RepRankOperatorResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the competition reset time into a new RepCompetitionResetTime.
    /// </summary>
    object ParseCompetitionResetTime(byte[] data)
    {
        RepCompetitionResetTime elem = new RepCompetitionResetTime();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_PLAYER_COMPETITION_INFO, and decodes a
    /// NotifyPlayerCompetitionList.
    /// </summary>
    object ParsePlayerCompetitionInfo(byte[] data) {
        NotifyPlayerCompetitionList elem = new NotifyPlayerCompetitionList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GLOBAL_INSTANCE and decodes a list of instances.
    /// </summary>
    object ParseGlobalInstanceInfo(byte[] data) {
        RepGlobalInstanceList elem = new RepGlobalInstanceList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the turntable result into a new RepTurnTableResult.
    /// </summary>
    object ParseTurnTableResult(byte[] data)
    {
        RepTurnTableResult elem = new RepTurnTableResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_ACTIVITY_OPEN_INIT_LIST, the initial activity list.
    /// </summary>
    object ParseActivityOpenInit(byte[] data)
    {
        RepActivityOpenInitList elem = new RepActivityOpenInitList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_NOTICE_ACTIVITY_UPDATE, the later per-activity status changes.
    /// </summary>
    object ParseActivityStatusUpdate(byte[] data)
    {
        RepActivityStatusUpdate elem = new RepActivityStatusUpdate();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the reply for resetting competition counts into a new RepResetCompetitionTimes.
    /// </summary>
    object ParseResetCompetitionTimes(byte[] data)
    {
        RepResetCompetitionTimes elem = new RepResetCompetitionTimes();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_SHOP_ITEM_COUNT_LIST_INFO: per-item purchase counts, decoded as
    /// RepShopItemCountList.
    /// </summary>
    object ParseShopBuyNumInfo(byte[] data)
    {
        RepShopItemCountList elem = new RepShopItemCountList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the single competition count into a new RepSingleCompetitionTimes.
    /// </summary>
    object ParseSingleCompetitionTimes(byte[] data)
    {
        RepSingleCompetitionTimes elem = new RepSingleCompetitionTimes();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_RANK_OBJ and decodes a RankOperatorResultList.
    /// </summary>
    object ParseRankOperatorResultList(byte[] data)
    {
        RankOperatorResultList elem = new RankOperatorResultList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_FRIEND_BIG_AWARD_DATA and decodes a RepFriendBigAwardDataList.
    /// </summary>
    object ParseBigRewardRankResultList(byte[] data)
    {
        RepFriendBigAwardDataList elem = new RepFriendBigAwardDataList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_ONLINE_AWARDS_INFO: despite the name ParseLoginAward, the payload
    /// is decoded as RepOnlineAwardsData.
    /// </summary>
    object ParseLoginAward(byte[] data)
    {
        RepOnlineAwardsData elem = new RepOnlineAwardsData();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes a single game notice update; deletions arrive separately and go to
    /// ParseGameNoticeDel.
    /// </summary>
    object ParseGameNoticeUpdate(byte[] data)
    {
        RepGameNoticeUpdate elem = new RepGameNoticeUpdate();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the notice deletion into a new RepGameNoticeDel.
    /// </summary>
    object ParseGameNoticeDel(byte[] data)
    {
        RepGameNoticeDel elem = new RepGameNoticeDel();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_CHAR_NOTICE_AWARD_LIST and decodes a NotifyCharNoticeList.
    /// </summary>
    object ParseCharNoticeList(byte[] data)
    {
        NotifyCharNoticeList elem = new NotifyCharNoticeList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GAME_NOTICE_LIST, the full notice list.
    /// </summary>
    object ParseNoticeList(byte[] data)
    {
        NotifyNoticeList elem = new NotifyNoticeList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_GET_NOTICE_RESULT and decodes the notice award result.
    /// </summary>
    object ParseNoticeAwardResult(byte[] data)
    {
        NotifyNoticeAwardResult elem = new NotifyNoticeAwardResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the mailbox list into a new RepMailList. Single mail contents come through
    /// ParseReadMail.
    /// </summary>
    object ParseMailList(byte[] data)
    {
        RepMailList elem = new RepMailList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes a read-mail reply into a new RepReadMail.
    /// </summary>
    object ParseReadMail(byte[] data)
    {
        RepReadMail elem = new RepReadMail();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the pushed mail count into a new NotifyMailCount.
    /// </summary>
    object ParseNotifyMailCount(byte[] data)
    {
        NotifyMailCount elem = new NotifyMailCount();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes a mail command reply into a new RepMailCommand.
    /// </summary>
    object ParseMailCommand(byte[] data)
    {
        RepMailCommand elem = new RepMailCommand();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_NOTIFY_DELETE_MAIL, and decodes the payload with the ReqDeleteMail
    /// type.
    /// </summary>
    object ParseDeleteMail(byte[] data)
    {
        ReqDeleteMail elem = new ReqDeleteMail();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_KICKOUT and decodes a KickoutAccount.
    /// </summary>
    object ParseKickout(byte[] data)
    {
        KickoutAccount elem = new KickoutAccount();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_INSTANCE_RESULT. Classical mode results use
    /// kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT and ParseClassicalResult.
    /// </summary>
    object ParseInstanceResult(byte[] data) {
        RepInstanceResult elem = new RepInstanceResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Chat messages share this one object. It stays null until the first chat arrives, and is
    /// reused after that.
    /// </summary>
    ChatInfo elemChat = null;
    /// <summary>
    /// Each chat overwrites the shared ChatInfo in place and returns it, so a consumer that needs
    /// an earlier message must copy its fields before the next chat is parsed.
    /// </summary>
    object ParseChatInfo(byte[] data) {
        // The object is created lazily on the first chat message; later calls skip this branch.
        if (elemChat == null) {
            elemChat = new ChatInfo();
        }
        elemChat.FromBin(new ByteArray(data));
        return elemChat;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_SIGN_NAME_OP_RESULT; the type name starts lowercase,
    /// repSignNameOpt.
    /// </summary>
    object ParseSignOpResult(byte[] data)
    {
        repSignNameOpt elem = new repSignNameOpt();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_CHANGE_NAME_OP_RESULT and decodes a repChangeNameOpt.
    /// </summary>
    object ParseNameOpResult(byte[] data)
    {
        repChangeNameOpt elem = new repChangeNameOpt();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    

    /// <summary>
    /// Decodes the gag result into a new RepGagResult.
    /// </summary>
    object ParseGagResult(byte[] data)
    {
        RepGagResult elem = new RepGagResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_CAR_BAND_CHAT_LIST, and decodes a RepCarBandChatList.
    /// </summary>
    object ParseGuildChatListInfo(byte[] data)
    {
        RepCarBandChatList elem = new RepCarBandChatList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_NOTICE_SYSTEM and decodes a RepNoticeSystem.
    /// </summary>
    object ParseNoticeSysInfo(byte[] data)
    {
        RepNoticeSystem elem = new RepNoticeSystem();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_ITEM_CLIENT_RESULT: despite the name ParseItemOptResult, the
    /// payload is a RepItemShowResult.
    /// </summary>
    object ParseItemOptResult(byte[] data)
    {
        RepItemShowResult elem = new RepItemShowResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_PVP_GROUP_ADD and decodes a RepPvpGroupAdd.
    /// </summary>
    object ParsePVPInfo(byte[] data) {
        RepPvpGroupAdd elem = new RepPvpGroupAdd();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_PVP_QUIT and decodes a RepPvpGroupQuit.
    /// </summary>
    object ParsePVPQUIT(byte[] data) {
        RepPvpGroupQuit elem = new RepPvpGroupQuit();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the pushed PVP car info list into a new NotifyPvpCarInfoList.
    /// </summary>
    object ParseNotifyPvpCarInfoList(byte[] data) {
        NotifyPvpCarInfoList elem = new NotifyPvpCarInfoList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    
    /// <summary>
    /// Registered for kMSGIDX_REP_PING and decodes a new RepPing on every reply, unlike the shared
    /// heartbeat object.
    /// </summary>
    object ParseRepPingInfo(byte[] data)
    {
        RepPing elem = new RepPing();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_INSTANCE_UDPATE (spelled that way in WebEvent).
    /// </summary>
    object ParseNotifyInstanceInfoUpdate(byte[] data) {
        NotifyInstanceInfoUpdate elem = new NotifyInstanceInfoUpdate();
        elem.FromBin(new ByteArray(data));
        return elem;
    }
    
    /// <summary>
    /// Registered for kMSGIDX_REP_CHANGE_PVP_SCENE. Unlike ParseEnterScene, it raises no follow-up
    /// event.
    /// </summary>
    object ParseEnterPvpScene(byte[] data) {
        RepChangePvpScene elem = new RepChangePvpScene();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_FRIEND_COMP_DATA and decodes a RepFriendCompDataList.
    /// </summary>
    object ParseFriendSpecialDataList(byte[] data)
    {
        RepFriendCompDataList elem = new RepFriendCompDataList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_RACE_CAR_ADD, and decodes a single added car as NotifyRaceCarADD.
    /// </summary>
    object ParseAddRaceCar(byte[] data)
    {
        NotifyRaceCarADD elem = new NotifyRaceCarADD();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes client settings into a new RepClientSettings.
    /// </summary>
    object ParseClientSettings(byte[] data)
    {
        RepClientSettings elem = new RepClientSettings();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT; the type keeps the spelling
    /// RepClassicalInstnaceResultList.
    /// </summary>
    object ParseClassicalResult (byte[] data) {
        RepClassicalInstnaceResultList elem = new RepClassicalInstnaceResultList ();
        elem.FromBin (new ByteArray (data));
        return elem;
    }
    /// <summary>
    /// Registered for kMSGIDX_REP_CLASSIACL_MODEL_REWARD and decodes a RepClassicalModelReward.
    /// </summary>
    object ParseRepClassicalModelReward (byte[] data) {
        RepClassicalModelReward elem = new RepClassicalModelReward ();
        elem.FromBin (new ByteArray (data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_CARRER_CHATER_REWARD and decodes a RepCarrerChaterReward.
    /// </summary>
    object ParseRepCarrerChaterReward (byte[] data) {
        RepCarrerChaterReward elem = new RepCarrerChaterReward ();
        elem.FromBin (new ByteArray (data));
        return elem;
    }
    
    /// <summary>
    /// Pool of reusable instance car info objects. It is empty until the first such message and
    /// then holds thirty entries for the rest of the component's life.
    /// </summary>
    List<RepInstanceCarInfo> elem_RepInstanceCarInfo = new List<RepInstanceCarInfo>();
    /// <summary>
    /// Counts the instance car info messages parsed so far. Taken modulo the pool size, it picks
    /// the slot to reuse.
    /// </summary>
    int Number_RepInstanceCarInfo = 0;
    /// <summary>
    /// Decodes into a rotating slot instead of allocating. A returned object stays intact only
    /// until thirty more of these messages arrive, so consumers must finish with it or copy it
    /// before then.
    /// </summary>
    object ParseInstanceCarInfo (byte[] data) {
        // The pool is filled once, on the first message, because the list is never cleared here.
        if (elem_RepInstanceCarInfo.Count <= 0)
        {
            // Creates thirty empty objects. This count is the number of messages whose results can
            // be held at the same time before reuse.
            for(int i=0;i<30;i++)
            {
                elem_RepInstanceCarInfo.Add(new RepInstanceCarInfo());
            }
        }
        // The counter is incremented before use, so the first message fills slot 1, not slot 0.
        // With thirty slots, message 30 lands in slot 0 and message 31 overwrites slot 1 again.
        Number_RepInstanceCarInfo++;
        // The same index is computed here and on the next line; the counter does not change in
        // between, so the object that is filled is the one returned.
        elem_RepInstanceCarInfo[Number_RepInstanceCarInfo%elem_RepInstanceCarInfo.Count].FromBin(new ByteArray(data));
        return elem_RepInstanceCarInfo[Number_RepInstanceCarInfo%elem_RepInstanceCarInfo.Count];
    }
    /// <summary>
    /// Registered for kMSGIDX_REP_NEW_TOKEN, and decodes a new RepNewToken.
    /// </summary>
    object ParseRepNewToken (byte[] data) {
        RepNewToken elem = new RepNewToken ();
        elem.FromBin (new ByteArray (data));
        return elem;
    }

    /// <summary>
    /// Decodes the challenge range list into a new RepChallengeRangeList.
    /// </summary>
    object ParseRepChallengeRangeList(byte[] data)
    {
        RepChallengeRangeList elem = new RepChallengeRangeList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the full active list; ParseRepActiveChange handles single changes.
    /// </summary>
    object ParseRepShowActiveList(byte[] data)
    {
        RepShowActiveList elem = new RepShowActiveList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes an active change into a new RepActiveChange.
    /// </summary>
    object ParseRepActiveChange(byte[] data)
    {
        RepActiveChange elem = new RepActiveChange();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Decodes the active code result into a new RepActiveCodeResult.
    /// </summary>
    object ParseRepActiveCodeResult(byte[] data)
    {
        RepActiveCodeResult elem = new RepActiveCodeResult();
        elem.FromBin(new ByteArray(data));
        return elem;
    }

    /// <summary>
    /// Registered for kMSGIDX_REP_MADMAN_RACE_LIST; the decoded type is RepMadManRankList.
    /// </summary>
    object ParseRepMadMenRankList(byte[] data)
    {
        RepMadManRankList elem = new RepMadManRankList();
        elem.FromBin(new ByteArray(data));
        return elem;
    }


}
