/*
 * Tracks timed skills on a car as a map from skill ID to seconds left, counted down on each car
 * update. Getting a skill again resets its time instead of adding to it. For the player's car,
 * gaining a skill sends an active-skill event carrying its duration. An inactive event is sent
 * only when the last running skill runs out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 车辆技能：车模（m_CurrentModelID）与道具给车辆的限时技能，如无敌、撞毁NPC车辆。
/// 车辆继承链：GameCarCollider → GameCarSkill → GameCarProps。
/// </summary>
public class GameCarSkill : GameCarCollider
{
    //技能ID：撞毁NPC车辆
    public const int SKILL_ID_CRASHED = 104;
    //技能ID：无敌（不受伤害）
    public const int SKILL_ID_NO_HURT = 105;

    //当前车模
    protected uint[] m_CurrentModelID;

    //正在生效的技能与剩余时间
    private Dictionary<int, float> m_OwnSkillList = new Dictionary<int, float>();
    /// <summary>
    /// Scratch list reused on each update to collect expired skills, because keys cannot be removed
    /// while the dictionary is being enumerated.
    /// </summary>
    private List<int> m_CacheOverSkillList = new List<int>();

    /// <summary>
    /// 获得技能，已有时刷新时间
    /// </summary>
    public void SetOwnSkill(int SkillID, float SkillValue, float SkillTime)
    {
        // Replaces any time left on the skill rather than adding to it.
        m_OwnSkillList[SkillID] = SkillTime;
        if (m_CarType == ECarType.Player)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ACTIVE_SKILL, SkillTime);
        }
    }

    public bool GetIsOwnSkill(int SkillID)
    {
        return m_OwnSkillList.ContainsKey(SkillID);
    }

    public bool GetIsOwnSkill_NoHurt()
    {
        return GetIsOwnSkill(SKILL_ID_NO_HURT);
    }

    public bool GetIsOwnSkill_Crashed()
    {
        return GetIsOwnSkill(SKILL_ID_CRASHED);
    }

    protected override void UpdateCar(float DeltaTime)
    {
        // The base update runs first; then the skill timers count down with the same delta.
        base.UpdateCar(DeltaTime);
        UpdateOwnSkill(DeltaTime);
    }

    private void UpdateOwnSkill(float DeltaTime)
    {
        if (m_OwnSkillList.Count <= 0)
        {
            return;
        }
        m_CacheOverSkillList.Clear();
        // Enumerates a copy of the keys, because the loop writes values back through the
        // dictionary's indexer.
        foreach (int tSkillID in new List<int>(m_OwnSkillList.Keys))
        {
            m_OwnSkillList[tSkillID] -= DeltaTime;
            // For example, a skill with 0.3 s left in a 0.5 s frame drops to -0.2 and ends on this
            // update.
            if (m_OwnSkillList[tSkillID] <= 0)
            {
                m_CacheOverSkillList.Add(tSkillID);
            }
        }
        for (int i = 0; i < m_CacheOverSkillList.Count; ++i)
        {
            m_OwnSkillList.Remove(m_CacheOverSkillList[i]);
        }
        // Fires only when something ended on this update and nothing is left. If one of two skills
        // ends, no event is sent until the other ends too.
        if (m_CacheOverSkillList.Count > 0 && m_OwnSkillList.Count <= 0 && m_CarType == ECarType.Player)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INACTIVE_SKILL);
        }
    }
}
