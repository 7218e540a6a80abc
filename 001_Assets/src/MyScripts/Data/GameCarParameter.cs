/*
 * Builds a car's runtime stats from its config record and from the main and sub parts fitted to
 * it. InitWithConfig copies the base values and builds the gear speed bounds and part objects.
 * ApplyMainUnit and ApplySubUnit then sum each part's bonuses, and InitParameter combines base
 * values and bonuses into the cached stats that the getters return. Any change to parts must be
 * followed by both steps, as UpdateMainUnitItem and UpdateSubUnitItem do. Speed follows v(t) = A·t
 * − B·t², so top speed is A²/(4B), and the formula helpers solve this curve for speed, time or
 * acceleration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 参数索引
/// </summary>

[Serializable]
public class GameCarParameter
{
    //基础属性
    public uint mCarID;
    #region 车基础属性
    /// <summary>
    /// 加速度相关
    /// </summary>
    public float mAcceleration;
    public float mAccelerationFactor;
    //测试阶段缓存
    float mTmpAcceleration;
    float mTmpAccelerationFactor;

    float mAddMainAcceleration;
    float mAddMainAccelerationFactor;
    //扩展车辆属性
    float mAddMainMaxHP;
    public float mMaxHP = 100;
    float mAddMainNo2MaxValue;
    public float mNo2MaxValue = 1000;
    float mAddMainNo2MaxSpeedUp;
    float mAddMainNo2SpeedUp;
    float mAddMainNo2MaxSpeedUp_Other;
    public float mNo2MaxSpeedUp = 0.3f;
    public float mNo2SpeedUp = 10;
    float mAddMainMorale;

    float mAddSubAcceleration;
    float mAddSubAccelerationFactor;
    float mAddSubMaxHP;
    float mAddSubNo2MaxValue;
    float mAddSubNo2MaxSpeedUp;
    float mAddSubNo2SpeedUp;
    float mAddSubMorale;

    public float mNo2AddSpeedLevel_2;
    public float mNo2AddSpeedLevel_3;
    public float mCarNo2AddSpeedLevel_2;
    public float mCarNo2AddSpeedLevel_3;

    //测试阶段缓存
    float mTmpMaxHP = 100;
    float mTmpNo2MaxValue = 1000;
    float mTmpNo2MaxSpeedUp = 0.3f;
    float mTmpNo2SpeedUp = 10;
    /// <summary>
    /// 操控参数
    /// </summary>
    public float mNormalRotateDecayFactor;
    public float mDriftRotateDecayFactor;
    public float mMaxNormalRotateDecay;
    public float mMaxDriftRotateDecay;
    //每档速度
    public List<float> mGearsSpeedList = new List<float>();
    #endregion

    //配置参数
    public CarConfigInfo m_Info;
    //存储数据
    public DataCarInfo m_Data;
    //运行时，静态参数
    float mCarMaxSpeed;
    float mCarAcceleration;
    float mCarAccelerationFactor;
    float mCarMaxHP;
    float mCarNo2;
    float mCarMaxNo2;
    float mCarNo2MaxSpeedUP;
    float mCarNo2SpeedUP;
    #region 扩展模型参数
    public float m_PropertyFactor = 1;
    public Dictionary<uint, GameCarMainUnit> mMainUnitList = new Dictionary<uint, GameCarMainUnit>();
    public Dictionary<uint, GameCarSubUnit> mSubUnitList = new Dictionary<uint, GameCarSubUnit>();
    #endregion

    //载入车辆数据
    public void InitWithConfig(uint ID, DataCarInfo Info, float PropertyFactor = 1)
    {
        m_Info = DataConfigCar.Singleton().getCarConfigInfo(ID);
        mCarID = ID;
        mAcceleration = m_Info.Acceleration;
        mAccelerationFactor = m_Info.AccelerationDecay;
        mNo2SpeedUp = m_Info.N2OAccelerationUp;
        mNo2MaxSpeedUp = m_Info.N2OMaxSpeedUp;
        mNo2MaxValue = m_Info.N2O;
        m_PropertyFactor = PropertyFactor;
        // If a config array is too short, the field keeps its current value.
        mMaxNormalRotateDecay = m_Info.Ope_Param.Length > 0 ? m_Info.Ope_Param[0] : mMaxNormalRotateDecay;
        mMaxDriftRotateDecay = m_Info.Ope_Param.Length > 1 ? m_Info.Ope_Param[1] : mMaxDriftRotateDecay;
        mCarNo2AddSpeedLevel_2 = m_Info.Ex_N2O_MaxSp.Length > 0 ? m_Info.Ex_N2O_MaxSp[0] : mCarNo2AddSpeedLevel_2;
        mCarNo2AddSpeedLevel_3 = m_Info.Ex_N2O_MaxSp.Length > 1 ? m_Info.Ex_N2O_MaxSp[1] : mCarNo2AddSpeedLevel_3;
        mNormalRotateDecayFactor = m_Info.Ope_Param.Length > 2 ? m_Info.Ope_Param[2] : mNormalRotateDecayFactor;
        mDriftRotateDecayFactor = m_Info.Ope_Param.Length > 3 ? m_Info.Ope_Param[3] : mDriftRotateDecayFactor;
        // Index 0 is the lower bound of gear 0; the list is only ever appended to here.
        mGearsSpeedList.Add(0);
        // Computes max speed from base values, before any part bonus is applied; the gear bounds
        // below scale this value.
        InitParameter();
       
        for (int i = 0; i < m_Info.Gear_Num; i++)
        {
            // Gear i's upper bound is max speed times its ratio: max speed 200 with ratios 0.3,
            // 0.6 and 1.0 gives bounds 0, 60, 120 and 200. Parts applied later do not change these
            // bounds.
            mGearsSpeedList.Add(GetMaxSpeed() * m_Info.Gear[i] );
        }
        mMaxHP = m_Info.Hp;

        // Recomputed so the cached HP includes the config Hp set just above.
        InitParameter();

        // Without saved data the car keeps its base stats and has no parts, and the part update
        // methods below do nothing.
        if (Info == null)
            return;

        m_Data = Info;
        for (int i = 0; i < m_Data.m_MainUnit.Count; i++)
        {
            // Keys are 0-based positions, while the type passed is position + 1; each entry's
            // m_Exp is passed as Level.
            mMainUnitList[(uint)i] = new GameCarMainUnit(m_Data.m_MainUnit[i].m_ID, this.mCarID, (uint)(i + 1), m_Data.m_MainUnit[i].m_Exp);
        }
        for (int i = 0; i < m_Data.m_SubUnit.Count; i++)
        {
            mSubUnitList[(uint)i] = new GameCarSubUnit(m_Data.m_SubUnit[i].m_ID, m_Data.m_SubUnit[i].m_Exp);
        }

        ApplyMainUnit();
        ApplySubUnit();
        InitParameter();
    }

    #region 和界面的绑定
    public float GetUINo2RecoverPercent()
    {
        // Each UI value is a stat divided by its config range.
        return m_Info.N2O_Recover / m_Info.N2O_Recover_Rang;
    }

    public float GetUIMaxDecayPercent()
    {
        // Lower decay values give a larger result.
        return (155-mMaxDriftRotateDecay - mMaxNormalRotateDecay) / m_Info.Ope_Param_Rang;
    }

    public float GetUINo2MaxSpeedPercent( int No2Level)
    {
        switch (No2Level)
        {
            case 1:
                return GetNo2MaxSpeed( 1) / m_Info.Ex_N2O_MaxSp_Rang[0];
            case 2:
                return GetNo2MaxSpeed( 2) / m_Info.Ex_N2O_MaxSp_Rang[1];
            case 3:
                return GetNo2MaxSpeed( 3) / m_Info.Ex_N2O_MaxSp_Rang[2];
            default:
                // Levels other than 1 to 3 compare the level-1 nitro top speed with the car's
                // speed limit.
                return GetNo2MaxSpeed( 1) / GetLimitSpeed();
        }
    }
    #endregion
    #region 主副零件相关操作
    /// <summary>
    /// 主副零件相关操作
    /// </summary>
    public void UpdateMainUnitItem(uint Pos, uint CarID, uint MainUnitType, uint Level)
    {
        if (m_Data == null)
            return;

        // Pos must be an existing key; otherwise the Dictionary indexer throws
        // KeyNotFoundException.
        mMainUnitList[Pos].UpdateMainUnit(CarID, MainUnitType, Level);
        ApplyMainUnit();
        InitParameter();
    }

    public void UpdateMainUnitItem(uint Pos, uint NextID)
    {
        if (m_Data == null)
            return;

        mMainUnitList[Pos].UpdateMainUnit(NextID);
        ApplyMainUnit();
        InitParameter();
    }

    public void ApplyTmpMainUnitItem( uint CarID, uint MainUnitType, uint Level)
    {

    }

    public void UpdateSubUnitItem(uint Pos, uint NewItemID)
    {
        if (m_Data == null)
            return;

        mSubUnitList[Pos].UpdateSubUnit(NewItemID);
        ApplySubUnit();
        InitParameter();
    }

    public void ApplyTmpSubUnitItem(uint ItemID)
    {

    }

    public void ClearTmpItem()
    {

    }

    public void ApplyMainUnit()
    {
        // The sums restart from zero, so repeated calls do not stack bonuses.
        mAddMainAcceleration = 0;
        mAddMainAccelerationFactor = 0;
        mAddMainMaxHP = 0;
        mAddMainNo2SpeedUp = 0;
        mAddMainNo2MaxSpeedUp = 0;
        mAddMainNo2MaxValue = 0;
        mAddMainNo2MaxSpeedUp_Other = 0;
        mAddMainMorale = 0;
        // Any exception in the loop, such as one from a missing config record, is caught and
        // ignored, which leaves only the sums of parts processed before it.
        try
        {
            foreach (uint Pos in mMainUnitList.Keys)
            {
                mAddMainAcceleration += mMainUnitList[Pos].GetConfigInfo().AccelerationAdd;
                mAddMainAccelerationFactor += mMainUnitList[Pos].GetConfigInfo().AccelerationDecayAdd;
                // HPAdd is a fraction of the config Hp: 0.1 with Hp 1000 adds 100.
                mAddMainMaxHP += mMainUnitList[Pos].GetConfigInfo().HPAdd * m_Info.Hp;
                mAddMainNo2SpeedUp += mMainUnitList[Pos].GetConfigInfo().N2OAccelerationUpAdd;
                mAddMainNo2MaxSpeedUp += mMainUnitList[Pos].GetConfigInfo().N2OMaxSpeedUpAdd;
                mAddMainNo2MaxValue += mMainUnitList[Pos].GetConfigInfo().N2OAdd;
                mAddMainNo2MaxSpeedUp_Other += mMainUnitList[Pos].GetConfigInfo().N2OMaxSpeedUpAdd_Value;
                mAddMainMorale += mMainUnitList[Pos].GetConfigInfo().Morale;
            }
        }
        catch (Exception)
        {
        	
        }
    }

    public void ApplySubUnit()
    {
        mAddSubAcceleration = 0;
        mAddSubAccelerationFactor = 0;
        mAddSubMaxHP = 0;
        mAddSubNo2SpeedUp = 0;
        mAddSubNo2MaxSpeedUp = 0;
        mAddSubNo2MaxValue = 0;
        mAddSubMorale = 0;
        foreach (uint Pos in mSubUnitList.Keys)
        {          
            // Sub parts without a config record are skipped explicitly.
            if (mSubUnitList[Pos].GetConfigInfo() != null)
            {
                mAddSubAcceleration += mSubUnitList[Pos].GetConfigInfo().AccelerationAdd;
                mAddSubAccelerationFactor += mSubUnitList[Pos].GetConfigInfo().AccelerationDecayAdd;
                mAddSubMaxHP += mSubUnitList[Pos].GetConfigInfo().HPAdd * m_Info.Hp;
                mAddSubNo2SpeedUp += mSubUnitList[Pos].GetConfigInfo().N2OAccelerationUpAdd;
                mAddSubNo2MaxSpeedUp += mSubUnitList[Pos].GetConfigInfo().N2OMaxSpeedUpAdd;
                mAddSubNo2MaxValue += mSubUnitList[Pos].GetConfigInfo().N2OAdd;
                mAddSubMorale += mSubUnitList[Pos].GetConfigInfo().Morale;
            }
        }
    }
    #endregion

    #region zengni
    /// <summary>
    /// 建议阈值+ 速度系数 参数
    /// </summary>
    /// <returns></returns>
    public int GetCurrentGear(float Speed, float MaxSpeed)
    {
        // Searches from the highest gear down and returns the first gear i where the speed exceeds
        // that gear's lower bound and MaxSpeed passes 70% of the way from its lower to its upper
        // bound. With bounds 0, 60, 120 and 200 and speed 130, MaxSpeed 250 passes 176 and gives
        // gear 2. MaxSpeed 150 fails there but passes 102 and gives gear 1. With no match the
        // result is 0.
        for (int i = mGearsSpeedList.Count - 2; i >= 0; i--)
        {
            if (MaxSpeed < (mGearsSpeedList[i + 1] + mGearsSpeedList[i]) / 2)
            {
            }
            if (Speed > mGearsSpeedList[i] && MaxSpeed > Mathf.Lerp(mGearsSpeedList[i], mGearsSpeedList[i + 1], 0.7f))
            {
                return i;
            }
        }
        return 0;
    }

    public float GetCurrentGearMaxSpeed(int TargetGear)
    {
        // Valid gears run from 0 to the list count minus 2.
        return mGearsSpeedList[TargetGear + 1] ;
    }

    public float GetCurrentGearMinSpeed(int TargetGear)
    {
        return mGearsSpeedList[TargetGear];
    }

    public float GetMinRadioWithGear(int TargetGear)
    {
        // A gear outside the config array gives 0.
        if (TargetGear < 0 || TargetGear >= m_Info.Gear_LowRadio.Length)
            return 0;
        return m_Info.Gear_LowRadio[TargetGear];
    }

    public float GetMaxRadioWithGear(int TargetGear)
    {
        if (TargetGear < 0 || TargetGear >= m_Info.Gear_HighRadio.Length)
            return 0;
        return m_Info.Gear_HighRadio[TargetGear];
    }

    public float GetMaxSpeed()
    {
        return mCarMaxSpeed;
    }

    /// <summary>
    /// 最大速度=a^2/(4*b)
    /// </summary>
    /// <returns></returns>
    public float GetMaxSpeedWithCalculate(float TargetAcceleration, float TargetAccelerationFactor)
    {
        // This is the peak of v(t) = A·t − B·t², reached at t = A/(2B): A = 40 and B = 2 give 1600
        // / 8 = 200 before the property factor.
        return (TargetAcceleration * TargetAcceleration) / (4 * TargetAccelerationFactor) * m_PropertyFactor;
    }

    public float GetLimitSpeed()
    {
        return m_Info.Maxspeed;
    }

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

    public float GetNo2MaxSpeed(int No2Level = 1)
    {
        // The base top speed raised by the nitro fraction, plus the level extras: a fraction of
        // 0.3 and top speed 200 give 260 before extras.
        return (GetNo2MaxSpeedUp() + 1) * GetMaxSpeed() + GetExterNo2MaxSpeed(No2Level);
    }

    public float GetUIAcceleration()
    {
        // Time to reach speed 100 on the current curve; a quicker car has a smaller time and so a
        // larger result. If 100 is above top speed, the time used is that of the peak.
        float Time = GetTimeWithSpeed(100);
        return m_Info.AccRatio_1 / Time;
    }

    public float GetAcceleration()
    {
        return mCarAcceleration;
    }

    public float GetAccelerationFactor()
    {
        return mCarAccelerationFactor;
    }

    /// <summary>
    /// AI的参数直接读取文件，为什么不直接缓存
    /// 每次更新参数都缓存相关参数
    /// </summary>
    public void InitParameter()
    {
        // Part bonuses add to acceleration but subtract from the decay factor; both changes raise
        // top speed.
        mCarAcceleration = (mAcceleration + mAddMainAcceleration + mAddSubAcceleration) * m_PropertyFactor;
        mCarAccelerationFactor = (mAccelerationFactor - mAddMainAccelerationFactor - mAddSubAccelerationFactor) * m_PropertyFactor;
        mCarMaxHP = mMaxHP + mAddMainMaxHP + mAddSubMaxHP;
        mCarNo2 = (m_Info.N2O_OPCarry + mAddMainNo2MaxValue + mAddSubNo2MaxValue);
        // The carried nitro above is not scaled by the property factor, but the maximum is.
        mCarMaxNo2 = (mNo2MaxValue + mAddMainNo2MaxValue + mAddSubNo2MaxValue) * m_PropertyFactor;
        // Main bonuses add to the base fraction while sub bonuses multiply it: a base of 0.3, main
        // 0.05 and sub 0.1 give 0.35 × 1.1 = 0.385 at factor 1.
        mCarNo2MaxSpeedUP = (mNo2MaxSpeedUp + mAddMainNo2MaxSpeedUp) * (1 + mAddSubNo2MaxSpeedUp) * m_PropertyFactor;
        mCarNo2SpeedUP = (mNo2SpeedUp + mAddMainNo2SpeedUp + mAddSubNo2SpeedUp) * m_PropertyFactor;
        // A and B already include the property factor f, so top speed scales by f²: f = 1.1 raises
        // it by 21%. A decay factor of zero divides by zero here.
        mCarMaxSpeed = (mCarAcceleration * mCarAcceleration) / (4 * mCarAccelerationFactor) * m_PropertyFactor;
    }

    public float GetMaxHP()
    {
        return mCarMaxHP;
    }

    public float GetNo2()
    {
        return mCarNo2;
    }

    public float GetNo2MaxValue()
    {
        return mCarMaxNo2;
    }

    public float GetNo2MaxSpeedUp()
    {
        return mCarNo2MaxSpeedUP;
    }

    public float GetExterNo2MaxSpeed(int No2Level = 1)
    {
        // Levels build on each other. Level 1 adds only the main parts' fixed extra. Level 2 also
        // adds the level-2 bonus scaled by (1 + mNo2AddSpeedLevel_2), and level 3 adds the level-3
        // bonus as well.
        return (No2Level > 1 ? mCarNo2AddSpeedLevel_2 * (1 + mNo2AddSpeedLevel_2) : 0) + (No2Level > 2 ? mCarNo2AddSpeedLevel_3 * (1 + mNo2AddSpeedLevel_3) : 0) + (No2Level > 0 ? mAddMainNo2MaxSpeedUp_Other : 0);
    }

    public float GetNo2SpeedUp()
    {
        return mCarNo2SpeedUP;
    }

    /// <summary>
    /// 副零件也有人气加成
    /// </summary>
    /// <returns></returns>
    public int GetScore()
    {
        // The result is truncated after division by 10000: morale 50, main bonus 10, ratio 200 and
        // no sub bonus give 12000 / 10000, which is 1.
        return (int)(((m_Info.Morale + mAddMainMorale) * m_Info.Morale_Ratio + mAddSubMorale) / 10000);
    }

    public float GetNo2UseCount()
    {
        return m_Info.N2O_Wastage * m_Info.N2O_Time;
    }
    #endregion

    #region 数学公式动态计算

    /// <summary>
    /// (A*T-B*T*T)
    /// </summary>
    /// <returns></returns>
    public float GetSpeedWithTime(float TargetTime)
    {
        // Speed rises to the peak at t = A/(2B) and falls after it.
        return mCarAcceleration * TargetTime - TargetTime * TargetTime * mCarAccelerationFactor;
    }

    /// <summary>
    /// //(A^2) = 4速度B
    /// </summary>
    /// <param name="TargetSpeed"></param>
    /// <returns></returns>
    public float GetAccelerationWithSpeed(float TargetSpeed)
    {
        // The acceleration whose peak speed equals TargetSpeed with the current decay factor,
        // taken from A² = 4·v·B.
        return Mathf.Sqrt(TargetSpeed * 4 * GetAccelerationFactor());
    }

    /// <summary>
    /// 匀加速时间
    /// </summary>
    /// <param name="TargetSpeed"></param>
    /// <returns></returns>
    public float GetTimeWithSpeed(float TargetSpeed)
    {
        // The smaller root of B·t² − A·t + v = 0. A = 40, B = 2 and speed 150 give 10 − √(100 −
        // 75) = 5, and v(5) = 200 − 50 = 150. The clamp prevents a negative value under the root
        // for speeds above the peak, and such speeds return the peak time A/(2B).
        return mCarAcceleration / (2 * mCarAccelerationFactor) - Mathf.Sqrt(Mathf.Clamp(mCarAcceleration * mCarAcceleration / (4 * mCarAccelerationFactor * mCarAccelerationFactor) - TargetSpeed / (mCarAccelerationFactor), 0, float.PositiveInfinity));
    }


    public float GetTimeWithSpeed(float TargetSpeed, float Acceleration, float AccelerationFactor)
    {
        // Solves the same equation for a curve given by its arguments rather than the cached
        // values.
        return Acceleration / (2 * AccelerationFactor) - Mathf.Sqrt(Mathf.Clamp(Acceleration * Acceleration / (4 * AccelerationFactor * AccelerationFactor) - TargetSpeed / (AccelerationFactor), 0, float.PositiveInfinity));
    }

    public float GetmAccelerationWithTime(float TargetTime)
    {
        // The slope of v(t), A − 2·B·t, which reaches zero at the peak time.
        return GetAcceleration() - (2 * GetAccelerationFactor() * TargetTime);
    }
    #endregion
}
