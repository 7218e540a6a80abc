/*
 * Turns game-side request events into outgoing network sends, so callers raise an event rather
 * than touching the connection. OnEnable binds each request message id to a handler and OnDisable
 * removes the same bindings. Almost every handler passes its argument to SendData, which checks
 * that it is a PacketBase, optionally logs its members, and raises EVENT_WEB_REQUEST_SEND with the
 * packet's ToBin() form for the transport layer. Only OnHandleReqSceneResLoad,
 * OnHandleReqInstancePassInfo and OnHandleReqRankObjInfo check UseServer. When that is false, they
 * build a canned reply object and raise the matching reply event themselves, so screens can run
 * without a server.
 */
using System;

/// <summary>
/// Derives from Controller for RegistEvent, UnRegistEvent and SendEvent. This class keeps no
/// per-request state: each packet goes straight out, and any replies come back through events this
/// class does not handle.
/// </summary>
public class NetEventSender
	: Controller
{
	/// <summary>
	/// Public switch, on by default, so every packet that passes SendData's type check is dumped
	/// through NetLog before it is sent; set it to false to silence that per-packet output.
	/// </summary>
	public bool IsEnableDebugSendLog = true;

	/// <summary>
	/// Starts true, so a fresh sender simulates the three locally answerable requests until either
	/// ForceUseLocalSimulate(false) is called or GlobalValueManager reports a connection.
	/// </summary>
	private bool m_ForceUseLocalSimulate = true;

	public NetEventSender()
	{
	}

	/// <summary>
	/// Setting this to false makes UseServer true no matter what GlobalValueManager.GetConnect()
	/// returns. Setting it to true only enables simulation while GetConnect() is false. It affects
	/// only the handlers that read UseServer; every other request is always sent.
	/// </summary>
	public void ForceUseLocalSimulate(bool vValue)
	{
		this.m_ForceUseLocalSimulate = vValue;
	}

	/// <summary>
	/// Truth table traced from the expression: forced flag false gives true, whatever the
	/// connection. With the flag true and GetConnect() true, it still gives true. It is false only
	/// when the flag is true and GetConnect() is false. With default settings it therefore follows
	/// GetConnect() exactly. It is evaluated on every read, so a connection change takes effect on
	/// the next request.
	/// </summary>
	private bool UseServer
	{
		get
		{
			return !this.m_ForceUseLocalSimulate || GlobalValueManager.GetConnect();
		}
	}

	/// <summary>
	/// Binds each request message id to its handler. Every id added here needs a matching removal
	/// in OnDisable, and a new request type needs a handler method plus entries in both lists.
	/// Several handler names differ from their ids, so search by id when tracing a message.
	/// </summary>
	private void OnEnable()
	{
		// Requests from the login and character-entry sequence are registered first. All of these
		// are plain pass-throughs to SendData.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENCRYPT_INFO, new RegistFunction(this.OnHandleReqEncryptInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN_INFO_LOG, new RegistFunction(this.OnHandleLoginInfoLog));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_HEART_BEAT, new RegistFunction(this.OnHandleReqHeartBeat));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SPEED_HACK_CHECK, new RegistFunction(this.OnHandleReqSpeedHackCheck));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN, new RegistFunction(this.OnHandleReqLogin));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHARACTER_LIST, new RegistFunction(this.OnHandleReqCharacterList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CREATE_CHARACTER, new RegistFunction(this.OnHandleReqCreateCharacter));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENTERGAME, new RegistFunction(this.OnHandleReqEnterGame));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENTER_SCENE, new RegistFunction(this.OnHandleEnterScene));
		// The three ids bound to simulating handlers are this one, kMSGIDX_REQ_INSTANCE_PASS_INFO
		// and kMSGIDX_REQ_RANK_OBJ; without a server, each of them produces a local reply event.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, new RegistFunction(this.OnHandleReqSceneResLoad));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INSTANCE_PASS_INFO, new RegistFunction(this.OnHandleReqInstancePassInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO, new RegistFunction(this.OnHandleReqGlabalReflashSceneInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_COMPETITION_RESET_TIME, new RegistFunction(this.OnHandleReqComResetTimeInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_OPEN_ACTIVITY_INIT_LIST, new RegistFunction(this.OnHandleReqOpenActivityList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHAR_NAME_LIST, new RegistFunction(this.OnHandleReqCharNameList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANE_CITY, new RegistFunction(this.OnHandleReqChaneCity));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_USE, new RegistFunction(this.OnHandleReqItemUse));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_EQUIP, new RegistFunction(this.OnHandleReqItemEquip));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_UNEQUIP, new RegistFunction(this.OnHandleReqItemUnEquip));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_LEVELUP, new RegistFunction(this.OnHandleReqItemLevelUp));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_COMPOSE, new RegistFunction(this.OnHandleReqItemCompose));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_CREATE, new RegistFunction(this.OnHandleReqItemCreate));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_QUERYBAG, new RegistFunction(this.OnHandleReqPackItemList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIN_THING_LEVELUP, new RegistFunction(this.OnHandleReqComponentUpgrade));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_SELL, new RegistFunction(this.OnHandleReqItemSell));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_COMPOSE_MATER, new RegistFunction(this.OnHandleReqItemComposeMater));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SELECT_CAR_GIRL, new RegistFunction(this.OnHandleReqSelectCarGirl));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_OPERATOR_CAR_GIRL, new RegistFunction(this.OnHandleReqOperatorCarGirl));
		// kMSGIDX_REQ_GET_TREASURE is handled by OnHandleReqOpenIndiana; the names do not match,
		// but it is an ordinary pass-through.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_TREASURE, new RegistFunction(this.OnHandleReqOpenIndiana));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD, new RegistFunction(this.OnHandleGetAchievementAward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST, new RegistFunction(this.OnHandleReqAchievementTest));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_DRIVE_LEVEL, new RegistFunction(this.ReqDriveLevel));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, new RegistFunction(this.ReqCarTeamOperation));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_LEVEL_RANK, new RegistFunction(this.ReqCarTeamLevelRank));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_RANK_OBJ, new RegistFunction(this.OnHandleReqRankObjInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GROUP_SET_PLACARD, new RegistFunction(this.OnHandleGroupSetPlacard));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PRESENT_ENERGY, new RegistFunction(this.ReqPresentEnergy));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOAD_TX_FRIEND_LIST, new RegistFunction(this.ReqLoadTXFriendList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_FRIEND_OPERATOR, new RegistFunction(this.ReqFriendOperator));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PLAYER_DETAIL_INFO, new RegistFunction(this.ReqPlayerDetailInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SEARCH_PLAYER, new RegistFunction(this.ReqSearchPlayer));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_TASK_AWARD, new RegistFunction(this.ReqGetTaskAward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TASK_TEST, new RegistFunction(this.ReqTaskTest));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_AWACD_COST_GIFT, new RegistFunction(this.OnHandleReqAwacdCostGift));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_RECEIVE_VIP_CARD_REWARD, new RegistFunction(this.OnHandleReqReceiveVipCardReward));
		// The mall buy id goes to OnHandleShopBuy, and the next two ids go to OnHandlePhysicalBuy
		// and OnHandleLoginReward, all plain forwards.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MALL_BUY_TYPE, new RegistFunction(this.OnHandleShopBuy));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_BUY_PHYSICAL, new RegistFunction(this.OnHandlePhysicalBuy));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, new RegistFunction(this.OnHandleLoginReward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_DEBUG_COMMAND, new RegistFunction(this.OnHandleDebugCommand));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_NOTICE_AWARD, new RegistFunction(this.OnHandleNoticAward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_CHAR_NOTICE_LIST, new RegistFunction(this.OnHandleNoticeList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIL_LIST, new RegistFunction(this.OnHandleMailList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_READ_MAIL, new RegistFunction(this.OnHandleReadMail));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TAKE_MAIL, new RegistFunction(this.OnHandleTakeMail));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_DELETE_MAIL, new RegistFunction(this.OnHandleReqDeleteMail));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIL_TEST, new RegistFunction(this.OnHandleMailTest));
		// kMSGIDX_REQ_TRANSFER is the one pass-through with a side effect: its handler caches the
		// request before sending.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, new RegistFunction(this.OnHandleReqTransfer));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, new RegistFunction(this.OnHandleReqInstanceResult));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME, new RegistFunction(this.OnHandleSysTiem));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INSTANCE_BUY_ITEM, new RegistFunction(this.OnHandleGameBuyItem));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INS_DELETE_USED_ITEM, new RegistFunction(this.OnHandleGameUseItem));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TURN_TABLE, new RegistFunction(this.OnHandleReqTurnTableInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SELECT_RACE_CAR, new RegistFunction(this.OnHandleSelectCar));
		// This id constant begins with an uppercase K, unlike its neighbours. It must be spelled
		// the same way here and in OnDisable, or the lookup will not resolve.
		base.RegistEvent(GameEvent.WebEvent.KMSGIDX_REQ_PAINT_RACE_CAR, new RegistFunction(this.OnHandlePrintCar));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INS_CAR_AI_INFO, new RegistFunction(this.OnHandleInsAICarInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES, new RegistFunction(this.OnHandleReqTotalOfferRewardTimes));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHAT, new RegistFunction(this.OnHandleChatInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_BAND_CHAT_LIST, new RegistFunction(this.OnHandleGuildChatListInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_NOTICE_SYSTEM, new RegistFunction(this.OnHandleNoticeSys));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SIGN_NAME_SETTINGS, new RegistFunction(this.OnHandleSignName));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANE_NAME, new RegistFunction(this.OnHandleChangeName));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GROUP_OPERATOR, new RegistFunction(this.OnHandleReqGroupOP));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SYNC_CAR_INFO, new RegistFunction(this.OnHandleReqSyncCarInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PING, new RegistFunction(this.OnHandleReqPingInfo));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_PVP_RES_LOADED, new RegistFunction(this.OnHandleReqPvpResLoaded));
		// kMSGIDX_CALC_PVP_RESULT is bound to OnHandleReqPvpResult, which is declared near the end
		// of the class.
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_CALC_PVP_RESULT, new RegistFunction(this.OnHandleReqPvpResult));
		// kMSGIDX_REQ_FRIEND_SPECIAL_DATA is kMSGIDX_REQ_SEARCH_PLAYER (5319), which sends it: registered twice, each packet went twice
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD, new RegistFunction(this.OnHandleReqClassicalItegralReward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CARRER_RANK_CHANGE, new RegistFunction(this.OnHandleReqCarrerRankChange));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SAVE_MONEY_COUNT, new RegistFunction(this.OnHandleReqSaveMoneyCount));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CLIENT_SETTINGS, new RegistFunction(this.OnHandleReqClientSettings));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INTEGRAL_PVP_FAIL, new RegistFunction(this.OnHandleReqInsPVPFail));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INVITE_PVP, new RegistFunction(this.OnHandleReqInvitePvp));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PVP_ADD, new RegistFunction(this.OnHandleReqPvpAdd));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PVP_QUIT, new RegistFunction(this.OnHandleReqPvpQuit));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_NEW_HAND_AWARD, new RegistFunction(this.OnHandleReqNewHandAward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHATER_REWARD, new RegistFunction(this.OnHandleReqChaterReward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST, new RegistFunction(this.OnHandleReqChallengeRankList));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_ACTIVE_AWARD, new RegistFunction(this.OnHandleReqActivityReward));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACTIVE_TEST, new RegistFunction(this.OnHandleReqActiveTest));
		base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MADMAN_RANK_LIST, new RegistFunction(this.OnHandleReqMadMenRankList));
	}

	/// <summary>
	/// Removes the handlers bound in OnEnable. Each call builds a new RegistFunction over the same
	/// instance method, and C# delegates with the same target and method compare equal, so each one
	/// equals the delegate added earlier. The order differs slightly from OnEnable, for example
	/// around select-car and turn-table, which does not matter for removal by id.
	/// </summary>
	private void OnDisable()
	{
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENCRYPT_INFO, new RegistFunction(this.OnHandleReqEncryptInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN_INFO_LOG, new RegistFunction(this.OnHandleLoginInfoLog));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_HEART_BEAT, new RegistFunction(this.OnHandleReqHeartBeat));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SPEED_HACK_CHECK, new RegistFunction(this.OnHandleReqSpeedHackCheck));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOGIN, new RegistFunction(this.OnHandleReqLogin));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHARACTER_LIST, new RegistFunction(this.OnHandleReqCharacterList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CREATE_CHARACTER, new RegistFunction(this.OnHandleReqCreateCharacter));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENTERGAME, new RegistFunction(this.OnHandleReqEnterGame));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ENTER_SCENE, new RegistFunction(this.OnHandleEnterScene));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, new RegistFunction(this.OnHandleReqSceneResLoad));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INSTANCE_PASS_INFO, new RegistFunction(this.OnHandleReqInstancePassInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO, new RegistFunction(this.OnHandleReqGlabalReflashSceneInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_COMPETITION_RESET_TIME, new RegistFunction(this.OnHandleReqComResetTimeInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_OPEN_ACTIVITY_INIT_LIST, new RegistFunction(this.OnHandleReqOpenActivityList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHAR_NAME_LIST, new RegistFunction(this.OnHandleReqCharNameList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANE_CITY, new RegistFunction(this.OnHandleReqChaneCity));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_USE, new RegistFunction(this.OnHandleReqItemUse));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_EQUIP, new RegistFunction(this.OnHandleReqItemEquip));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_UNEQUIP, new RegistFunction(this.OnHandleReqItemUnEquip));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_LEVELUP, new RegistFunction(this.OnHandleReqItemLevelUp));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_COMPOSE, new RegistFunction(this.OnHandleReqItemCompose));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_CREATE, new RegistFunction(this.OnHandleReqItemCreate));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_QUERYBAG, new RegistFunction(this.OnHandleReqPackItemList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIN_THING_LEVELUP, new RegistFunction(this.OnHandleReqComponentUpgrade));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_SELL, new RegistFunction(this.OnHandleReqItemSell));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_COMPOSE_MATER, new RegistFunction(this.OnHandleReqItemComposeMater));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SELECT_CAR_GIRL, new RegistFunction(this.OnHandleReqSelectCarGirl));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_OPERATOR_CAR_GIRL, new RegistFunction(this.OnHandleReqOperatorCarGirl));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_TREASURE, new RegistFunction(this.OnHandleReqOpenIndiana));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD, new RegistFunction(this.OnHandleGetAchievementAward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST, new RegistFunction(this.OnHandleReqAchievementTest));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_DRIVE_LEVEL, new RegistFunction(this.ReqDriveLevel));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_OPERATION, new RegistFunction(this.ReqCarTeamOperation));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_TEAM_LEVEL_RANK, new RegistFunction(this.ReqCarTeamLevelRank));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_RANK_OBJ, new RegistFunction(this.OnHandleReqRankObjInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GROUP_SET_PLACARD, new RegistFunction(this.OnHandleGroupSetPlacard));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PRESENT_ENERGY, new RegistFunction(this.ReqPresentEnergy));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_LOAD_TX_FRIEND_LIST, new RegistFunction(this.ReqLoadTXFriendList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_FRIEND_OPERATOR, new RegistFunction(this.ReqFriendOperator));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PLAYER_DETAIL_INFO, new RegistFunction(this.ReqPlayerDetailInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SEARCH_PLAYER, new RegistFunction(this.ReqSearchPlayer));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_TASK_AWARD, new RegistFunction(this.ReqGetTaskAward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TASK_TEST, new RegistFunction(this.ReqTaskTest));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_AWACD_COST_GIFT, new RegistFunction(this.OnHandleReqAwacdCostGift));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_RECEIVE_VIP_CARD_REWARD, new RegistFunction(this.OnHandleReqReceiveVipCardReward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MALL_BUY_TYPE, new RegistFunction(this.OnHandleShopBuy));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_BUY_PHYSICAL, new RegistFunction(this.OnHandlePhysicalBuy));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS, new RegistFunction(this.OnHandleLoginReward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_DEBUG_COMMAND, new RegistFunction(this.OnHandleDebugCommand));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_NOTICE_AWARD, new RegistFunction(this.OnHandleNoticAward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_CHAR_NOTICE_LIST, new RegistFunction(this.OnHandleNoticeList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIL_LIST, new RegistFunction(this.OnHandleMailList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_READ_MAIL, new RegistFunction(this.OnHandleReadMail));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TAKE_MAIL, new RegistFunction(this.OnHandleTakeMail));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_DELETE_MAIL, new RegistFunction(this.OnHandleReqDeleteMail));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MAIL_TEST, new RegistFunction(this.OnHandleMailTest));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, new RegistFunction(this.OnHandleReqTransfer));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, new RegistFunction(this.OnHandleReqInstanceResult));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME, new RegistFunction(this.OnHandleSysTiem));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INSTANCE_BUY_ITEM, new RegistFunction(this.OnHandleGameBuyItem));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INS_DELETE_USED_ITEM, new RegistFunction(this.OnHandleGameUseItem));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SELECT_RACE_CAR, new RegistFunction(this.OnHandleSelectCar));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TURN_TABLE, new RegistFunction(this.OnHandleReqTurnTableInfo));
		base.UnRegistEvent(GameEvent.WebEvent.KMSGIDX_REQ_PAINT_RACE_CAR, new RegistFunction(this.OnHandlePrintCar));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INS_CAR_AI_INFO, new RegistFunction(this.OnHandleInsAICarInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_TOTAL_OFFER_REWARD_TIMES, new RegistFunction(this.OnHandleReqTotalOfferRewardTimes));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHAT, new RegistFunction(this.OnHandleChatInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CAR_BAND_CHAT_LIST, new RegistFunction(this.OnHandleGuildChatListInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_NOTICE_SYSTEM, new RegistFunction(this.OnHandleNoticeSys));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SIGN_NAME_SETTINGS, new RegistFunction(this.OnHandleSignName));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANE_NAME, new RegistFunction(this.OnHandleChangeName));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_GROUP_OPERATOR, new RegistFunction(this.OnHandleReqGroupOP));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SYNC_CAR_INFO, new RegistFunction(this.OnHandleReqSyncCarInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PING, new RegistFunction(this.OnHandleReqPingInfo));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_PVP_RES_LOADED, new RegistFunction(this.OnHandleReqPvpResLoaded));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CALC_PVP_RESULT, new RegistFunction(this.OnHandleReqPvpResult));
		// This removal names kMSGIDX_REQ_QUIT_PVP, while OnEnable binds OnHandleReqPvpQuit under
		// kMSGIDX_REQ_PVP_QUIT, which is also removed further down.
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_QUIT_PVP, new RegistFunction(this.OnHandleReqPvpQuit));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD, new RegistFunction(this.OnHandleReqClassicalItegralReward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CARRER_RANK_CHANGE, new RegistFunction(this.OnHandleReqCarrerRankChange));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_SAVE_MONEY_COUNT, new RegistFunction(this.OnHandleReqSaveMoneyCount));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CLIENT_SETTINGS, new RegistFunction(this.OnHandleReqClientSettings));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INTEGRAL_PVP_FAIL, new RegistFunction(this.OnHandleReqInsPVPFail));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_INVITE_PVP, new RegistFunction(this.OnHandleReqInvitePvp));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PVP_ADD, new RegistFunction(this.OnHandleReqPvpAdd));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_PVP_QUIT, new RegistFunction(this.OnHandleReqPvpQuit));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_NEW_HAND_AWARD, new RegistFunction(this.OnHandleReqNewHandAward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHATER_REWARD, new RegistFunction(this.OnHandleReqChaterReward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHALLENGE_RANG_LIST, new RegistFunction(this.OnHandleReqChallengeRankList));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_ACTIVE_AWARD, new RegistFunction(this.OnHandleReqActivityReward));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACTIVE_TEST, new RegistFunction(this.OnHandleReqActiveTest));
		base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REQ_MADMAN_RANK_LIST, new RegistFunction(this.OnHandleReqMadMenRankList));
	}

	/// <summary>
	/// Common exit for every forwarded request and public for direct use. A null argument or any
	/// non-PacketBase object is logged as an error and dropped, with no event raised and no
	/// exception thrown. A null argument concatenates as an empty string in the message. Handlers
	/// still return null afterwards, so a caller cannot tell a dropped packet from a sent one.
	/// </summary>
	public void SendData(object arg)
	{
		zenvodor.protocol.PacketBase arg2 = arg as zenvodor.protocol.PacketBase;
		if (arg2 == null)
		{
			UnityEngine.Debug.LogError(string.Concat(new object[]
			{
				"arg:",
				arg,
				" is not inherit from PacketBase"
			}));
			return;
		}
		// Logging happens before serialization, so the dump shows the packet's fields as set by
		// the caller, even if ToBin later fails.
		if (this.IsEnableDebugSendLog)
		{
			GenericsSingleton<Net.NetLog>.Singleton().PrintPacketMember(arg2, true);
		}
		// Listeners of EVENT_WEB_REQUEST_SEND receive the serialized ToBin() result, not the
		// packet object. Local simulation replies, by contrast, pass their reply objects directly.
		base.SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_SEND, arg2.ToBin());
	}

	/// <summary>
	/// Template for the pass-through handlers: forward the raw argument to SendData and return
	/// null. The object return value that RegistFunction allows is never used to pass data back.
	/// Handlers below that follow this pattern without a different id or side effect are left
	/// uncommented.
	/// </summary>
	private object OnHandleReqEncryptInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleLoginInfoLog(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Heartbeat and the speed-hack check go out unconditionally. They do not consult UseServer, so
	/// they are sent even while local simulation is active.
	/// </summary>
	private object OnHandleReqHeartBeat(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqSpeedHackCheck(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqLogin(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqCharacterList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqCreateCharacter(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqEnterGame(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleEnterScene(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// When simulating, it does not send the request. Instead it raises kMSGIDX_REP_CD_TIME_LIST
	/// with an empty cooldown list (amount 0), so listeners waiting for that reply after scene
	/// resources load can continue as if the server had nothing to report.
	/// </summary>
	private object OnHandleReqSceneResLoad(object arg)
	{
		if (this.UseServer)
		{
			this.SendData(arg);
		}
		else
		{
			zenvodor.protocol.ss2c.RepCdTimeList repCdTimeList = new zenvodor.protocol.ss2c.RepCdTimeList();
			repCdTimeList.amount = 0;
			base.SendEvent(GameEvent.WebEvent.kMSGIDX_REP_CD_TIME_LIST, repCdTimeList);
		}
		return null;
	}

	private object OnHandleReqItemUse(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemEquip(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemUnEquip(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemLevelUp(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemCompose(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemCreate(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// When simulating, it fabricates a three-entry kMSGIDX_REP_INSTANCE_PASS_INFO reply in place
	/// of sending. The array length is taken from amount, so the two always agree.
	/// </summary>
	private object OnHandleReqInstancePassInfo(object arg)
	{
		if (this.UseServer)
		{
			this.SendData(arg);
		}
		else
		{
			zenvodor.protocol.ss2c.RepInstancePassInfo repInstancePassInfo = new zenvodor.protocol.ss2c.RepInstancePassInfo();
			repInstancePassInfo.amount = (ushort)3u;
			repInstancePassInfo.pass_info = new zenvodor.app.unit.CarrerClientEle[(int)repInstancePassInfo.amount];
			// The widening casts only compare the int counter with the ushort amount; with amount
			// 3, num runs 0, 1, 2.
			for (int num = 0; (long)num < (long)((ulong)repInstancePassInfo.amount); num++)
			{
				zenvodor.app.unit.CarrerClientEle carrerClientEle = new zenvodor.app.unit.CarrerClientEle();
				carrerClientEle.pass_info.cost_time = 300u;
				// UnityEngine.Random.Range with int arguments excludes the upper bound, so
				// destory_car falls in 30–59 and drift_distance in 1000–2999, new values on every
				// call.
				carrerClientEle.pass_info.destory_car = Convert.ToUInt16(UnityEngine.Random.Range(30, 60));
				carrerClientEle.pass_info.drift_distance = (uint)UnityEngine.Random.Range(1000, 3000);
				// Traced for num 0, 1, 2: star is 5, 4, 3; instance_id is 10001, 10002, 10003;
				// times is 0, 3, 6. cost_time is 300 in each entry.
				carrerClientEle.pass_info.star = (byte)(5 - num);
				carrerClientEle.pass_info.instance_id = (uint)(10001 + num);
				carrerClientEle.times = (uint)(num * 3);
				repInstancePassInfo.pass_info[num] = carrerClientEle;
			}
			// The reply object is raised directly as the event argument, not serialized, so
			// listeners get the same typed object they would get after the server reply is
			// decoded.
			base.SendEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_PASS_INFO, repInstancePassInfo);
		}
		return null;
	}

	private object OnHandleReqGlabalReflashSceneInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// When simulating, it answers with a six-entry ranking built from the request itself. The
	/// argument is cast to ReqRankObj and its rank_type, rank_time_type and instance_idx are echoed
	/// back, so the reply matches the board the caller asked for.
	/// </summary>
	private object OnHandleReqRankObjInfo(object arg)
	{
		if (this.UseServer)
		{
			this.SendData(arg);
		}
		else
		{
			zenvodor.protocol.ss2c.RankOperatorResultList rankOperatorResultList = new zenvodor.protocol.ss2c.RankOperatorResultList();
			rankOperatorResultList.amount = (ushort)6u;
			zenvodor.protocol.c2ss.ReqRankObj reqRankObj = arg as zenvodor.protocol.c2ss.ReqRankObj;
			rankOperatorResultList.rank_type = reqRankObj.rank_type;
			rankOperatorResultList.rank_time_type = reqRankObj.rank_time_type;
			// The local player is always reported at rank 7 with score 50, outside the six listed
			// entries.
			rankOperatorResultList.self_ranking = 7u;
			rankOperatorResultList.self_score = 50u;
			rankOperatorResultList.instance_idx = reqRankObj.instance_idx;
			// Entries are filled into the reply's existing elems array by index 0–5; this method
			// does not allocate that array.
			for (int num = 0; (long)num < (long)((ulong)rankOperatorResultList.amount); num++)
			{
				zenvodor.protocol.ss2c.RepRankObjItemElem repRankObjItemElem = new zenvodor.protocol.ss2c.RepRankObjItemElem();
				// char_idx is random in 1000–1999 (upper bound excluded), so two rows can share an
				// id. Ranking runs 1–6 and score is ranking × 100, giving 100, 200, … 600 from
				// first to sixth.
				repRankObjItemElem.char_idx = Convert.ToUInt32(UnityEngine.Random.Range(1000, 2000));
				repRankObjItemElem.ranking = (uint)(num + 1);
				repRankObjItemElem.score = repRankObjItemElem.ranking * 100u;
				rankOperatorResultList.elems[num] = repRankObjItemElem;
			}
			base.SendEvent(GameEvent.WebEvent.kMSGIDX_REP_RANK_OBJ, rankOperatorResultList);
		}
		return null;
	}

	private object OnHandleGroupSetPlacard(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqComResetTimeInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqCharNameList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqChaneCity(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqOpenActivityList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqTurnTableInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_ITEM_QUERYBAG; the item handlers around it forward item requests
	/// unchanged.
	/// </summary>
	private object OnHandleReqPackItemList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_MAIN_THING_LEVELUP, not to an id with "component" in its name.
	/// </summary>
	private object OnHandleReqComponentUpgrade(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemSell(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqItemComposeMater(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqSelectCarGirl(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqOperatorCarGirl(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqOpenIndiana(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleGetAchievementAward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqAchievementTest(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// The Req* handlers from here to ReqTaskTest drop the OnHandle prefix but behave like the
	/// rest: forward and return null.
	/// </summary>
	private object ReqDriveLevel(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqCarTeamOperation(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqCarTeamLevelRank(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Same forward-and-return-null body as its neighbours; OnEnable binds no message id to it.
	/// </summary>
	private object ReqCarTeamHistoryRank(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqPresentEnergy(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqLoadTXFriendList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqFriendOperator(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqPlayerDetailInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqSearchPlayer(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqGetTaskAward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object ReqTaskTest(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleShopBuy(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_BUY_PHYSICAL; the following OnHandleLoginReward is bound to
	/// kMSGIDX_REQ_ONLINE_RECEIVE_AWARDS.
	/// </summary>
	private object OnHandlePhysicalBuy(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleLoginReward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Debug command packets follow the same path as gameplay requests, including the NetLog dump
	/// when IsEnableDebugSendLog is on.
	/// </summary>
	private object OnHandleDebugCommand(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleNoticAward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleNoticeList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// The mail handlers that follow (list, read, take, delete, test) are independent forwards, so
	/// any order between those requests is the caller's to keep.
	/// </summary>
	private object OnHandleMailList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReadMail(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleTakeMail(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqDeleteMail(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleMailTest(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Stores the request in GlobalCacheValueManager.m_LastReqTransfer before sending, so other
	/// code can read the last transfer request later. The `as` cast stores null for any other
	/// argument type. The store happens even if SendData then drops the argument, and each call
	/// overwrites the previous value.
	/// </summary>
	private object OnHandleReqTransfer(object arg)
	{
		GlobalCacheValueManager.m_LastReqTransfer = (arg as zenvodor.protocol.c2ss.ReqTransfer);
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqInstanceResult(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleGameBuyItem(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME and forwarded like any other request.
	/// </summary>
	private object OnHandleSysTiem(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleSelectCar(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to KMSGIDX_REQ_PAINT_RACE_CAR despite the "Print" in its name.
	/// </summary>
	private object OnHandlePrintCar(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleInsAICarInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqTotalOfferRewardTimes(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqAwacdCostGift(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqReceiveVipCardReward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_INS_DELETE_USED_ITEM, the in-instance counterpart of
	/// OnHandleGameBuyItem above.
	/// </summary>
	private object OnHandleGameUseItem(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleChangeName(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleSignName(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleChatInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_CAR_BAND_CHAT_LIST; general chat goes through OnHandleChatInfo instead.
	/// </summary>
	private object OnHandleGuildChatListInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleNoticeSys(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqGroupOP(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Car sync and ping requests go out unconditionally, so they need a live transport even when
	/// the simulation flag is set.
	/// </summary>
	private object OnHandleReqSyncCarInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqPingInfo(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_PVP_RES_LOADED. Unlike the scene resource-loaded handler, it has no local
	/// simulation branch.
	/// </summary>
	private object OnHandleReqPvpResLoaded(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Registered under kMSGIDX_REQ_PVP_QUIT; OnDisable removes it under both that id and
	/// kMSGIDX_REQ_QUIT_PVP.
	/// </summary>
	private object OnHandleReqPvpQuit(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqNewHandAward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqChaterReward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqChallengeRankList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_ACTIVE_AWARD, an id without the REQ_ part.
	/// </summary>
	private object OnHandleReqActivityReward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqActiveTest(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqMadMenRankList(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Same forward body as the other handlers; OnEnable registers no message id for it.
	/// </summary>
	private object OnHandleReqFriendSpecialData(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqClassicalItegralReward(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqCarrerRankChange(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqSaveMoneyCount(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Receives kMSGIDX_CALC_PVP_RESULT and forwards it; nothing is computed locally.
	/// </summary>
	private object OnHandleReqPvpResult(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqClientSettings(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqInsPVPFail(object arg)
	{
		this.SendData(arg);
		return null;
	}

	private object OnHandleReqInvitePvp(object arg)
	{
		this.SendData(arg);
		return null;
	}

	/// <summary>
	/// Bound to kMSGIDX_REQ_PVP_ADD; the other PvP entry requests (invite, fail) above are plain
	/// forwards as well.
	/// </summary>
	private object OnHandleReqPvpAdd(object arg)
	{
		this.SendData(arg);
		return null;
	}
}
