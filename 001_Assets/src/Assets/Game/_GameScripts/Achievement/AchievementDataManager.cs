/*
 * Keeps one DataAchievementInfo per achievement type, built from the server's full list and from
 * per-type change notices. It also queues the config of each stage that becomes claimable, so the
 * UI can show it once. A stage is claimable when the config for the type at drawAwardFlag exists
 * and progress_count has reached its TargetValue. GetCanDrawConfig holds that test, and HasReward
 * and IsHaveReward reuse it. Both collections are cleared when SetIsInit(false) is called.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.achievement;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 成就数据：收到服务器的成就列表和变化通知后按成就类型保存，记下新达成（可领取）的成就
/// </summary>
public class AchievementDataManager : DataUserBase
{
    /// <summary> 成就测试按钮是否显示（调试界面打开） </summary>
    public static bool AchievementTest = false;

    private static AchievementDataManager m_Instance = null;
    public static AchievementDataManager Singleton()
    {
        return m_Instance;
    }
    public AchievementDataManager()
    {
        // Each construction replaces the static instance, so Singleton returns the newest one, or
        // null before any exists.
        m_Instance = this;
    }

    //type / 成就
    private Dictionary<uint, DataAchievementInfo> m_InfoDic = new Dictionary<uint, DataAchievementInfo>();
    //新达成还没提示过的成就
    private List<AchievementConfigInfo> m_NewList = new List<AchievementConfigInfo>();

    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO, OnHandleAchievementList);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnHandleAchievementChange);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SHOW_ACHIEVEMENT_LIST_INFO, OnHandleAchievementList);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnHandleAchievementChange);
    }

    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
        if (!IsInit)
        {
            m_InfoDic.Clear();
            m_NewList.Clear();
        }
    }

    private object OnHandleAchievementList(object pSender)
    {
        RepShowAchievementList list = pSender as RepShowAchievementList;
        if (list == null)
            return null;
        for (ushort i = 0; i < list.amount; i++)
        {
            BinAchievementData2C elem = list.Get(i);
            // Entries are replaced per type, and types absent from the list keep their old data.
            m_InfoDic[elem.type] = new DataAchievementInfo(elem);
        }
        // Marks the data as loaded once a full list has been applied.
        m_IsInit = true;
        return null;
    }

    private object OnHandleAchievementChange(object pSender)
    {
        RepAchievementChange rep = pSender as RepAchievementChange;
        if (rep == null)
            return null;
        DataAchievementInfo info;
        if (!m_InfoDic.TryGetValue(rep.type, out info))
        {
            // A change for an unknown type starts from a blank element with only the type set.
            BinAchievementData2C elem = new BinAchievementData2C();
            elem.type = rep.type;
            info = new DataAchievementInfo(elem);
            m_InfoDic[rep.type] = info;
        }
        // Claimability is checked before and after the update, so only a change into the claimable
        // state is queued. For example, with TargetValue 10, progress going from 9 to 10 queues
        // the config, while 12 to 13 does not.
        bool canDrawBefore = GetCanDrawConfig(info) != null;
        // Event codes other than these three leave the entry unchanged.
        switch (rep.updata_event)
        {
            case (byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PROGRESS_COUNT:
                info.Elem.progress_count = rep.progress_count;
                break;
            case (byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_PRAISE_AWARD_STAGE:
                // praise_stage becomes drawAwardFlag, which selects the stage that
                // GetCanDrawConfig looks up next.
                info.Elem.drawAwardFlag = (byte)rep.praise_stage;
                break;
            case (byte)AchievementUpdataEvent.UPDATA_ACHIEVEMENT_EVENT_ACHIEVEMENT_AWARD_STAGE:
                info.Elem.achievement_stage = (byte)rep.achievement_stage;
                info.Elem.progress_count = rep.progress_count;
                break;
        }
        AchievementConfigInfo config = GetCanDrawConfig(info);
        // The Contains check keeps a config from being queued twice.
        if (!canDrawBefore && config != null && !m_NewList.Contains(config))
            m_NewList.Add(config);
        return null;
    }

    /// <summary> 下一个要领取的阶已达成时返回它的配置 </summary>
    private AchievementConfigInfo GetCanDrawConfig(DataAchievementInfo info)
    {
        AchievementConfigInfo config = DataConfigAchievement.Singleton().GetAchievementConfigInfo(info.Elem.type, info.Elem.drawAwardFlag);
        if (config != null && info.Elem.progress_count >= config.TargetValue)
            return config;
        return null;
    }

    public DataAchievementInfo GetAchievementInfo(uint type)
    {
        DataAchievementInfo info;
        m_InfoDic.TryGetValue(type, out info);
        return info;
    }

    /// <summary> 清空新达成成就的提示 </summary>
    public void clearNewList()
    {
        m_NewList.Clear();
    }

    /// <summary> 第一个新达成的成就，vRemove为真时取出后从列表去掉 </summary>
    public AchievementConfigInfo GetFristNewAchievement(bool vRemove)
    {
        if (m_NewList.Count == 0)
            return null;
        AchievementConfigInfo info = m_NewList[0];
        // With vRemove false, the head is only peeked and stays in the list.
        if (vRemove)
            m_NewList.RemoveAt(0);
        return info;
    }

    /// <summary> 该类成就有奖励可以领取 </summary>
    public bool HasReward(uint type)
    {
        DataAchievementInfo info = GetAchievementInfo(type);
        if (info == null)
            return false;
        return GetCanDrawConfig(info) != null;
    }

    /// <summary> 有任何成就可以领取 </summary>
    public bool IsHaveReward()
    {
        foreach (uint type in m_InfoDic.Keys)
        {
            if (HasReward(type))
                return true;
        }
        return false;
    }
}
