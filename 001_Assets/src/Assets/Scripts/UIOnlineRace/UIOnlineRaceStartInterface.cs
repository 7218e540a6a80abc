/*
 * Runs the waiting room for an online race, from the join request until the race level is started.
 * ShowUI stores the race settings, adds the local player to the shared playersInfo roster, draws
 * the grid, sends a join request and arms a 15-second timeout. Group add and quit replies edit the
 * roster and redraw it. The car-info notification builds mCacheSendInfo, assigns a control role to
 * each racer, tunes the robot cars and starts the countdown. Update ticks the countdown and the
 * invite lock each frame, and an enter-scene reply either acknowledges loading, closes the screen,
 * or fills in level data and starts the race through EnterScene. Start reads the raceInfo field,
 * so ShowUI must have set it before Start runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 在线赛开始界面
/// </summary>
public class UIOnlineRaceStartInterface : UIBase
{
    /// <summary>
    /// Instantiated once per roster entry by CreateNewItem; RefreshPlayersPanelInfo calls
    /// UIShowOnlinePlayerInfo on each copy, so the prefab needs that component.
    /// </summary>
    public UnityEngine.Object itemPrefab;               //列表元素prefab
    /// <summary>
    /// Placeholder slot prefab used to pad the grid up to m_ColumnLimit; each copy needs a
    /// UIShowOnlinePlayerInfo_Alpha component.
    /// </summary>
    public UnityEngine.Object item_AlphaPrefab;
    /// <summary>
    /// Roster shared by every handler and by the panel. The add paths remove any entry with the
    /// same char_id before adding, so a repeated id replaces the old entry and moves it to the end
    /// of the list.
    /// </summary>
    private List<OnlinePlayerInfo> playersInfo = new List<OnlinePlayerInfo>();
    private List<DataLevelEnemySendInfo> carDataInfo = new List<DataLevelEnemySendInfo>();
    //不同实例对应的总人数限制
    private int m_ColumnLimit = 6;

    public UILabel playerCount;    //参赛人数
    public UILabel countDownLabel; //倒计时标签
    public UILabel titleLabel;
    public UILabel textLabel;
    public UIButton cancelButton;   //退出房间按钮
    public UIGrid grid; 
    /// <summary>
    /// Input-blocking overlay, turned on and off through MaskControl.
    /// </summary>
    public UnityEngine.GameObject preMask;
    LevelDataInfo currentLevelData;
    /// <summary>
    /// Set by ShowUI from its argument and null until then; the timers, the panel and the request
    /// builders all dereference it.
    /// </summary>
    RaceInfo raceInfo;
    /// <summary>
    /// Set true by the car-info handler and false when the countdown reaches zero; while it is
    /// false in a non-Single mode, the cancel button acts as an invite button.
    /// </summary>
    bool canCountDown = false;
    /// <summary>
    /// 倒计时
    /// </summary>
    float currentTimeSpan = 5.05f;
    /// <summary>
    /// Scene object index taken from the PVP enter-scene reply.
    /// </summary>
    UInt64 sceneObjID;
    /// <summary>
    /// Scene type looked up in ShowUI from mode and car quality; an enter-scene reply with this
    /// scene type only gets a resource-loaded acknowledgement.
    /// </summary>
    UInt32 serverID;
    /// <summary>
    /// Accumulates frame time; each time it reaches 1 it drops by 1 and the label scale tween
    /// replays, so the number pulses about once a second.
    /// </summary>
    float durationSpan = 0;

    /// <summary>
    /// Seconds left before the button unlocks after an invite; decreases only while canReqFri is
    /// set, and is restored to 30 when it runs out.
    /// </summary>
    float reqFriendTimeSpan = 30;//邀请好友的时间
    /// <summary>
    /// Cached on first use from the countdown label.
    /// </summary>
    TweenScale_Extern tweenScale;
    DataConfigCar configCarInstance;  //车辆管理器对象
    /// <summary>
    /// Set by QuitRoom when an invite is sent. It is cleared by ReqFriendCountDown on timeout, or
    /// by RefreshPlayersPanelInfo once the button is back in cancel mode.
    /// </summary>
    bool canReqFri;//是否发起邀请好友的请求

    /// <summary>
    /// Created by the first car-info notification and kept; later notifications append to its
    /// lists. It becomes the payload of EVENT_FIGHT_INIT_LEVEL.
    /// </summary>
    DataLevelSendInfo mCacheSendInfo = null;

    /// <summary>
    /// Holds the entry most recently built for the local player in the car-info handler.
    /// </summary>
    DataLevelCarSendInfo tmpUserInfo;

    bool IsReceivePVPInfo;
    bool IsReceiveEnterScene;

    /// <summary>
    /// Sets the title from the race config and wires the cancel button to QuitRoom.
    /// </summary>
    void Start()
    {
        // This local raceInfo shadows the field of the same name; only the title uses it, and a
        // null lookup falls back to the fixed title.
        RaceDataInfo raceInfo = DataConfigRace.Singleton().GetTargetRace(7, MainType.None);  //在线赛
        if (raceInfo != null)
        {
            SetTitle(raceInfo.Name);
        }
        else
        {
            SetTitle("在线赛");
        }

        //监听退出按钮事件
        UIEventListener.Get(cancelButton.gameObject).onClick = QuitRoom;
        // Uses the field set by ShowUI. A quality outside 1 to 6 gives an empty prefix, so only
        // the suffix shows.
        titleLabel.text = GetRaceDegree(this.raceInfo.carQuality) + "比赛即将开始";
    }

    /// <summary>
    /// Both group add and group quit replies go to the same handler, which tells them apart by
    /// runtime type. Each registration here is undone in OnDisable, so a hidden screen stops
    /// reacting to server messages.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PVP_GROUP_ADD, OnHandleReceivePVPInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PVP_QUIT, OnHandleReceivePVPInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_NOTIFY_PVP_CAR_INFO, OnHandlePVPCarInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterScene);

        RegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleWebReloginReady);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PVP_GROUP_ADD, OnHandleReceivePVPInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PVP_QUIT, OnHandleReceivePVPInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_NOTIFY_PVP_CAR_INFO, OnHandlePVPCarInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterScene);

        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleWebReloginReady);
    }

	/// <summary>
	/// Both timers run every frame, and each one returns early unless its flag is set.
	/// </summary>
	void Update ()
    {
        CountDown();
        ReqFriendCountDown();
	}

    /// <summary>
    /// Keeps the button locked for about 30 seconds after an invite, then unlocks it, clears the
    /// gray sprite and resets the timer, so the next invite gets the full wait again.
    /// </summary>
    void ReqFriendCountDown()//第三种情况的倒计时
    {
        if (canReqFri && this.raceInfo.m_RaceModel != PvpModel.Single)//在邀请好友状态并且不是单人PVP
        {
            if (reqFriendTimeSpan > 0)
            {
                reqFriendTimeSpan -= Time.deltaTime;
            }
            else
            {
                canReqFri = false;
                reqFriendTimeSpan = 30;
                cancelButton.SetEnable(true);
                cancelButton.tweenTarget.GetComponent<UISprite>().m_IsGray = false;
            }
        }
    }

    /// <summary>
    /// 人满倒计时
    /// </summary>
    void CountDown()
    {
        // Does nothing until the car-info notification has set canCountDown.
        if (!canCountDown)
        {
            return;
        }

        if (currentTimeSpan > 0)
        {
            currentTimeSpan -= Time.deltaTime;
            // The int cast truncates, so 4.9 seconds left shows as 4.
            countDownLabel.text = ((int)currentTimeSpan).ToString();

            // Once 3.1 seconds or less remain, the cancel sprite is grayed and the mask blocks
            // input. This repeats every frame and has no further effect after the first.
            if (currentTimeSpan <= 3.1f)
            {
                cancelButton.GetComponentInChildren<UISprite>().m_IsGray = true;
                MaskControl(true);
            }

            if (durationSpan >= 1)
            {
                durationSpan--;
                if (tweenScale == null)
                {
                    // Assumes the countdown label carries a TweenScale_Extern component.
                    tweenScale = countDownLabel.gameObject.GetComponent<TweenScale_Extern>();
                }
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
            }
            else
            {
                durationSpan += Time.deltaTime;
            }
        }
        else
        {
            // At zero, the timer stops and resets. If no enter-scene reply arrives within 15
            // seconds, NoRepEnterScene quits the room.
            canCountDown = false;
            currentTimeSpan = 5;
            // The method is invoked by its name as a string, so renaming NoRepEnterScene breaks
            // this call without any compile error.
            Invoke("NoRepEnterScene", 15f);
        }
    }



    #region 请求

    /// <summary>
    /// 发送加入请求
    /// </summary>
    void SendJoin()
    {
        // Joins with the first selected car, so selectedCarIDs must hold at least one id; the car
        // index is read back from the user's car port.
        ReqPvpAdd req = new ReqPvpAdd();
        req.model_type = raceInfo.m_RaceModel;
        req.car_idx = DataUserManager.Singleton().GetUserCarPort().GetCarDataWithCarID(raceInfo.selectedCarIDs[0]).m_CarID;

        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_PVP_ADD, req);
    }

    /// <summary>
    /// Timeout path, armed by ShowUI and by the end of the countdown. It shows a tip whose button
    /// runs TipControl, and it sends a quit request right away without waiting for the tip.
    /// </summary>
    void NoRepEnterScene()
    {
        LogManager.Log("由于服务器长时间没应答，你已经自动退出房间！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_ONLINE_CANNOTENTER"), new string[] { Localization.Get("COMMON_KNOW") }, null, TipControl));
        SendQuit();
    }

    /// <summary>
    /// The signature matches the tip callback; both arguments are ignored and a full logout is
    /// triggered.
    /// </summary>
    void TipControl(int vIndex, object vObj)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, null);
    }
    /// <summary>
    /// The single button does two jobs: while the room is still waiting in a non-Single mode it
    /// sends an invite and locks itself; in every other case it leaves the room.
    /// </summary>
    void QuitRoom(UnityEngine.GameObject arg)
    {
        if (!canCountDown && this.raceInfo.m_RaceModel != PvpModel.Single)//还在等待好友的状态
        {
            ReqInvitePvp invite = new ReqInvitePvp();
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_INVITE_PVP, invite);
            cancelButton.SetEnable(false);
            cancelButton.tweenTarget.GetComponent<UISprite>().m_IsGray = true;
            canReqFri = true;
        }
        else
        {
            SendQuit();
        } 
    }

    /// <summary>
    /// Shared by the cancel button, the timeout and OnClickReturn; the request carries no fields.
    /// </summary>
    void SendQuit()
    {
        ReqPvpQuit pvpQuit = new ReqPvpQuit();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_PVP_QUIT, pvpQuit);
    }
    #endregion

    #region 响应
    /// <summary>
    /// Handles both group add and group quit replies. An add reply turns each element into an
    /// OnlinePlayerInfo. Robot scores come straight from the server, while player scores are
    /// computed locally by GetTotalCarScore and come out as 0 when the car has no modules or no
    /// parts.
    /// </summary>
    object OnHandleReceivePVPInfo(object pSender)
    {
        zenvodor.protocol.ss2c.RepPvpGroupAdd GroupMemberInfo = pSender as zenvodor.protocol.ss2c.RepPvpGroupAdd;
        if (GroupMemberInfo != null)
        {
            // Only add replies cancel the pending timeout; quit replies leave it running.
            CancelInvoke("NoRepEnterScene");
            OnlinePlayerInfo player;

            // Iterates by the reply's amount field, so amount must not exceed the length of elems.
            for (int i = 0; i < GroupMemberInfo.amount; i++)
            {
                uint charID;
                player = new OnlinePlayerInfo();
                if (GroupMemberInfo.elems[i].is_robot == 1)
                {
                    charID = GroupMemberInfo.elems[i].robotInfo.robot_id;
                    player.Name = GroupMemberInfo.elems[i].robotInfo.name;
                    player.isRobot = true;
                    player.carScore = GroupMemberInfo.elems[i].robotInfo.car_score;
                    player.carID = GroupMemberInfo.elems[i].robotInfo.car_tmp_idx;
                    player.pictureId = GroupMemberInfo.elems[i].robotInfo.avatar_idx;
                }
                else
                {
                    player.isRobot = false;
                    charID = GroupMemberInfo.elems[i].playerInfo.char_id;
                    player.Name = GroupMemberInfo.elems[i].playerInfo.name;
                    DataCarInfo Info = ConvertServerDataToLocalData(GroupMemberInfo.elems[i].playerInfo.car_info);
                    player.carScore = GetTotalCarScore(Info);
                    player.carID = GroupMemberInfo.elems[i].playerInfo.car_info.template_idx;
                    player.pictureId = GroupMemberInfo.elems[i].playerInfo.avatar_idx;
                }
                player.char_id = charID;
                // Replacing rather than skipping keeps one entry per id and refreshes a returning
                // player's data.
                if (IsContainPlayer(charID))
                {
                    RemovePlayer(charID);
                }
                playersInfo.Add(player);
            }
        }
        else
        {
            // Quit path: removes the departed id, and it is a no-op if that id is not in the
            // roster.
            zenvodor.protocol.ss2c.RepPvpGroupQuit QuitGroupMemberInfo = pSender as zenvodor.protocol.ss2c.RepPvpGroupQuit;
            if (QuitGroupMemberInfo != null)
            {
                RemovePlayer(QuitGroupMemberInfo.char_idx);
                // Only the Del quit type shows the cancellation tip; other quit types remove the
                // player silently.
                if (QuitGroupMemberInfo.quit_type == GroupOPType.Del)
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
        Localization.Get("UITIP_HINT"), Localization.Get("RACE_ONLINE_CANCEL"), new string[] { Localization.Get("COMMON_KNOW") }, null, null));
                }
            }
        }
        // Redraws after either reply type, and also when pSender matches neither type.
        RefreshPlayersPanelInfo();
        return null;
    }

    /// <summary>
    /// Runs in three passes. First it refreshes the roster and assigns roles. Next it builds a
    /// send-info entry for every car. Last it overrides the robot stats. Only then does it start
    /// the countdown.
    /// </summary>
    object OnHandlePVPCarInfo(object pSender) //接收对战状态下双方赛车信息的包
    {
        LogManager.Log("服务端玩家赛车数据！");
        NotifyPvpCarInfoList NotifyPvpCarInfoList = pSender as NotifyPvpCarInfoList;
        // Built only once, so a second notification appends to the same lists and Pos numbering
        // continues from the existing count.
        if (mCacheSendInfo == null)
        {
            mCacheSendInfo = new DataLevelSendInfo();
            mCacheSendInfo.IsCouldOverTake = false;

            DataUserCarPort userCarPort = DataUserManager.Singleton().GetUserCarPort();

            mCacheSendInfo.mMainCharacterInfo = new List<DataLevelCarSendInfo>();
            mCacheSendInfo.mEnemyInfo = new List<DataLevelEnemySendInfo>();
        }

        // The first pass mirrors the group-add handler, so a car-info notification alone is enough
        // to fill the roster.
        for (int i = 0; i < NotifyPvpCarInfoList.amount; i++)
        {
            OnlinePlayerInfo player = new OnlinePlayerInfo();
            uint charID;
            if (NotifyPvpCarInfoList.elems[i].is_robot == 1)
            {
                player.isRobot = true;
                charID = NotifyPvpCarInfoList.elems[i].robotInfo.robot_id;
                player.Name = NotifyPvpCarInfoList.elems[i].robotInfo.name;
                player.carScore = NotifyPvpCarInfoList.elems[i].robotInfo.car_score;
                player.carID = NotifyPvpCarInfoList.elems[i].robotInfo.car_tmp_idx;
                player.pictureId = NotifyPvpCarInfoList.elems[i].robotInfo.avatar_idx;
            }
            else
            {
                player.isRobot = false;
                charID = NotifyPvpCarInfoList.elems[i].playerInfo.char_idx;
                player.Name = NotifyPvpCarInfoList.elems[i].playerInfo.name;
                DataCarInfo Info = ConvertServerDataToLocalData(NotifyPvpCarInfoList.elems[i].playerInfo.car_info);
                player.carScore = GetTotalCarScore(Info); ;
                player.carID = NotifyPvpCarInfoList.elems[i].playerInfo.car_info.template_idx;
                player.pictureId = NotifyPvpCarInfoList.elems[i].playerInfo.avatar_idx;
            }
            player.char_id = charID;
            if (IsContainPlayer(charID))
            {
                RemovePlayer(charID);
            }
            playersInfo.Add(player);
        }

        // Has to run before the second pass, which reads activeNet and beControledID through
        // GetPlayerInfo.
        RefreshPlayersInfo();

        List<uint> modules = new List<uint>();
        List<uint> parts = new List<uint>();
        for (int i = 0; i < NotifyPvpCarInfoList.amount; i++)
        {
            uint charID;
            if (NotifyPvpCarInfoList.elems[i].is_robot == 1)
            {
                charID = NotifyPvpCarInfoList.elems[i].robotInfo.robot_id;
            }
            else
            {
                charID = NotifyPvpCarInfoList.elems[i].playerInfo.char_idx;
            }

            // Robot ids are compared against the local id as well. The matching branch reads
            // playerInfo, so the local entry is expected to be a human player.
            if (charID == DataUserManager.Singleton().GetUserInfo().ID)//则第一次插入主角数据
            {
                tmpUserInfo = new DataLevelCarSendInfo();
                tmpUserInfo.CarID = NotifyPvpCarInfoList.elems[i].playerInfo.car_info.template_idx;
                tmpUserInfo.ModelID = CarGirlDataManager.Singleton().GetGirlList();
                tmpUserInfo.ControlLevel = NotifyPvpCarInfoList.elems[i].playerInfo.control_level;
                tmpUserInfo.DriveLevel = NotifyPvpCarInfoList.elems[i].playerInfo.reaction_level;
                tmpUserInfo.DriftLevel = NotifyPvpCarInfoList.elems[i].playerInfo.drift_level;
                tmpUserInfo.No2Level_2 = NotifyPvpCarInfoList.elems[i].playerInfo.injection_two_level;
                tmpUserInfo.No2Level_3 = NotifyPvpCarInfoList.elems[i].playerInfo.injection_ultimate_level;
                // Pos is the count of entries already built, so cars are numbered in arrival
                // order; for example, local first gives 0, and the next two enemies get 1 and 2.
                tmpUserInfo.Pos = mCacheSendInfo.mMainCharacterInfo.Count + mCacheSendInfo.mEnemyInfo.Count;
                tmpUserInfo.UserID = charID;
                tmpUserInfo.PictureId = NotifyPvpCarInfoList.elems[i].playerInfo.avatar_idx;
                tmpUserInfo.ActiveNet = EGameCarNetType.MainCharacter;
                // This copy-and-check repeats ConvertServerDataToLocalData. UnitInfo stays null
                // unless both modules and parts are non-empty, and the color is applied only when
                // UnitInfo exists.
                for (int j = 0; j < NotifyPvpCarInfoList.elems[i].playerInfo.car_info.modules.Length; j++)
                {
                    modules.Add(NotifyPvpCarInfoList.elems[i].playerInfo.car_info.modules[j]);
                }
                for (int j = 0; j < NotifyPvpCarInfoList.elems[i].playerInfo.car_info.parts.Length; j++)
                {
                    parts.Add(NotifyPvpCarInfoList.elems[i].playerInfo.car_info.parts[j]);
                }
                if (modules.Count > 0 && parts.Count > 0)
                {
                    tmpUserInfo.UnitInfo = new DataCarInfo(0,
                        NotifyPvpCarInfoList.elems[i].playerInfo.car_info.template_idx, 0, modules.ToArray(), parts.ToArray());
                }
                if (tmpUserInfo.UnitInfo != null)
                {
                    tmpUserInfo.UnitInfo.m_ColorInfo = NotifyPvpCarInfoList.elems[i].playerInfo.bin_car_color;
                }

                mCacheSendInfo.mMainCharacterInfo.Add(tmpUserInfo);
            }
            else
            {
                DataLevelEnemySendInfo EnemyInfo = new DataLevelEnemySendInfo();
                List<ModelConfigInfo> TempModelID = null;

                if (NotifyPvpCarInfoList.elems[i].is_robot == 1)
                {
                    OnlinePlayerInfo player = GetPlayerInfo(DataUserManager.Singleton().GetUserInfo().ID);
                    EnemyInfo.CarID = NotifyPvpCarInfoList.elems[i].robotInfo.car_tmp_idx;
                    EnemyInfo.UserName = NotifyPvpCarInfoList.elems[i].robotInfo.name;
                    EnemyInfo.PictureId = NotifyPvpCarInfoList.elems[i].robotInfo.avatar_idx;
                    // Robot entries take their car id, name and avatar from robotInfo; the skill
                    // levels set later in this method apply to robot roles.
                    TempModelID = FriendsDataManager.Instance.GetGirlList(NotifyPvpCarInfoList.elems[i].robotInfo.car_gril_data);
                }
                else
                {
                    EnemyInfo.ControlLevel = NotifyPvpCarInfoList.elems[i].playerInfo.control_level;
                    EnemyInfo.DriveLevel = NotifyPvpCarInfoList.elems[i].playerInfo.reaction_level;
                    EnemyInfo.DriftLevel = NotifyPvpCarInfoList.elems[i].playerInfo.drift_level;
                    EnemyInfo.No2Level_2 = NotifyPvpCarInfoList.elems[i].playerInfo.injection_two_level;
                    EnemyInfo.No2Level_3 =NotifyPvpCarInfoList.elems[i].playerInfo.injection_ultimate_level;
                    EnemyInfo.CarID = NotifyPvpCarInfoList.elems[i].playerInfo.car_info.template_idx;
                    EnemyInfo.UnitInfo = ConvertServerDataToLocalData(NotifyPvpCarInfoList.elems[i].playerInfo.car_info);
                    EnemyInfo.UserName = NotifyPvpCarInfoList.elems[i].playerInfo.name;
                    EnemyInfo.PictureId = NotifyPvpCarInfoList.elems[i].playerInfo.avatar_idx;
                    TempModelID = FriendsDataManager.Instance.GetGirlList(NotifyPvpCarInfoList.elems[i].playerInfo.car_gril_data);
                    if (EnemyInfo.UnitInfo != null)
                    {
                        EnemyInfo.UnitInfo.m_ColorInfo = NotifyPvpCarInfoList.elems[i].playerInfo.bin_car_color;
                    }
                }
                // The first pass added every charID, so GetPlayerInfo returns an entry here; role
                // and controller come from RefreshPlayersInfo.
                EnemyInfo.ActiveNet = GetPlayerInfo(charID).activeNet;
                EnemyInfo.ControlID = GetPlayerInfo(charID).beControledID;
                EnemyInfo.Pos = mCacheSendInfo.mMainCharacterInfo.Count + mCacheSendInfo.mEnemyInfo.Count;
                EnemyInfo.UserID = charID;

                // TempModelID must be non-null here, because its Count sizes the array.
                uint[] modelIDs = new uint[TempModelID.Count];
                for (int k = 0; k < TempModelID.Count; k++)
                {
                    modelIDs[k] = TempModelID[k].ID;
                }
                EnemyInfo.ModelID = modelIDs;

                mCacheSendInfo.mEnemyInfo.Add(EnemyInfo);
            }


        }

        //属性需要处理
        GameCarParameter bestParameter = GetBestParameter();
        // Robot-role enemies copy their stats from the fastest candidate car, with acceleration 1%
        // higher. Skill levels rise with list index: index 0 gets 2, and index 2 gets 4. Both
        // injection levels are fixed at 3.
        for (int i = 0; i < mCacheSendInfo.mEnemyInfo.Count; i++)
        {
            if (mCacheSendInfo.mEnemyInfo[i].ActiveNet == EGameCarNetType.MainCharacterRobot || mCacheSendInfo.mEnemyInfo[i].ActiveNet == EGameCarNetType.OtherRobot)
            {
                mCacheSendInfo.mEnemyInfo[i].Acceleration = bestParameter.GetAcceleration() * 1.01f;
                mCacheSendInfo.mEnemyInfo[i].AccelerationDecay = bestParameter.GetAccelerationFactor();
                mCacheSendInfo.mEnemyInfo[i].Hp = bestParameter.GetMaxHP();
                mCacheSendInfo.mEnemyInfo[i].N2OAccelerationUp = bestParameter.GetNo2SpeedUp();
                mCacheSendInfo.mEnemyInfo[i].N2OMaxSpeedUp = bestParameter.GetNo2MaxSpeedUp();
                mCacheSendInfo.mEnemyInfo[i].N2O = bestParameter.GetNo2();
                mCacheSendInfo.mEnemyInfo[i].ControlLevel = (uint)(2 + i);
                mCacheSendInfo.mEnemyInfo[i].DriveLevel = (uint)(2 + i);
                mCacheSendInfo.mEnemyInfo[i].DriftLevel = (uint)(2 + i);
                mCacheSendInfo.mEnemyInfo[i].No2Level_2 = 3;
                mCacheSendInfo.mEnemyInfo[i].No2Level_3 = 3;

            }
        }

        // CountDown starts on the next frame, and the redraw below switches the button to cancel
        // mode.
        canCountDown = true;
        RefreshPlayersPanelInfo();
        return null;
    }

    /// <summary>
    /// Candidates are the local car plus every enemy with the AI role, which RefreshPlayersInfo
    /// gives to other human players. The one with the highest max speed wins, and ties keep the
    /// earlier candidate, so the local car wins a tie. Requires at least one main-character entry.
    /// </summary>
    GameCarParameter GetBestParameter()
    {
        List<GameCarParameter> list = new List<GameCarParameter>();
        list.Add(GetParameterWithMainPlayer());
        for (int i = 0; i < mCacheSendInfo.mEnemyInfo.Count; i++)
        {
            if (mCacheSendInfo.mEnemyInfo[i].ActiveNet == EGameCarNetType.AI)
            {
                list.Add(GetParameterWithAI(i));
            }
        }

        if (list.Count <= 0)
        {
            return null;
        }
        GameCarParameter max = list[0];

        for (int i = 1; i < list.Count; i++)
        {
            if (list[i].GetMaxSpeed() > max.GetMaxSpeed())
            {
                max = list[i];
            }
        }
        return max;
    }

    /// <summary>
    /// Reads only the first main-character entry, so that list must not be empty.
    /// </summary>
    GameCarParameter GetParameterWithMainPlayer()
    {
        GameCarParameter gameCarPmt = new GameCarParameter();
        gameCarPmt.InitWithConfig(mCacheSendInfo.mMainCharacterInfo[0].CarID, mCacheSendInfo.mMainCharacterInfo[0].UnitInfo);
        return gameCarPmt;
    }

    GameCarParameter GetParameterWithAI(int Index)
    {
        GameCarParameter gameCarPmt = new GameCarParameter();
        gameCarPmt.InitWithConfig(mCacheSendInfo.mEnemyInfo[Index].CarID, mCacheSendInfo.mEnemyInfo[Index].UnitInfo);
        return gameCarPmt;
    }
    /// <summary>
    /// Hides the mask and cancels the timeout for any reply, then handles exactly one of three
    /// cases. If the scene type matches serverID, only a resource-loaded acknowledgement is sent.
    /// If the race venue is closed, the screen hides. If the sub-rule is PVP, level data fills the
    /// cached send info and the race starts.
    /// </summary>
    object OnHandleRepEnterScene(object pSender)
    {
        MaskControl(false);
        CancelInvoke("NoRepEnterScene");
        EnterScene enterScene = pSender as EnterScene;
        if (enterScene.location.scene_type_idx == serverID)
        {
            SceneResLoaded Request = new SceneResLoaded();
            SendEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, Request);
        }
        else if (enterScene.location.scene_type_idx == 1000)  //服务器端返回此ID表示赛场已关闭
        {
            // During a relogin, an extra no-network tip is shown before the screen closes.
            if (NetReLoginFlow.Singleton().GetIsRelogin())
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
    Localization.Get("UITIP_HINT"), Localization.Get("RACE_ONLINE_NONET"), new string[] { Localization.Get("COMMON_KNOW") }, null, null));
            }
            SceneResLoaded Request = new SceneResLoaded();
            SendEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, Request);
            // Hides this screen by its UI name.
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIOnlineRaceStartInterface");
        }
        else if (enterScene.instance_create_rules.sub_rule_type == InstanceRuleType.Pvp)
        {
            EnterScene enterSceneReply = pSender as EnterScene;
            // Assumes the level lookup succeeds and that the car-info notification has already
            // created mCacheSendInfo.
            currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(enterScene.location.scene_type_idx);
            this.sceneObjID = enterScene.location.scene_obj_idx;
            mCacheSendInfo.Parm = enterScene.location.scene_obj_idx;
            mCacheSendInfo.IsAutoDrive = GlobalConst.IsAutoDriveInPVP;
            mCacheSendInfo.ID = currentLevelData.ID;
            mCacheSendInfo.MainType = (UInt32)currentLevelData.MainType;
            mCacheSendInfo.SubType = currentLevelData.ExType;
            mCacheSendInfo.MapPrefab = currentLevelData.MapPrefab.ToString();
            // Index 1 of the match parameters gives the lap limit and index 0 the time limit, with
            // fallbacks of 2 and 600. For example, an array holding only 300 yields LimitTime 300
            // and LimitLap 2.
            mCacheSendInfo.LimitLap = currentLevelData.MatchParam_Value.Length >= 2 ? currentLevelData.MatchParam_Value[1] : 2;
            mCacheSendInfo.LimitTime = currentLevelData.MatchParam_Value.Length >= 1 ? currentLevelData.MatchParam_Value[0] : 600;
            mCacheSendInfo.IsSupple = currentLevelData.PathDirector;
            EnterScene();};
        return null;
    }

    /// <summary>
    /// Ignored if no car info has arrived yet. Otherwise it hands the cached info to level init
    /// before showing the two game screens.
    /// </summary>
    void EnterScene()
    {
        if (mCacheSendInfo == null)
        {
            return;
        }
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, mCacheSendInfo);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_Pre_Start");
    }

    /// <summary>
    /// First sorts the roster by char_id in descending order with pairwise swaps; for example, ids
    /// 3, 9, 5 become 9, 5, 3. Then it gives every entry a role. Each robot is handed to the next
    /// human after the previous robot's controller, wrapping to the start. The search relies on the
    /// roster holding at least one human entry, such as the local one added by ShowUI.
    /// </summary>
    void RefreshPlayersInfo()
    {
        int activeCharID = -1;
        OnlinePlayerInfo temp;
        for (int i = 0; i < playersInfo.Count; i++)
        {
            for (int j = i + 1; j < playersInfo.Count; j++)
            {
                if (playersInfo[i].char_id < playersInfo[j].char_id)
                {
                    temp = playersInfo[i];
                    playersInfo[i] = playersInfo[j];
                    playersInfo[j] = temp;
                }
            }
        }
        for (int i = 0; i < playersInfo.Count; i++)
        {
            if (playersInfo[i].isRobot)
            {
                // Trace: sorted P9, R7, R5, P3 gives R7 to P9 (index 0). R5 skips R7 and R5 itself
                // and lands on P3, so robots are spread across humans.
                while (activeCharID < playersInfo.Count)
                {
                    activeCharID++;
                    if (activeCharID >= playersInfo.Count)
                    {
                        activeCharID = 0;
                    }
                    if (!playersInfo[activeCharID].isRobot)
                    {
                        playersInfo[i].beControledID = playersInfo[activeCharID].char_id;
                        break;
                    }
                }

                // Robots driven by the local player get MainCharacterRobot and other robots get
                // OtherRobot; the local human gets MainCharacter, and every other human gets AI.
                if (playersInfo[i].beControledID == DataUserManager.Singleton().GetUserInfo().ID)
                {
                    playersInfo[i].activeNet = EGameCarNetType.MainCharacterRobot;
                }
                else
                {
                    playersInfo[i].activeNet = EGameCarNetType.OtherRobot;
                }
            }
            else if (playersInfo[i].char_id == DataUserManager.Singleton().GetUserInfo().ID)
            {
                playersInfo[i].activeNet = EGameCarNetType.MainCharacter;
            }
            else
            {
                playersInfo[i].activeNet = EGameCarNetType.AI;
            }
        }

        for (int i = 0; i < playersInfo.Count; i++)
        {
            LogManager.Log("玩家信息" + playersInfo[i].Name + " 机器人：" + playersInfo[i].isRobot + " 控制的玩家ID：" + playersInfo[i].beControledID + " ActiveNet:" + playersInfo[i].activeNet);
        }
    }

    /// <summary>
    /// 显示玩家信息，包含自己
    /// </summary>
    void RefreshPlayersPanelInfo()
    {
        // Children are destroyed from last to first with DestroyImmediate, so childCount drops at
        // once; the padding step below counts filled slots through childCount.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            if (grid.transform.GetChild(i) == null)
            {
                LogManager.LogError("grid.transform.GetChild(" + i + ") is null!");
            }
            UnityEngine.Object.DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }

        int itemID = 0;
        GameObject newPlayer;
        for (int i = 0; i < playersInfo.Count; i++)
        {
            newPlayer = CreateNewItem(itemID);
            if (newPlayer.GetComponent<UIShowOnlinePlayerInfo>() == null)
            {
                LogManager.LogError("newPlayer.GetComponent<UIShowOnlinePlayerInfo>(" + i + ") is null!");
            }
            newPlayer.GetComponent<UIShowOnlinePlayerInfo>().ShowPlayerInfo(playersInfo[i]);
            itemID++;
        }
        //展示第三种item
        if (grid.transform.childCount < m_ColumnLimit)
        {
            if (raceInfo == null)
            {
                LogManager.LogError("raceInfo is null!");
            }
            // The first n placeholders show as open seats and the rest as closed. For example,
            // Multi with 2 players pads indexes 2 and 3 as open and 4 and 5 as closed.
            int n = (raceInfo.m_RaceModel == PvpModel.Multi) ? 4 : 2;
            GameObject itemAlpha;
            for (int i = grid.transform.childCount; i < m_ColumnLimit; ++i)
            {
                itemAlpha = CreateNewAlphaItem();
                itemAlpha.GetComponent<UIShowOnlinePlayerInfo_Alpha>().ShowPlayerInfo(i < n);
            }
        }

        grid.Reposition();
        // The bracket tags are NGUI color codes; the denominator uses the same 4-or-2 capacity as
        // the placeholders.
        playerCount.text = "[c7b083]参赛人数[0fa1df] " + playersInfo.Count + "/" + (raceInfo.m_RaceModel == PvpModel.Multi ? 4 : 2) + "[-]";
        // In cancel mode this also ends any invite lock and re-enables the button.
        if (!canCountDown && this.raceInfo.m_RaceModel != PvpModel.Single)
        {
            textLabel.text = "邀请";
        }
        else
        {
            textLabel.text = "取消";
            canReqFri = false;
            cancelButton.SetEnable(true);
            cancelButton.tweenTarget.GetComponent<UISprite>().m_IsGray = false;
        }
    }
    #endregion

    /// <summary>
    /// Entry point for the screen; a null argument leaves everything untouched. Otherwise it sets
    /// up the race data and the local roster entry, draws the panel, sends the join request, raises
    /// the mask and arms the 15-second timeout.
    /// </summary>
    public override void ShowUI(object pSender)
    {
        if (pSender != null)
        {
            this.configCarInstance = DataConfigCar.Singleton();
            this.raceInfo = pSender as RaceInfo;
            
            // Both the mode and the car quality select the expected scene type.
            this.serverID = DataConfigPVPMatch.Singleton().GetTargetPVPSceneID((uint)this.raceInfo.m_RaceModel, (uint)this.raceInfo.carQuality);
            LogManager.Log("serverID：" + this.serverID + " m_RaceModel:" + (uint)this.raceInfo.m_RaceModel + " carQuality:" + this.raceInfo.carQuality);
            
            for (int i = 0; i < this.raceInfo.selectedCarIDs.Count; ++i)
            {
                LogManager.Log("车辆ID集合：" + this.raceInfo.selectedCarIDs[i]);
            }            

            //将自己的信息加入
            OnlinePlayerInfo myInfo = new OnlinePlayerInfo();
            myInfo.char_id = DataUserManager.Singleton().GetUserInfo().ID;
            myInfo.Name = DataConfigPlayer.Singleton().GetPlayerName(myInfo.char_id);
            myInfo.isRobot = false;
            // As in SendJoin, only the first selected car is used, so the list must not be empty.
            myInfo.carID = this.raceInfo.selectedCarIDs[0];
            myInfo.pictureId = DataUserManager.Singleton().GetUserInfo().pictureId;
            DataCarInfo Info = DataUserManager.Singleton().GetUserCarPort().GetCarDataWithCarID(this.raceInfo.selectedCarIDs[0]);
            myInfo.carScore = GetTotalCarScore(Info);
            playersInfo.Add(myInfo);

            RefreshPlayersPanelInfo();
            SendJoin();
            MaskControl(true);

            Invoke("NoRepEnterScene", 15f);
        }
    }

    /// <summary>
    /// Linear search by char_id over the roster.
    /// </summary>
    bool IsContainPlayer(uint charID)
    {
        for (int i = 0; i < playersInfo.Count; i++)
        {
            if (playersInfo[i].char_id == charID)
            {
                return true;
            }
        }

        return false;
    }

    void MaskControl(bool open)
    {
        preMask.SetActive(open);
        LogManager.Log(open ? "打开遮罩" : "关闭遮罩");
    }

    /// <summary>
    /// Removes the first entry with the id, and does nothing when none matches.
    /// </summary>
    void RemovePlayer(uint charID)
    {
        OnlinePlayerInfo player = null;
        for (int i = 0; i < playersInfo.Count; i++)
        {
            if (playersInfo[i].char_id == charID)
            {
                player = playersInfo[i];
                break;
            }
        }
        if (player != null)
        {
            playersInfo.Remove(player);
        }
    }

    /// <summary>
    /// Returns null when the id is not in the roster.
    /// </summary>
    OnlinePlayerInfo GetPlayerInfo(uint charID)
    {
        for (int i = 0; i < playersInfo.Count; i++)
        {
            if (playersInfo[i].char_id == charID)
            {
                return playersInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sends a quit request without touching local state.
    /// </summary>
    void OnClickReturn()
    {
        LogManager.Log("返回！");
        SendQuit();
    }

    /// <summary>
    /// Copies modules and parts into a DataCarInfo and returns null unless both are non-empty. For
    /// example, modules present with an empty parts array gives null, and GetTotalCarScore then
    /// yields 0.
    /// </summary>
    public DataCarInfo ConvertServerDataToLocalData(SRaceCarAIInfoClient car_info)
    {
        List<uint> modules = new List<uint>();
        List<uint> parts = new List<uint>();
        for (int j = 0; j < car_info.modules.Length; j++)
        {
            modules.Add(car_info.modules[j]);
        }
        for (int j = 0; j < car_info.parts.Length; j++)
        {
            parts.Add(car_info.parts[j]);
        }
        if (modules.Count > 0 && parts.Count > 0)
        {
          return new DataCarInfo(0,
                car_info.template_idx, 0, modules.ToArray(), parts.ToArray());        
        }
        return null;
    }

    /// <summary>
    /// After a reconnect, the grade-selection screen opens with the same raceInfo, so the player
    /// can rejoin.
    /// </summary>
    object OnHandleWebReloginReady(object pSender)
    {
        LogManager.Log("网络断开，退出房间并返回上一个界面！");
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIOnlineRaceGradeSelection";
        info.pSender = raceInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        return null;
    }


    /// <summary>
    /// Maps quality 1 to 6 to a grade label and returns an empty string for any other value.
    /// </summary>
    string GetRaceDegree(int quality)
    {
        string degree = string.Empty;
        switch (quality)
        {
            case 1:
                degree = "C级";
                break;
            case 2:
                degree = "B级";
                break;
            case 3:
                degree = "A级";
                break;
            case 4:
                degree = "S";
                break;
            case 5:
                degree = "SS级";
                break;
            case 6:
                degree = "SSS级";
                break;
            default:
                break;
        }
        return degree;
    }

    /// <summary>
    /// 获取赛车总评分
    /// </summary>
    /// <returns></returns>
    uint GetTotalCarScore(DataCarInfo CarInfo)
    {
        // A null car scores 0. Otherwise the score comes from a GameCarParameter built from the
        // car's own id and data, truncated to uint.
        if (CarInfo == null)
        {
            return 0;
        }
        GameCarParameter info = new GameCarParameter();
        info.InitWithConfig(CarInfo.m_CarID, CarInfo);
        return (uint)info.GetScore();
    }

    protected GameObject CreateNewItem(int itemID)
    {//添加一个普通元素
        // Returns null when the prefab is unset, and the caller then dereferences it.
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject go = (GameObject)UnityEngine.Object.Instantiate(itemPrefab);
        // Parenting, layer, position and scale are reset so that grid.Reposition can lay the item
        // out; the item is named by its roster index.
        go.transform.parent = grid.transform;
        NGUITools.SetLayer(go, grid.gameObject.layer);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = itemID.ToString();

        return go;
    }
    protected GameObject CreateNewAlphaItem()
    {//添加一个透明元素
        // Returns null when the placeholder prefab is unset.
        if (item_AlphaPrefab == null)
        {
            LogManager.Log("Waring:NO Item_Alpha Prefab!");
            return null;
        }

        GameObject go = (GameObject)UnityEngine.Object.Instantiate(item_AlphaPrefab);
        go.transform.parent = grid.transform;
        NGUITools.SetLayer(go, grid.gameObject.layer);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = "ZAlphaItem";

        return go;
    }
}
