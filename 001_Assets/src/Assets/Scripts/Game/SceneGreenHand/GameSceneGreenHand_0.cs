/*
 * Runs a guided scene that extends the main race. Auto drift and auto nitro are turned off for the
 * player. A resume event puts the car back on a chosen transform, moving forward. Game over clears
 * the guide flag for ExitID and sends a career result only when mIsSendResult is set. Two
 * per-frame timers in Update ramp Time.timeScale down to zero or back up to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneGreenHand_0 : GameSceneMainGame
{
    /// <summary>
    /// When false, game over sends no result request.
    /// </summary>
    public bool mIsSendResult = false;
	/// <summary>
	/// Passed to the base player setup in place of the IsOverMove argument.
	/// </summary>
	public bool mIsOverMove = false;
    
    // 第0关特殊
    public int EnterID;
    public int ExitID;
    /// <summary>
    /// Indexed by the resume event's integer argument, which must be in range.
    /// </summary>
    public List<Transform> ResumePosList = new List<Transform>();

    // 相关定时
    private bool mIsUpdateStopTimer;
    private bool mIsUpdateContinueTimer = false;
    private Counter mStopCounter = new Counter();

	protected override void Awake()
	{
		// Base Awake is not called; only IsConnectNet is set.
		IsConnectNet = true;
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_RESUME_GREENHAND_POS, OnHandleResumeLastPos);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_RESUME_GREENHAND_POS, OnHandleResumeLastPos);
    }

    private object OnHandleResumeLastPos(object pSender)
    {
        m_GameCarPlayer.transform.eulerAngles = ResumePosList[(int)pSender].eulerAngles;
        m_GameCarPlayer.transform.position = ResumePosList[(int)pSender].position;
        m_GameCarPlayer.mCarMoveDirector = ResumePosList[(int)pSender].forward;
        // The car restarts forward at speed 140 with no spin, then its path and supply state are
        // reset for the new position.
        m_GameCarPlayer.rigidbody.velocity = m_GameCarPlayer.mCarMoveDirector * 140;
        m_GameCarPlayer.rigidbody.angularVelocity = Vector3.zero;
        m_GameCarPlayer.InitPathNode();
        m_GameCarPlayer.InitSupply();
        return null;
    }

    protected override object OnListenStartUI(object pSender)
    {
        // Turned off before the base start handler runs.
        m_GameCarPlayer.SetIsAutoDrift(false);
        m_GameCarPlayer.SetIsAutoNo2(false);
        base.OnListenStartUI(pSender);
        return null;
    }

    protected override void InitMainCharacter(int Pos,
        int Number,
        DataLevelCarSendInfo Info,
        uint LapLimit,
        float LapTime,
        bool IsAutoDrive,
        bool IsSupple,
        float FixRotateFactor,
		bool IsOverMove)
    {
        // The last argument is the mIsOverMove field, not the IsOverMove parameter.
        base.InitMainCharacter(Pos,
            Number,
            Info,
            LapLimit,
            LapTime,
            IsAutoDrive,
            IsSupple,
            FixRotateFactor,
			mIsOverMove);
        m_UserCarList[m_UserCarList.Count - 1].SetIsPlayGrilEffect(false);

        // 是否开启玩家自动漂移
        m_UserCarList[m_UserCarList.Count - 1].SetIsAutoDrift(false);
    }

	protected override object OnListenGameOver(object pSender)
	{
		UIGuideManager.Singleton().setGuideInCareerFlag(ExitID, false);    // 第0关特殊引导

		mIsRefreshRank = false;

		// If unset, mIsSuccess and the send flag stay as they were.
		if (mIsSendResult)
		{
			mCacheIsSendResultToServer = true;

			mIsSuccess = (bool)pSender;
			
			zenvodor.protocol.c2ss.ReqCalcInstanceResult tSendStruct = GetSendResultStruct();
			tSendStruct.result.unionCarrer = new zenvodor.app.scene.InstanceResult.UnionCarrer();
			tSendStruct.result.unionCarrer.left_hp = (ushort)(m_GameCarPlayer.mCurrentMinHP * 100);
			tSendStruct.result.unionCarrer.total_N2_times = (ushort)m_GameCarPlayer.mCurrentNo2Times;
			
			SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tSendStruct);
		}

		return null;
	}

    // 结束慢动作定时
    private void UpdateStopTimer()
    {
        if (!mIsUpdateStopTimer)
        {
            return;
        }

        // Falls 0.05 per frame: from 1 it passes below 0.08 on frame 19, at 0.05, then snaps to 0
        // and stops.
        Time.timeScale = Mathf.Clamp01(Time.timeScale - 0.05f);
        if (Time.timeScale < 0.08f)
        {
            Time.timeScale = 0;
            mIsUpdateStopTimer = false;
        }
    }

    // 恢复正常时间流速
    private void UpdateContinueTimer()
    {
        if (!mIsUpdateContinueTimer)
        {
            return;
        }

        // Moves 12% of the gap per frame: from 0, 0.12, then about 0.23, and passes 0.92 on frame
        // 20 before snapping to 1.
        Time.timeScale = Mathf.Lerp(Time.timeScale, 1, 0.12f);
        if (Time.timeScale > 0.92f)
        {
            Time.timeScale = 1;
            mIsUpdateContinueTimer = false;
        }
    }

    // 更新Timer
    protected override void Update()
    {
        base.Update();
        UpdateStopTimer();
        UpdateContinueTimer();
    }

	public override void InitSceneStart(object pSender)
	{
		// Cleared before the base start logic, as it also is at game over.
		UIGuideManager.Singleton().setGuideInCareerFlag(ExitID, false);    // 第0关特殊引导

		base.InitSceneStart(pSender);
	}
}
