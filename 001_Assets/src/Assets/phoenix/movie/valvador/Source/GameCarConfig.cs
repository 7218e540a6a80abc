/*
 * Holds a car's tuning and works it through a speed curve v(t) = a·t − f·t², where a is the
 * acceleration and f its decay factor. InitWithConfig copies values from the car table and builds
 * gear thresholds as fractions of the curve's peak speed. The other getters read either these
 * fields or the table's limits directly. Speed peaks at t = a/(2f), so with a = 20 and f = 1 the
 * peak is at t = 10 with a top speed of 100.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameCarConfig
{
    public float mMaxHP = 100.0f;
    public float mAcceleration;
    public float mAccelerationFactor;

    public float mNo2MaxValue = 1000.0f;
    public float mNo2MaxSpeedUp = 0.3f;
    public float mNo2SpeedUp = 10.0f;
    public float mNo2Recover = 0.2f;

    public List<float> mGearsSpeedList = new List<float>();

    public CarConfigInfo m_Info;

    public void InitWithConfig(uint ID)
    {
        m_Info = DataConfigCar.Singleton().getCarConfigInfo(ID);
        mAcceleration = m_Info.Acceleration;
        mAccelerationFactor = m_Info.AccelerationDecay;
        mNo2SpeedUp = m_Info.N2OAccelerationUp;
        mNo2MaxSpeedUp = m_Info.N2OMaxSpeedUp;
        mNo2MaxValue = m_Info.MaxN2O;
        mNo2Recover = m_Info.N2O_Recover;
        // Must come after the acceleration assignments, because GetMaxSpeed reads them. Thresholds
        // are appended after any already in the list.
        for (int i = 0; i < m_Info.Gear_Num; ++i)
        {
            mGearsSpeedList.Add(GetMaxSpeed() * m_Info.Gear[i]);
        }
        mMaxHP = m_Info.Hp;
    }

    public int GetCurrentGear(float Speed)
    {
        // Returns the highest gear whose threshold is exceeded, else 0. Thresholds 30, 60 and 90
        // put a speed of 70 in gear 1.
        for (int i = mGearsSpeedList.Count - 1; i >= 0; --i)
        {
            if (Speed > mGearsSpeedList[i])
            {
                return i;
            }
        }
        return 0;
    }

    //get final max speed
    public float GetMaxSpeed()
    {
        return GetSpeedWithTime(GetAcceleration() / (2.0f * GetAccelerationFactor()));
    }

    //get limit max speed
    public float GetLimitSpeed()
    {
        return m_Info.Maxspeed;
    }

    //get limit max acceleration
    public float GetLimitAcceleration()
    {
        return m_Info.MaxAcc;
    }

    public float GetLimitHP()
    {
        return m_Info.MaxHP;
    }

    public float GetLimitN2OAcceleration()
    {
        return m_Info.MaxN2OAcc;
    }

    public float GetLimitN2OMaxSpeedUp()
    {
        return m_Info.MaxN2OMaxSpeedUp;
    }

    public float GetLimitN2O()
    {
        return m_Info.MaxN2O;
    }

    public float GetNo2MaxSpeed()
    {
        // A speed-up of 0.3 gives 1.3 times the top speed.
        return (GetNo2MaxSpeedUp() + 1.0f) * GetMaxSpeed();
    }

    public float GetUIAcceleration()
    {
        // The time to reach 100 on the curve; the config ratio is divided by it.
        float TimeCost = GetTimeWithSpeed(100.0f);
        return m_Info.AccRatio_1 / TimeCost;
    }

    public float GetAcceleration()
    {
        return mAcceleration;
    }

    public float GetAccelerationFactor()
    {
        return mAccelerationFactor;
    }

    public float GetMaxHP()
    {
        return mMaxHP;
    }

    public float GetRecover()
    {
        return mNo2Recover;
    }

    public float GetNo2()
    {
        return m_Info.N2O_OPCarry;
    }

    public float GetNo2MaxValue()
    {
        return mNo2MaxValue;
    }

    public float GetNo2MaxSpeedUp()
    {
        return mNo2MaxSpeedUp;
    }

    public float GetNo2SpeedUp()
    {
        return mNo2SpeedUp;
    }

    public float GetSpeedWithTime(float TargetTime)
    {
        return GetAcceleration() * TargetTime - TargetTime * TargetTime * GetAccelerationFactor();
    }

    public float GetTimeWithSpeed(float TargetSpeed)
    {
        // Inverse of the curve, taking the earlier root. With a = 20, f = 1 and a speed of 75, the
        // result is 10 − √25 = 5. Speeds above the peak clamp the root to zero and return the peak
        // time.
        return GetAcceleration() / (2.0f * GetAccelerationFactor()) - Mathf.Sqrt(Mathf.Clamp(GetAcceleration() * GetAcceleration() / (4.0f * GetAccelerationFactor() * GetAccelerationFactor()) - TargetSpeed / GetAccelerationFactor(), 0.0f, float.PositiveInfinity));
    }

    public float GetTimeWithSpeed(float TargetSpeed, float Acceleration, float AccelerationFactor)
    {
        return Acceleration / (2.0f * AccelerationFactor) - Mathf.Sqrt(Mathf.Clamp(Acceleration * Acceleration / (4.0f * AccelerationFactor * AccelerationFactor) - TargetSpeed / AccelerationFactor, 0.0f, float.PositiveInfinity));
    }

    public float GetmAccelerationWithTime(float TargetTime)
    {
        // The slope of the curve, a − 2f·t, which is zero at the peak time.
        return GetAcceleration() - 2.0f * GetAccelerationFactor() * TargetTime;
    }
}
