/*
 * Reports whether any VIP level up to the player's has an unclaimed permanent reward.
 */
using UnityEngine;

/// <summary>
/// 全局数据：VIP永久奖励（各VIP等级的奖励是否已领取，按位记在角色信息里）
/// </summary>
public class GlobalDataManager : DataUserBase
{
    public static GlobalDataManager Singleton()
    {
        return DataUserManager.Singleton().GetGlobalDataManager();
    }

    /// <summary> 已达到的VIP等级里还有没领取的奖励 </summary>
    public bool IsHaveVipReward()
    {
        DataUserInfo userInfo = DataUserManager.Singleton().GetUserInfo();
        for (int lv = 1; lv <= userInfo.VipLevel; lv++)
        {
            VipConfigInfo config = DataConfigVip.Singleton().GetConfigInfo(lv);
            if (config == null || config.RewardArr.Length == 0)
                continue;
            // Bit lv of the flag marks level lv as claimed, and bit 0 is unused. For example,
            // VipLevel 2 with flag 0b010 returns true if level 2 has rewards.
            if ((userInfo.vip_forever_reward_flag & (1UL << lv)) == 0)
                return true;
        }
        return false;
    }
}
