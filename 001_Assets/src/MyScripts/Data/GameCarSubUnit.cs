/*
 * Holds one sub part: its item ID, its experience value and the config record looked up from the
 * sub-unit table by item ID.
 */
using UnityEngine;
using System;

/// <summary>
/// 耗损模型类
/// </summary>
[Serializable]
public class GameCarSubUnit
{
    public uint m_ItemID;
    public SubUnitConfigInfo m_UnitInfo;
    public uint m_exp;
    public GameCarSubUnit(uint ItemID,uint exp)
    {
        m_exp = exp;
        // UpdateSubUnit sets both the ID and its config record.
        UpdateSubUnit(ItemID);
    }

    public SubUnitConfigInfo GetConfigInfo()
    {
        return m_UnitInfo;
    }

    public void UpdateSubUnit(uint ItemID)
    {
        // This overload leaves the stored experience unchanged.
        m_ItemID = ItemID;
        m_UnitInfo = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(ItemID);
    }

    public void UpdateSubUnit(uint ItemID, uint exp)
    {
        m_exp = exp;
        m_ItemID = ItemID;
        m_UnitInfo = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(ItemID);
    }
}
