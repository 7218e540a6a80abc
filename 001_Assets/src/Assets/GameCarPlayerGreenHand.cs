/*
 * Runs the car for the tutorial. The game ends only after two events have both fired: finishing
 * all stars and finishing the tutorial. When both flags are set, the game is not over and
 * GetNo2Level() is 0 or less, Update builds up a timer and calls SetGameOver after about one
 * second. The car is stepped from Update only at slow-motion time scales (0.05 to 0.4) and from
 * FixedUpdate at scales of 0.5 or more. The events are registered in OnEnable and removed in
 * matching pairs in OnDisable.
 */
using UnityEngine;

/// <summary>
/// 引导控制车类
/// </summary>
public class GameCarPlayerGreenHand : GameCarPlayer  {
    private bool mIsStop;

    private float mOverTimer = 0;

    private bool IsFinishGameOver = false;

    private bool IsFinishGreenHand = false;

    public GameCarPlayerGreenHand() : base() {
    }

    public override void Start() {
        base.Start();
        mNo2Value =0.0f;
    }

    protected override void OnEnable() {
        base.OnEnable();

		base.RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_ALL_STAR, OnHandleFinishTarget);
		base.RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_GREENHAND, nHandFinishGreenHand);


		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
		base.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);
    }

    protected override void OnDisable() {
        base.OnDisable();

		base.UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_ALL_STAR, OnHandleFinishTarget);
		base.UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_GREENHAND, nHandFinishGreenHand);


		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
		base.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);
	}

    /// <summary>
    /// The stop listener changes nothing, while the continue listener clears mIsStop.
    /// </summary>
    private object OnListenGameStop(object pSender)
    {
        return null;
    }

    private object OnListenGameContinue(object pSender)
    {
        mIsStop = false;
        return null;
    }

    protected override void Update() {
        base.Update();

        if (IsFinishGameOver && IsFinishGreenHand && !m_IsOver && GetNo2Level() <= 0)
        {
            // The timer uses a fixed step instead of deltaTime, so it passes 1.0 on the 31st frame
            // (0.033 * 31 = 1.023), whatever the frame rate.
            mOverTimer += 0.033f;

            if (mOverTimer > 1.0f)
            {
                SetGameOver(true);
            }
        }

        if (Time.timeScale < 0.05f || Time.timeScale > 0.4f || m_IsStop || m_IsDestroy) {
            return;
        }

        UpdateCar(Time.deltaTime);
    }

	private void UdpateMove(float DeltaTime)
	{
		if(mIsStop)
		{
			// Moves the body forward by one step of its current velocity.
			mRigidBody.MovePosition(
				mRigidBody.position + mRigidBody.velocity*DeltaTime);
		}
	}

    protected override void FixedUpdate() {
        if (Time.timeScale < 0.5f || m_IsStop || m_IsDestroy) 
		{
            return;
        }

		UpdateCar(Time.deltaTime) ;
    }

    private object nHandFinishGreenHand(object pSender)
    {
        // Neither flag is cleared anywhere in this class, so once set, each stays set.
        IsFinishGreenHand = true;
        return null;
    }

    private object OnHandleFinishTarget(object pSender)
    {
        IsFinishGameOver = true;
        return null;
    }
}
