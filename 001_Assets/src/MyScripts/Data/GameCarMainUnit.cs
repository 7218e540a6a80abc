/*
 * Holds one main part fitted to a car: its IDs, type and level, plus the config record looked up
 * from the main-unit table, which GameCarParameter adds into the car's stats.
 */
using UnityEngine;
using System;

/// <summary>
///扩展模型类
/// </summary>
[Serializable]
public class GameCarMainUnit
{
    public uint m_ID;
    public uint m_CarID;
    public uint m_MainUnitType;
    public uint m_Level;
    public DataConfigMainUnitInfo m_UnitInfo;

    public GameCarMainUnit(uint ID, uint CarID, uint MainUnitType, uint Level)
    {
        m_CarID = CarID;
        m_MainUnitType = MainUnitType;
        m_Level = Level;
        m_ID = ID;
        // Only the ID is used for the lookup; CarID, type and level are stored as passed.
        m_UnitInfo = DataConfigMainUnit.Singleton().getMainUnitConfigInfo(m_ID);
    }

    public DataConfigMainUnitInfo GetConfigInfo()
    {
        return m_UnitInfo;
    }

    /// <summary>
    /// 是否可以提升等级
    /// </summary>
    /// <returns></returns>
    public bool GetIsUPLevel()
    {
        // A NextLevelID of 0 marks the last level.
        if (m_UnitInfo.NextLevelID == 0)
        {
            return false;
        }
        return true;
    }

    public void UpdateMainUnit(uint ID)
    {
        m_UnitInfo = DataConfigMainUnit.Singleton().getMainUnitConfigInfo(ID);
        // All four fields are overwritten from the looked-up record, so after an update they match
        // it.
        m_ID = m_UnitInfo.ID;
        m_CarID = m_UnitInfo.CarID;
        m_MainUnitType = m_UnitInfo.MainUnitType;
        m_Level = m_UnitInfo.Level;
    }

    public void UpdateMainUnit(uint CarID, uint MainUnitType, uint Level)
    {
        m_UnitInfo = DataConfigMainUnit.Singleton().getMainUnitConfigInfo(CarID, MainUnitType, Level);
        m_ID = m_UnitInfo.ID;
        m_CarID = m_UnitInfo.CarID;
        m_MainUnitType = m_UnitInfo.MainUnitType;
        m_Level = m_UnitInfo.Level;
    }
}
