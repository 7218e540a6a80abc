/*
 * Runs the per-tick driving model of a car. Each UpdateCar call reads the rigid body's horizontal
 * speed and steps it to a new speed through braking, the speed cap, nitro or auto throttle. It
 * then turns the move direction by the wheel angle, writes the result back as velocity, and
 * handles drift start, drift end, nitro gain and effects. Update separately turns the visible mesh
 * toward the smoothed terrain normal every frame. Speed carries from tick to tick through
 * mCurrenMoveSpeed and the rigid body, so UpdateSpeedConfig must undo the speed mapping that
 * ApplyPosition applies.
 */
using UnityEngine;

public class GameCarPhysical : GameCarProperty
{
    private float m_LastSpeed = 0;
    private bool mIsPreEndDrift = false;
    private float mPreEndDriftTimer = 0;

    protected float cacheDriftAddNo2Value;
    protected float TmpDebugMoveOriginSpeed;
    protected float TmpDebugMoveTargetSpeed;
    protected float TmpDebugRotateConfigSpeed;
    protected float TmpDebugRotateSpeedSpeed;
    protected Vector3 TmpDebugOriginDir;
    protected Vector3 TmpDebugTargetDir;
    protected Vector3 TmpDebugRigidOriginSpeed;
    protected Vector3 TmpDebugRigidTargetSpeed;
    protected Vector3 TmpDebugOriginPos;
    protected Vector3 TmpDebugTargetPos;
    private Vector3 LerpNormal = Vector3.zero;

    protected override void UpdateCar(float DeltaTime)
    {
        TmpDebugOriginPos = mLastPos;

        base.UpdateCar(DeltaTime);

        // After the base step the position is sampled again. The steps below depend on their
        // order: the speed feeds the wheel-angle limit and the turn decay, those feed the
        // direction turn, and ApplyPosition needs both the new direction and the new speed.
        TmpDebugTargetPos = mLastPos;
        //  当前速度更新
        UpdateSpeedConfig(DeltaTime);
        //  角度更新
        UpdateWheelConfig();
        //  转弯速度更新
        UpdateRotateConfig();
        //  应用转向角度
        ApplyWheelAngle(DeltaTime);
        //  赋予速度
        ApplyPosition();

        // The pending drift-end countdown runs before ApplyDrift, so a PreEndDrift requested this
        // tick starts counting on the next tick. With the 0.019 s window, a 0.02 s tick ends the
        // drift at that next tick.
        UpdateEndDrift(DeltaTime);

        //  漂移处理
        ApplyDrift(DeltaTime);

        //  Esc 加速
        ApplyNo2();
        //  刹车效果
        ApplyBreakEffect();


    }

    protected override void Update()
    {
        base.Update();
        // Uses Time.deltaTime every frame, independent of the DeltaTime passed to UpdateCar.
        ApplyRotate(Time.deltaTime);

        //跑玩家
        if (m_CarType != ECarType.NPC)
        {
            //  刹车痕迹
            ApplySkidMarks();
        }
    }

    /// <summary>
    /// While mIsSpace is set the full wheel limits apply. Otherwise the maximum angle shrinks as
    /// speed rises, and the same ratio scales the wheel angle and both of its rates.
    /// </summary>
    protected void UpdateWheelConfig()
    {
        //  漂移角度置为最大
        if (mIsSpace)
        {
            mRealMaxAngle = mMaxWheelAngle;
            mRealWheelAngle = mWheelAngle;
            mRealAddWheelAngleSpeed = mAddWheelAngleSpeed;
            mRealSubWheelAngleSpeed = mSubWheelAngleSpeed;
        }
        else
        {
            //  角度影响汽车可转弯的最大值
            mRealMaxAngle = Mathf.Clamp(mMaxWheelAngle - mCurrenMoveSpeed / mWheelAngleFactor, mMinWheelAngle, mMaxWheelAngle);

            // Example: max 30, min 10 and factor 10 at speed 100 give a limit of 30 - 10 = 20 and
            // a Value of 2/3. At speed 300 the limit clamps to 10 and Value is 1/3.
            float Value = mRealMaxAngle / mMaxWheelAngle;
            //  车辆最大转向度的影响因子
            mRealWheelAngle = mWheelAngle * Value;
            mRealAddWheelAngleSpeed = mAddWheelAngleSpeed * Value;
            mRealSubWheelAngleSpeed = mSubWheelAngleSpeed * Value;
        }
    }

    /// <summary>
    /// Counts down the grace period set by PreEndDrift and ends the drift once the timer drops
    /// below zero. It does nothing when no end is pending.
    /// </summary>
    protected void UpdateEndDrift(float DeltaTime)
    {
        if (!mIsPreEndDrift) return;

        mPreEndDriftTimer -= DeltaTime;

        if (mPreEndDriftTimer < 0)
        {
            EndDrift();
        }
    }

    //  预结束漂移
    public void PreEndDrift()
    {
        // Repeated calls while an end is pending keep the running timer instead of restarting it.
        if (mIsPreEndDrift) return;

        mIsPreEndDrift = true;
        mPreEndDriftTimer = 0.019f;
    }

    #region Drift

    /// <summary>
    /// 结束漂移
    /// </summary>
    public override void EndDrift()
    {
        if (mAudio != null)
            mAudio.EndDrift();

        // Both flags are cleared so a pending countdown cannot call EndDrift a second time.
        mIsDrift = false;
        mIsPreEndDrift = false;

        //  结束漂移应该没有加速
        base.EndDrift();
    }

    /// <summary>
    /// 漂移处理
    /// </summary>
    protected virtual void ApplyDrift(float DeltaTime)
    {
        if (mIsDrift)
        {
            // A tick where the drift check fails only schedules the end. A later tick where it
            // passes again clears the pending flag, and the drift continues.
            if (CheckIsDriftOver())
            {
                PreEndDrift();
                return;
            }
            else
            {
                mIsPreEndDrift = false;
            }

            // The drift angle eases toward the drift rotate value on the side the wheels point.
            // mCarAngle is the move direction turned by that angle, and ApplyRotate uses it to
            // face the mesh.
            mDriftLerpAngle = Mathf.Lerp(mDriftLerpAngle, (mRealWheelAngle < 0.0f ? -GetDriftRotateValue() : GetDriftRotateValue()), DeltaTime * mDriftRotateDirectorValueFactor);
            mCarAngle = OtherTool.RotateVector3(mCarMoveDirector, mDriftLerpAngle);

            //  声音
            if (mAudio != null) mAudio.StartDrift(Mathf.Clamp(2*mDriftLerpAngle/mDriftRotateCarValue, 0.5f, 1f));

            UpdateDrift(DeltaTime);
            // Nitro gained while drifting goes into the tank. It is also summed in
            // cacheDriftAddNo2Value, which is reset when a drift starts, so that field holds the
            // gain of the current drift.
            float AddNo2Value = GetDriftDelta()*GetNo2Recover();
            cacheDriftAddNo2Value += AddNo2Value;
            SetNo2(mNo2Value + AddNo2Value);
        }
        else
        {
            // Without a drift the angle eases back to zero, so the mesh realigns with the move
            // direction.
            mDriftLerpAngle = Mathf.Lerp(mDriftLerpAngle, 0.0f, DeltaTime * mDriftRotateDirectorValueFactor);
            mCarAngle = OtherTool.RotateVector3(mCarMoveDirector, mDriftLerpAngle);
            if (mIsSpace)
            {
                if (CheckIsDrift())
                {
                    mIsDrift = true;
                    cacheDriftAddNo2Value = 0;
                    StartDrift();
                }
                else
                {
                    // Example: at half of mRealMaxSpeed the braking sound intensity is 1, and at a
                    // quarter it is 0.5.
                    if (mAudio != null) mAudio.StartSpace(Mathf.Clamp(mCurrenMoveSpeed * 2 / mRealMaxSpeed, 0, 1f));
                }
            }
        }
    }

    /// <summary>
    /// 转向结束 设置校检正方向
    /// </summary>
    void DriftFixRotate()
    {
        // Consumes the mIsFixRotate flag once and turns the move direction by the fixed drift
        // offset toward the side the wheels point.
        if (!mIsFixRotate) return;

        mIsFixRotate = false;

        mCarMoveDirector = OtherTool.RotateVector3(mCarMoveDirector, (mRealWheelAngle < 0.0f) ? -mDriftRotateDirectorValue : mDriftRotateDirectorValue);
    }

    /// <summary>
    /// 设置留下的刹车印记
    /// </summary>
    protected void ApplySkidMarks()
    {
        if (mIsDrift || mIsSpace)
        {
            // Mark strength is the speed as a fraction of mRealMaxSpeed.
            SetSkidMarks(mCurrenMoveSpeed / mRealMaxSpeed, mCarMoveDirector);
        }
        else
        {
            ClearSkidMarks();
        }
    }

    /// <summary>
    /// Branches are checked in priority order. A disabled throttle zeroes the speed and the rigid
    /// body's motion. A non-negative mLimitSpeed overrides everything else. After that come
    /// braking, easing down from above the cap, nitro and auto throttle. With none of these the
    /// speed is returned unchanged.
    /// </summary>
    protected float GetNextMoveSpeedValue(float DeltaTime, float CurrenMoveSpeed)
    {
        float Result = CurrenMoveSpeed;
        //  限制无法运动
        if (!mIsEnableThrottle)
        {
            Result = 0;
            mRigidBody.velocity *= 0;
            mRigidBody.angularVelocity *= 0;
        }
        else
        {
            if (mLimitSpeed >= 0)
            {
                Result = mLimitSpeed;
            }
            else
            {
                //  漂移
                if (mIsSpace)
                {
                    // Braking loses a larger share at low speed. With mSpaceSpeed 0.9 and a max of
                    // 200, a speed of 100 becomes 100 * (1 - 0.1 * 0.5) = 95, while 20 is
                    // multiplied by 0.9. Below 2 the car stops.
                    Result *= 1 - (1 - mSpaceSpeed) * (Mathf.Clamp(1 - Result / mRealMaxSpeed, 0.5f, 1f));
                    Result = Mathf.Clamp(Result, 0, mRealMaxSpeed);
                    if (Result < 2) Result = 0;
                }
                //  速度块
                else if (Result > mRealMaxSpeed)
                {
                    // Speed above the cap eases down exponentially at DeltaTime * mNo2SpeedResume
                    // instead of being cut.
                    Result = Mathf.Lerp(Result, mRealMaxSpeed, DeltaTime * mNo2SpeedResume);
                }
                //  Esc 加速
                else if (GetIsRunNo2())
                {
                    //  立即加速
                    if (Result < mMaxSpeed - 1)
                        Result = mParameter.GetSpeedWithTime(mParameter.GetTimeWithSpeed(Result) + DeltaTime);
               

                        // Only the curve step above depends on the mMaxSpeed - 1 check. This boost
                        // always applies during nitro and scales with the number of entries in
                        // m_No2CacheList.
                        Result += (mParameter.GetNo2SpeedUp() + mOverTakeSpeedAdd) * m_No2CacheList.Count * DeltaTime;          
                    
                    Result = Mathf.Clamp(Result, 0, mRealMaxSpeed);
                }
                //  自动油门
                else if (mIsAutoThrottle)
                {
                    if (Result < mRealMaxSpeed)
                    {
                        float CacheSpeed = Result;
                        // The acceleration curve is stepped by converting speed to time, adding
                        // DeltaTime and converting back.
                        Result = mParameter.GetSpeedWithTime(mParameter.GetTimeWithSpeed(Result) + DeltaTime);

                        //  同比这个差值为最大值的加速10%
                        Result = CacheSpeed + Mathf.Clamp(Result - CacheSpeed, Result / 199 * 0.1f, 999f);

                        // The gain is raised to at least a tenth of the new speed divided by 199.
                        // A curve step from 100 to 100.01 therefore becomes about 100.05.
                        Result = Mathf.Clamp(Result, 0, mRealMaxSpeed);
                    }
                }
            }
        }

        return Result;
    }

    protected void UpdateSpeedConfig(float DeltaTime)
    {
        //  当前速度
        mCurrenMoveSpeed = new Vector3(mRigidBody.velocity.x, 0.0f, mRigidBody.velocity.z).magnitude;
        // This division and the expansion above 200 undo the mapping in ApplyPosition. A speed of
        // 250 is written as (50 * 0.4 + 200) * 0.9 = 198 and read back as 198 / 0.9 = 220, then
        // (20 * 2.5) + 200 = 250.
        mCurrenMoveSpeed /= 0.9f; //原地的速度估计计算错误，比静飘的时候小一点点
        TmpDebugMoveOriginSpeed = mCurrenMoveSpeed;

        if (mCurrenMoveSpeed > 200)
        {
            mCurrenMoveSpeed = (mCurrenMoveSpeed - 200) * 2.5f + 200;
        }

        // The speed read from the rigid body is kept so gears can be compared before and after
        // this tick's change.
        m_LastSpeed = mCurrenMoveSpeed;

        //  速度计算
        InitAcceleration();
        //  最大速度
        InitMaxSpeed();
        //  添加停顿的时间
        if (mIsSpace)
        {
            // Brake time accumulates while mIsSpace is set and enlarges the turn in
            // GetNextRotateDirValue.
            m_BreakTimeCount += DeltaTime;
        }
        // The new speed depends on the acceleration curve and the caps initialised just above.
        mCurrenMoveSpeed = GetNextMoveSpeedValue(DeltaTime, mCurrenMoveSpeed);
        //  加速逻辑///////////////////////////
        UpdateEnableNo2();
        RunNo2(DeltaTime);
        TmpDebugMoveTargetSpeed = mCurrenMoveSpeed;

        // Without an audio component, the gear, speed-effect and pitch updates below are all
        // skipped.
        if (mAudio == null) return;

        //升档处理
        int LastG = mParameter.GetCurrentGear(m_LastSpeed, mMaxSpeed);
        // A rise from the old gear to the new one plays the up-shift sound, and a fall stops it.
        int G = mParameter.GetCurrentGear(mCurrenMoveSpeed, mMaxSpeed);

        // Despite their names these bounds belong to the new gear G, so the pitch follows the
        // position within that gear's speed range.
        float LastMinSpeed = mParameter.GetCurrentGearMinSpeed(G);
        float LastMaxSpeed = mParameter.GetCurrentGearMaxSpeed(G);

        if (G > LastG)
        {
            mAudio.SetEngineUpGear();
        }
        else if (G < LastG)
        {
            mAudio.StopEngineUpGear();
        }

        //  通知特效播放
        if (mFastEffect != null)
            mFastEffect.ShowFastEffect(mCurrenMoveSpeed, mMaxSpeed, GetNo2Level());

        //  音效比例
        if (mAudio != null)
            mAudio.SetEngineEffectPitch(mCurrenMoveSpeed - LastMinSpeed, LastMaxSpeed - LastMinSpeed, mParameter.GetMinRadioWithGear(G), mParameter.GetMaxRadioWithGear(G), m_No2RunningList.Count*0.1f);
    }

    protected virtual void ApplyNo2()
    {
        if (mNo2Effect == null) return;

        if (GetIsRunNo2())
        {
            mNo2Effect.ShowNo2Effect(m_No2RunningList.Count);
        }
        else
        {
            mNo2Effect.StopNo2Effect();
        }
    }

    /// <summary>
    /// 刹车效果
    /// </summary>
    protected void ApplyBreakEffect()
    {
        if (mIsSpace || mIsDrift)
        {
            StartBreakEffect(Mathf.Clamp(mCurrenMoveSpeed * 2 / mRealMaxSpeed, 0, 1f));
        }
        else
        {
            EndBreakEffect();
        }
    }
    #endregion

    #region Speed
    /// <summary>
    /// 计算转向速度
    /// </summary>
    protected void UpdateRotateConfig()
    {
        // Turn decay grows with speed divided by a factor and is capped. While drifting it uses
        // the drift factor and cap, otherwise the normal ones.
        if (mIsDrift)
        {
            mCurrentRotateDecay = Mathf.Clamp(mCurrenMoveSpeed / mDriftRotateDecayFactor, 0, GetDriftRotateDecay());
        }
        else
        {
            mCurrentRotateDecay = Mathf.Clamp(mCurrenMoveSpeed / GetNormalRotateDecay(), 0, GetNormalMaxRotateDecay());
        }
    }

    /// <summary>
    /// The decay acts as a percentage. With mRotateSpeedFactor 2, decay 25, wheel angle 20 and
    /// DeltaTime 0.02, the step is 2 * 0.75 * 20 * 0.02 = 0.6 before the brake term is added.
    /// </summary>
    protected Vector3 GetNextRotateDirValue(float DeltaTime, float WheelAngle, float CurrenMoveSpeed, Vector3 CarMoveDirector)
    {
        //  每帧的转向角度
        //  角度转向速度 因子 * 速度损失因子 * 轮胎角 * 时间
        float CurrentRotateValue = mRotateSpeedFactor * ((100 - mCurrentRotateDecay) / 100) * WheelAngle * DeltaTime;

        float BreakAdd = CurrentRotateValue;

        //  计算刹车对转向的影响
        CurrentRotateValue += Mathf.Clamp(CurrentRotateValue * m_BreakTimeCount * mBreakRotateFactor, -mBreakRotateRange, mBreakRotateRange);

        //同种情况只计算一次
        float MaxRotateBreak = CurrenMoveSpeed / mRotateBreakFactor;

        // The step is limited to plus or minus speed / mRotateBreakFactor, so a stationary car
        // cannot turn. The result is kept in mCurrentRotateSpeed for the lean in ApplyWheelAngle.
        mCurrentRotateSpeed = Mathf.Clamp(CurrentRotateValue, -MaxRotateBreak, MaxRotateBreak);

        return OtherTool.RotateVector3(CarMoveDirector, mCurrentRotateSpeed);
    }

    protected virtual void ApplyWheelAngle(float DeltaTime)
    {
        TmpDebugOriginDir = mCarMoveDirector;

        // The turn uses mWheelAngle directly, while mRealWheelAngle from UpdateWheelConfig only
        // drives the front-wheel visual below.
        mCarMoveDirector = GetNextRotateDirValue(DeltaTime, mWheelAngle, mCurrenMoveSpeed, mCarMoveDirector);

        TmpDebugRotateConfigSpeed = mCurrenMoveSpeed;
        TmpDebugRotateSpeedSpeed = mCurrentRotateSpeed;
        TmpDebugTargetDir = mCarMoveDirector;
        // Lean is the turn step weighted by the speed as a fraction of mMaxSpeed.
        SetmCarLeanWithSpeed(mCurrentRotateSpeed * mCurrenMoveSpeed / mMaxSpeed, DeltaTime);

        //  设置前轮的角度
        SetFrontWheelRotate(mRealWheelAngle * 3.0f);
        SetWheelMove(mCurrenMoveSpeed);
    }
    protected void ApplyRotate(float DeltaTime)
    {
        //  让车体的朝向与目前安放的角度有一个转向过程，否则到转弯个坡这些路口就会有看起来不符合游戏逻辑的动作
        LerpNormal = Vector3.Lerp(LerpNormal, m_TerrainNormal, DeltaTime * 4f);
        // -CarSide is mCarAngle with its component along the smoothed normal removed. The mesh
        // therefore faces the drift heading on the slope, while the root transform faces the move
        // direction.
        Vector3 CarSide = Vector3.Cross(Vector3.Cross(mCarAngle, LerpNormal), LerpNormal);
        transform.LookAt(mCurrentTransform.position + mCarMoveDirector);
        m_CarMesh.LookAt(mCurrentTransform.position - CarSide, LerpNormal);
    }

    protected virtual void ApplyPosition()
    {
        TmpDebugRigidOriginSpeed = mRigidBody.velocity;

        // Above 200 the speed is compressed by 0.4, and every speed is scaled by 0.9.
        // UpdateSpeedConfig reverses both when it reads the velocity back.
        Vector3 SetSpeed = mCarMoveDirector.normalized * (mCurrenMoveSpeed <= 200 ? mCurrenMoveSpeed : (mCurrenMoveSpeed - 200)*0.4f + 200) * 0.9f;
        // Vertical velocity is overwritten with zero each tick.
        SetSpeed.y = 0;
        mRigidBody.velocity = SetSpeed;

        TmpDebugRigidTargetSpeed = mRigidBody.velocity;
    }
    #endregion
}
