/*
 * Watches the car every update and sends a girl-remind event for each career hint type whose flag
 * is still false: steering, full nitro, low nitro, braking and supply. All hints share one
 * cooldown, so after any hint is sent no other can fire for three seconds. The steering and
 * full-nitro hints also need their condition to hold for a set time. Each event carries a callback
 * that rereads every flag when it is passed true.
 */
using UnityEngine;

public class GameCarHint : GameCarStatistic
{
    /// <summary>
    /// When a flag is true, its check returns early and that hint is never sent.
    /// </summary>
    private bool mIsHintWheelHint;
    private bool mIsHintFullNo2Hint;
    private bool mIsHintPressBreakHint;
    private bool mIsHintLowNo2Hint;
    private bool mIsHintFrctionHint;

    private float mCheckWheelHintTimer = 0.0f;
    private float mCheckNo2FullHintTimer = 0.0f;

    /// <summary>
    /// Shared cooldown across all hints. UpdateCar grows it, any send resets it to zero, and each
    /// send needs it above three. It starts at zero, so no hint can fire in the first three
    /// seconds.
    /// </summary>
    private float mShareSpaceTimer;

    /// <summary>
    /// One instance is reused for every send, so its type and callback are overwritten each time.
    /// </summary>
    UIGrilRemindSendInfo mSendInfo = new UIGrilRemindSendInfo();
    protected override void Awake()
    {
        base.Awake();
        InitEvent();
    }

    private void InitEvent()
    {
        mIsHintWheelHint = GlobalValueManager.GetIsEnableCareerHint((int)E_CARRER_HINT_TYPE.PressWheel);
        mIsHintFullNo2Hint = GlobalValueManager.GetIsEnableCareerHint((int)E_CARRER_HINT_TYPE.FullNo2);
        mIsHintPressBreakHint = GlobalValueManager.GetIsEnableCareerHint((int)E_CARRER_HINT_TYPE.PressBreak);
        mIsHintLowNo2Hint = GlobalValueManager.GetIsEnableCareerHint((int)E_CARRER_HINT_TYPE.PressNo2);
        mIsHintFrctionHint = GlobalValueManager.GetIsEnableCareerHint((int)E_CARRER_HINT_TYPE.CarFrction);
    }

    /// <summary>
    /// True as soon as any one hint flag is still false.
    /// </summary>
    public bool GetIsEnableHintUI()
    {
        if (!mIsHintWheelHint || !mIsHintFullNo2Hint || !mIsHintPressBreakHint || !mIsHintLowNo2Hint || !mIsHintFrctionHint)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A true sender reloads all five flags, so a hint can be switched off during the race.
    /// </summary>
    private object HintCallBack(object pSender)
    {
        if ((bool)pSender)
        {
            InitEvent();
        }
        return null;
    }

    private void CheckWheelHint(float DeltaTime)
    {
        if (mIsHintWheelHint)
            return;

        // Counts time spent steering past three units while not drifting and with supply time
        // under 1.5; any break in that resets the count.
        if (Mathf.Abs(mWheelAngle) > 3.0f && !mIsDrift && mSupplyTime < 1.5f)
        {
            mCheckWheelHintTimer += DeltaTime;
            // If the cooldown blocks the send, the timer keeps running, so the hint fires as soon
            // as the cooldown passes.
            if (mCheckWheelHintTimer > 3.0f && mShareSpaceTimer > 3.0f)
            {
                mCheckWheelHintTimer = 0.0f;
                mSendInfo.mCallBack = HintCallBack;
                mSendInfo.mHintType = E_CARRER_HINT_TYPE.PressWheel;
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, mSendInfo);
                mShareSpaceTimer = 0.0f;
            }
        }
        else
        {
            mCheckWheelHintTimer = 0.0f;
        }
    }

    public override void StartNo2()
    {
        if (mIsHintLowNo2Hint)
        {
            base.StartNo2();
            return;
        }

        // Sends the low-nitro hint when the stored amount is below one use; base.StartNo2 runs
        // either way.
        if (mNo2Value < mParameter.GetNo2UseCount() && mShareSpaceTimer > 3.0f)
        {
            mSendInfo.mCallBack = HintCallBack;
            mSendInfo.mHintType = E_CARRER_HINT_TYPE.PressNo2;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, mSendInfo);
            mShareSpaceTimer = 0.0f;
        }
        base.StartNo2();
    }

    private void CheckNo2FullHint(float DeltaTime)
    {
        if (mIsHintFullNo2Hint)
            return;
        // Near full means within one unit of the maximum, so a maximum of 1000 needs more than 999
        // for over eight seconds.
        if (mNo2Value > (mParameter.GetNo2MaxValue() - 1.0f))
        {
            mCheckNo2FullHintTimer += DeltaTime;
            if (mCheckNo2FullHintTimer > 8.0f && mShareSpaceTimer > 3.0f)
            {
                mCheckNo2FullHintTimer = 0.0f;
                mSendInfo.mCallBack = HintCallBack;
                mSendInfo.mHintType = E_CARRER_HINT_TYPE.FullNo2;
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, mSendInfo);
                mShareSpaceTimer = 0.0f;
            }
        }
        else
        {
            mCheckNo2FullHintTimer = 0.0f;
        }
    }

    private void CheckBreakHint(float DeltaTime)
    {
        if (mIsHintPressBreakHint || mShareSpaceTimer < 3.0f)
            return;
        // There is no own timer, so while braking time stays above one this resends each time the
        // cooldown expires.
        if (m_BreakTimeCount > 1.0f)
        {
            mSendInfo.mCallBack = HintCallBack;
            mSendInfo.mHintType = E_CARRER_HINT_TYPE.PressBreak;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, mSendInfo);
            mShareSpaceTimer = 0.0f;
        }
    }

    private void CheckSupplyHint(float DeltaTime)
    {
        if (mIsHintFrctionHint || mShareSpaceTimer < 3.0f)
            return;
        if (mSupplyTime > 3.0f)
        {
            mSendInfo.mCallBack = HintCallBack;
            mSendInfo.mHintType = E_CARRER_HINT_TYPE.CarFrction;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, mSendInfo);
            mShareSpaceTimer = 0.0f;
        }
    }

    protected override void UpdateCar(float DeltaTime)
    {
        // The base update runs first so the checks see this frame's state, and the cooldown grows
        // before any check reads it.
        base.UpdateCar(DeltaTime);
        mShareSpaceTimer += DeltaTime;
        CheckWheelHint(DeltaTime);
        CheckNo2FullHint(DeltaTime);
        CheckBreakHint(DeltaTime);
        CheckSupplyHint(DeltaTime);
    }
}
