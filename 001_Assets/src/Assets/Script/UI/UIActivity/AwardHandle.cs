/*
 * Converts configured reward numbers to RewardType by plain casts. Builds a reward's display info
 * from the config table that matches its type, and checks whether the player holds enough of an
 * item or resource. The display lookups and the checks read global singletons, so configs and user
 * data must be loaded first.
 */
using zenvodor.app.item;

// Rewards: the reward type of a configured reward type, what a reward shows (name, icon, text),
// and whether the player has enough of what a reward names.
public class AwardHandle
{
    // The configs number their reward types as the rewards do.
    public static RewardType GetRewardType(ConfigRewardType vType)
    {
        // Any number passes through unchanged, including one that matches no RewardType member.
        return (RewardType)(uint)vType;
    }

    public static RewardType GetRewardType(uint vType)
    {
        return (RewardType)vType;
    }

    public static RewardShowInfo GetRewardShowInfo(RewardElemInfo vReward)
    {
        RewardShowInfo tInfo = new RewardShowInfo();
        // value_str is filled for every type. Types other than the four handled below keep an
        // empty name and intro and a null texture.
        tInfo.value_str = " x" + AwardTool.ChangeValue(vReward.value);
        switch (vReward.type)
        {
            case RewardType.ATTR:
                tInfo.Name = AwardTool.GetTypeName(vReward.id);
                tInfo.intro = tInfo.Name;
                tInfo.texture = ResourcesManager.Singleton().LoadIconAttrTexture(vReward.id.ToString());
                break;
            case RewardType.ITEM:
                ItemConfigInfo tItem = DataConfigItem.Singleton().getItemConfigInfo(vReward.id);
                tInfo.Name = tItem.colorName;
                tInfo.intro = tItem.Intro;
                tInfo.texture = ResourcesManager.Singleton().LoadIconItemTexture(tItem.Icon);
                break;
            case RewardType.CAR:
                CarConfigInfo tCar = DataConfigCar.Singleton().getCarConfigInfo(vReward.id);
                tInfo.Name = tCar.Name;
                tInfo.intro = tCar.Name;
                tInfo.texture = ResourcesManager.Singleton().LoadIconCarTexture(tCar.Icon);
                break;
            case RewardType.GIRL:
                ModelConfigInfo tGirl = DataConfigModel.Singleton().GetModelConfigInfo(vReward.id);
                tInfo.Name = tGirl.Name;
                tInfo.intro = tGirl.Intro;
                tInfo.texture = ResourcesManager.Singleton().LoadIconGirlTexture(tGirl.Icon);
                break;
        }
        return tInfo;
    }

    public static bool IsEnough(RewardElemInfo vReward)
    {
        if (vReward.type == RewardType.ITEM)
            return ItemDataManager.Instance.GetHasItemCount(vReward.id) >= vReward.value;
        DataUserInfo tUser = DataUserManager.Singleton().GetUserInfo();
        // For non-item rewards the id is read as a ResourceType. For example, a Gold reward of 500
        // is enough when CoinCount is at least 500.
        switch ((ResourceType)vReward.id)
        {
            case ResourceType.Gold:
                return tUser.CoinCount >= vReward.value;
            case ResourceType.Diamond:
                return tUser.DiamondCount >= vReward.value;
            case ResourceType.Honor:
                return tUser.honor >= vReward.value;
        }
        // Resources other than gold, diamond and honor are not checked and always count as enough.
        return true;
    }
}
