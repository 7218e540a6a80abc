/*
 * Shows one reward cell. show picks the icon and name from the config table for the reward's type,
 * and an unknown type only logs. A click opens the item info box when the entry is clickable and
 * its id is found in the item config, whatever its reward type.
 */
using UnityEngine;

public class UIGetRewardItem : Controller {
    public UILabel NameLabel;//物品名称
    public UITexture IconTexture;//图标

    RewardElemInfo m_info;

	//初始化设置物品的ID名称图片等
	public void show (RewardElemInfo info) {
        m_info = info;
        // A null info is stored, which makes later clicks do nothing.
        if (m_info == null)
            return;

        switch (m_info.type)
        {
            case RewardType.ATTR:
                // Attribute icons are loaded by the numeric id as a string, and the name gets
                // value_str appended.
                IconTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(((int)m_info.id).ToString());
                NameLabel.text = AwardTool.GetTypeName(m_info.id) + info.value_str;
                break;
            case RewardType.GIRL:
                var modelConfig = DataConfigModel.Singleton().GetModelConfigInfo(m_info.id);
                IconTexture.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(modelConfig.Icon);
                NameLabel.text = modelConfig.Name;
                break;
            case RewardType.CAR:
                var carconfig = DataConfigCar.Singleton().getCarConfigInfo(m_info.id);
                IconTexture.mainTexture = ResourcesManager.Singleton().LoadIconCarTexture(carconfig.Icon);
                NameLabel.text = carconfig.Name;
                break;
            case RewardType.ITEM:
                var config = DataConfigItem.Singleton().getItemConfigInfo(m_info.id);
                IconTexture.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(config.Icon);
                // A count is appended only above 1; for example, value 3 gives "name x3".
                NameLabel.text = config.colorName + (m_info.value > 1 ? " x" + m_info.value : string.Empty);
                break;
            default:
                LogManager.Log("type = null" + m_info.type);
                break;
        }
        // Runs for every type, including the default case, where the texture was not changed.
        IconTexture.MakePixelPerfect();
    }

    public void OnClickItem()
    {
        if (m_info == null || !m_info.canClick)
            return;
        // The lookup uses the item table whatever the reward type, and a missing config makes the
        // click do nothing.
        var config = DataConfigItem.Singleton().getItemConfigInfo(m_info.id);
        if (config == null)
        {
            return;
        }
        var shoeUIInfo = new ShowUIInfo();
        shoeUIInfo.UIName = "UIItemInfoBox";
        shoeUIInfo.pSender = config;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, shoeUIInfo);
    }
}
