/*
 * Pause menu during a race. Awake caches the scene's main type and sends the stop events; Return
 * resumes play and hides the menu, and Setting swaps it for the settings panel. Restart and Exit
 * each set a one-shot flag, turn the network check back on and request a transfer to scene object
 * 1000. The enter-scene or PVP scene change reply then, unless a relogin is running, resumes play
 * and starts level 1000 with either the main interface or the current mode's start interface
 * shown. A finished relogin clears both flags so the buttons work again.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.protocol;
using zenvodor.app.scene;


/// <summary>
/// 局中停止
/// </summary>
public class UIMainGameStop : UIBase
{
    /// <summary>
    /// Stays 0 when no scene manager exists, which takes the pre-continue path on return.
    /// </summary>
    private uint mCacheSceneType;
    /// <summary>
    /// Guard against repeat clicks while a transfer is pending; they also tell the enter-scene
    /// handler where to go.
    /// </summary>
    private bool IsReStart = false;
    private bool IsExit = false;

	void Awake()
    {
        if (GameSceneManager.Singleton() != null)
        {
            mCacheSceneType = GameSceneManager.Singleton().mCurrentLevel.m_MainType;
        }

        // Pausing happens once at creation, not on each enable.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP_PRE_CONTINUE, null);

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, null);
    }

	#region 监听

	private void OnEnable()
	{
		//监听进入场景协议
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterScene);

        // A PVP scene change reply is handled the same as an enter-scene reply.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE, OnHandleRepEnterScene);
        

		// Relogin finish is registered through RegistListen rather than RegistEvent and is removed
		// the same way in OnDisable.
		RegistListen(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReLogin);
	}

	private void OnDisable()
	{
		//移除监听监听进入场景协议
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterScene);

        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_PVP_SCENE, OnHandleRepEnterScene);

		UnRegistListen(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReLogin);
	}
	#endregion


    /// <summary>
    /// 当点击返回时
    /// </summary>
    public void ClickReturn()
    {
        // For main type 7 play resumes at once; for every other type the network check is turned
        // off and the pre-continue event sent instead.
        if (mCacheSceneType != 7u)
        {
            LogManager.LogWarning("Disable Heart!!!!");
            SendEvent(GameEvent.WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK, false);

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_CONTINUE, null);
        }
        else
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
        }

        // The menu is hidden by its fixed name, not by the GameObject's name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIMainGameStop");
    }

    /// <summary>
    /// 当点击设置时
    /// </summary>
    public void ClickSetting()
    {
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIGameSetting");

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIMainGameStop");
    }


    /// <summary>
    /// 当点击在试一次
    /// </summary>
    public void ClickReStart()
    {
        // Only the first click acts until OnHandleReLogin clears the flag.
        if (IsReStart)
        {
            return;
        }

        IsReStart = true;

        LogManager.LogWarning("Enable Heart!!!!");
        SendEvent(GameEvent.WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK, true);

        zenvodor.protocol.c2ss.ReqTransfer ReqTransferMsg = new zenvodor.protocol.c2ss.ReqTransfer();
        // Restart and exit send the same transfer request; only the flag set here decides what the
        // reply does.
        ReqTransferMsg.dst_scene_obj_idx = 1000;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, ReqTransferMsg);
    }


    /// <summary>
    /// 当点击退出时
    /// </summary>
    public void ClickExit()
    {
        if (IsExit)
        {
            return;
        }

        IsExit = true;
        
        LogManager.LogWarning("Enable Heart!!!!");
        SendEvent(GameEvent.WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK, true);
        zenvodor.protocol.c2ss.ReqTransfer ReqTransferMsg = new zenvodor.protocol.c2ss.ReqTransfer();
        ReqTransferMsg.dst_scene_obj_idx = 1000;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, ReqTransferMsg);
    }



    #region 协议

    /// <summary>
    /// 当收到重连成功时
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    object OnHandleReLogin(object arg)
    {
        // Clearing both flags after a relogin lets Restart or Exit be used again.
        IsExit = false;
        IsReStart = false;

        return null;
    }

    /// <summary>
    /// 进入场景成功(进入训练场)
    /// </summary>
    /// <param name="arg"></param>
    /// <returns></returns>
    object OnHandleRepEnterScene(object arg)
    {
        //如果正在重连则返回
		if (NetReLoginFlow.Singleton().GetIsRelogin())
		{
			return null;
		}

        // Exit wins if both flags are set; with neither, the reply changes nothing here.
        if (IsExit)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

            // Both branches start the same level: ID 1000, main type 12, sub type 0, map
            // "Scene_0_1".
            DataLevelSendInfo Info = new DataLevelSendInfo();
            Info.ID = 1000u;
            Info.MainType = 12u;
            Info.SubType = 0;
            Info.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, Info);
        }
        else if (IsReStart)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIMainGameStop");
            // The start interface is chosen from the current level before the new level is
            // initialized below.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, ShowUIInfoByMainType());

            DataLevelSendInfo Info = new DataLevelSendInfo();
            Info.ID = 1000u;
            Info.MainType = 12u;
            Info.SubType = 0;
            Info.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, Info);
        }

        return null;
    }
    #endregion
    /// <summary>
    /// Maps the current level's competition type to the start interface to reopen and its payload:
    /// a level ID, a car ID, a list of car IDs, a level index or a RaceInfo. PVE, ClanPvp, Distance
    /// and Drift send no payload.
    /// </summary>
    public ShowUIInfo ShowUIInfoByMainType() 
    {
        ShowUIInfo info = new ShowUIInfo();
        switch (GameSceneManager.Singleton().mCurrentLevel.MainType)
        {
            case CompetitionType.CompetitionType_Trains:
            {
                info.UIName = "UICareerRacingStartInterface";
                info.pSender = GameSceneManager.Singleton().mCurrentLevel.m_ID;
                break;
            }
            case CompetitionType.CompetitionType_Normal:
            {
                info.UIName = "UICareerRacingStartInterface";
                info.pSender = GameSceneManager.Singleton().mCurrentLevel.m_ID;
                break;
            }
            case CompetitionType.CompetitionType_Player:
            {
                info.UIName = "UIOwnersRacingStartInterface";
                // Assumes the current level is a GameSceneMainGame; the as-cast gives null
                // otherwise and the access throws.
                info.pSender = (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).m_GameCarPlayer.mParameter.mCarID;
                break;
            }
            case CompetitionType.CompetitionType_Jiandao:
            {
                info.UIName = "UIClassicRacingStartInterface";
                info.pSender = GameSceneManager.Singleton().mCurrentLevel.m_ID;
                break;
            }
            case CompetitionType.CompetitionType_Pvp:
            {
                info.UIName = "UIRelayRacingStartInterface";
                List<uint> m_SelectedCarIDs = new List<uint>();
                // Car IDs are added in m_UserCarList order.
                foreach (GameCarPlayer player in (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).m_UserCarList)
                {
                    m_SelectedCarIDs.Add(player.mParameter.mCarID);
                }
                info.pSender = m_SelectedCarIDs;
                break;
            }
            case CompetitionType.CompetitionType_PVE:
            {
                info.UIName = "UIRewardRacingStartInterface";
                break;
            }
            case CompetitionType.CompetitionType_TeamPvp:
            {
                info.UIName = "UITeamRacingStartInterface";
                info.pSender = (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).levelIndex;
                break;
            }
            case CompetitionType.CompetitionType_ClanPvp:
            {
                info.UIName = "UIOnlineRaceModelSelection";
                break;
            }
            case CompetitionType.CompetitionType_OnceDaily:
            {
                RaceInfo param = new RaceInfo();

                param.param = ((GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).levelIndex);
                param.carQuality = ((GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).m_Level);
                param.competitionType = CompetitionType.CompetitionType_OnceDaily;
                // Only the first user car is taken, so m_UserCarList must not be empty.
                param.selectedCarIDs.Add((GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).m_UserCarList[0].mParameter.mCarID);
                info.UIName = "UIDailyRwardRacingStartInterface";
                info.pSender = param;
                break;
            }
            case CompetitionType.CompetitionType_Distance:
            {
                info.UIName = "UIDistanceChallengeInterface";
                break;
            }
            case CompetitionType.CompetitionType_Drift:
            {
                info.UIName = "UIDriftChallengeInterface";
                break;
            }
            case CompetitionType.CompetitionType_Madman:
            {
                info.UIName = "UICrazyMenRankInterface";
                info.pSender = (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).levelIndex;
                break;
            }
            default:
            {
                // An unknown type falls back to the main interface and logs the type.
                info.UIName = "UIMainInterface";
                LogManager.LogError("unhandle type:" + GameSceneManager.Singleton().mCurrentLevel.MainType);
                break;
            }
        }

        return info;
    }
}
