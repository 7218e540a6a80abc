/*
 * Reports a finished race's result to the server and, once the server's classical result reply
 * arrives, shows the result screen. On a win, game over sends the request and caches the player's
 * prior rank. A listener stores the first finished reply. The result update then runs once, after
 * both that reply and the game-end flag are present. It records the earned integral, announces
 * fight end, and hands the cached rank, reply and race statistics to the UIResultCount screen.
 */
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using UnityEngine;

/// <summary>
/// 经典模式游戏场景逻辑
/// </summary>
public class GameSceneMainClassics : GameSceneMainGame
{
	/// <summary>
	/// Rank before this race is sent, or -1 when no rank info exists; it is shown as the old rank
	/// on the result screen.
	/// </summary>
	private int m_CacheOldRanking;
	/// <summary>
	/// First reply with is_finish equal to 1; while null, GetIsReceiveResult reports no result yet.
	/// </summary>
	private RepClassicalInstnaceResultList mCacheClassicsResult;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Drops the generic instance-result handler after base setup, so only the classical reply
        // listener below fills the result cache.
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_INSTANCE_RESULT, OnHandleReceiveInstanceResult);
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, OnListenReceiveInstanceResult);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_CLASSICAL_INSTANCE_RESULT, OnListenReceiveInstanceResult);
    }

	protected override object OnListenGameOver(object pSender)
	{
		mIsRefreshRank = false;
		// On a loss nothing is sent and mCacheIsSendResultToServer is left unchanged, so no server
		// reply is requested.
		if ((bool)pSender)
		{			
			mCacheIsSendResultToServer = true;

			mIsSuccess = (bool)pSender;
			zenvodor.protocol.c2ss.ReqCalcInstanceResult tSendStruct = GetSendResultStruct();
			tSendStruct.result.unionClassiacal = new zenvodor.app.scene.InstanceResult.UnionClassiacal();
			tSendStruct.result.unionClassiacal.pickup_copper = (uint)m_GameCarPlayer.mCurrentGold;
			tSendStruct.result.unionClassiacal.destory_sp = (byte)m_GameCarPlayer.mCurrentDestroyCarRob;

			// Read before the request goes out, so it holds the rank from before this race's
			// result.
			m_CacheOldRanking = rankInfo == null ? -1 : rankInfo.GetRankWithID(DataUserManager.Singleton().GetUserInfo().ID);

			SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tSendStruct);
		}

		return null;
	}

	protected object OnListenReceiveInstanceResult(object pSender)
	{
		// Replies with is_finish other than 1 are ignored, and once one is cached later replies
		// cannot replace it.
		if (mCacheClassicsResult == null && ((RepClassicalInstnaceResultList)pSender).is_finish == 1)
		{
			mCacheClassicsResult = (RepClassicalInstnaceResultList)pSender;
		}

		return null;
	}

	protected override bool GetIsReceiveResult()
	{
		return mCacheClassicsResult != null;
	}

	protected override void UpdateInstanceResult()
	{
        // Both a cached reply and mIsGameEnd are required; mIsGameEnd is cleared below, so a
        // second call returns here and the screen opens once.
        if (!GetIsReceiveResult() || !mIsGameEnd)
		{
			return;
		}

        DataUserManager.Singleton().GetUserInstance().UpdateCompetitionEleInfo(
                (CompetitionType)m_MainType, m_ID, (byte)mCacheClassicsResult.integral, 0, 0);
        
        // 通知 “UIFightingMainTimer.cs”——战斗结束
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END);
        mIsGameEnd = false;

		StructResult_Info tInfo = new StructResult_Info();
		tInfo.m_ID = m_ID;
		tInfo.m_MainType = m_MainType;
		tInfo.m_SubType = m_SubType;
		tInfo.m_LevelIndex = levelIndex;

		tInfo.m_PlayerInfo.Name = (m_GameCarPlayer.mParameter.m_Info.Name);
		tInfo.m_PlayerInfo.m_Number = (m_GameCarPlayer.mCurrentRankNumber);
		// Time is stored in hundredths, truncated: 12.345 becomes 1234.
		tInfo.m_PlayerInfo.m_CostTime = (int)(m_GameCarPlayer.mCurrentMoveTime * 100);
		tInfo.m_PlayerInfo.m_CollideTimes = (m_GameCarPlayer.mCollideTimes);
		tInfo.m_PlayerInfo.m_CurrentNo2Times = (m_GameCarPlayer.mCurrentNo2Times);
		tInfo.m_PlayerInfo.m_CurrentMaxSpeed = (int)(m_GameCarPlayer.mCurrentMaxSpeed);
		tInfo.rankInfo = DataUserManager.Singleton().GetUserInstance().GetRankInfo(m_ID, CompetitionType.E_COMPETITION_TYPE_CLASSICAL, false);

        ClassicResult_info tClassicInfo = new ClassicResult_info();
        tClassicInfo.carPlayerInfo = m_GameCarPlayer;
        tClassicInfo.resultInfo = tInfo;
        tClassicInfo.m_old_rank = m_CacheOldRanking;
        tClassicInfo.m_repResult = mCacheClassicsResult;
        tClassicInfo.m_repInstanceResult = gu;

        ResultCountInfo tResultCountInfo = new ResultCountInfo();
        tResultCountInfo.m_RaceType = m_MainType;
        tResultCountInfo.m_ResultInfo = tInfo;
        tResultCountInfo.carPlayerInfo = m_GameCarPlayer;
        tResultCountInfo.m_ClassicInfo = tClassicInfo;


		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIResultCount", tResultCountInfo));
	}
}
