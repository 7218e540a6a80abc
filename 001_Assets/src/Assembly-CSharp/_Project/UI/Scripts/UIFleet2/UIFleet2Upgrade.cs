/*
 * Fleet upgrade screen that compares the player's fleet now with the config row for the next
 * level. Start fills the fixed captions from localization keys and then calls ShowInfo. ShowInfo
 * reads current values from FleetMyData and next-level values from DataConfigFleetLv at lv + 1,
 * and leaves the next column blank when no row comes back. The upgrade button sends the request
 * through FleetDataManager. The labels change on the fleet data update event, and a fleet free
 * event closes the screen.
 */
using UnityEngine;

/// <summary>
/// 车队升级界面
/// </summary>
public class UIFleet2Upgrade : UIBase
{
    public UILabel m_title;
    public UILabel m_cur_txt_1;
    public UILabel m_cur_txt_2;
    public UILabel m_cur_txt_3;
    public UILabel m_cur_txt_4;
    public UILabel m_next_txt_1;
    public UILabel m_next_txt_2;
    public UILabel m_next_txt_3;
    public UILabel m_next_txt_4;
    public UILabel m_txt_1;
    // 车队等级
    public UILabel m_cur_lv;
    // 人数上限
    public UILabel m_cur_person;
    // 管理席位
    public UILabel m_cur_manage;
    // 总副本
    public UILabel m_cur_copy;
    // 维护费用
    public UILabel m_cur_maintainCost;

    // 车队等级
    public UILabel m_next_lv;
    // 人数上限
    public UILabel m_next_person;
    // 管理席位
    public UILabel m_next_manage;
    // 总副本
    public UILabel m_next_copy;
    // 维护费用
    public UILabel m_next_maintainCost;

    // 升级需要资金
    public UILabel m_needFunds;

    // 升级按钮
    public UIButton m_btnUpgrade;


    void Start()
    {
        // 中文
        m_title.text = Localization.Get("FLEET_UPGRADE_1");
        m_txt_1.text = Localization.Get("FLEET_UPGRADE_2");
        m_cur_txt_1.text = Localization.Get("FLEET_UPGRADE_3");
        m_cur_txt_2.text = Localization.Get("FLEET_UPGRADE_4");
        m_cur_txt_3.text = Localization.Get("FLEET_UPGRADE_5");
        m_cur_txt_4.text = Localization.Get("FLEET_UPGRADE_6");
        // The next-level captions reuse keys 3 to 6 of the current column, so both columns label
        // their rows the same way.
        m_next_txt_1.text = Localization.Get("FLEET_UPGRADE_3");
        m_next_txt_2.text = Localization.Get("FLEET_UPGRADE_4");
        m_next_txt_3.text = Localization.Get("FLEET_UPGRADE_5");
        m_next_txt_4.text = Localization.Get("FLEET_UPGRADE_6");
        // 按钮
        m_btnUpgrade.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_UPGRADE_7");

        // ShowInfo runs here and again on every fleet data update event; nothing else refreshes
        // the values.
        ShowInfo();
    }

    void OnEnable()
    {
        // Registering in OnEnable and removing in OnDisable limits the handlers to the time the
        // screen is active.
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, OnUpdateFleet);
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_DATA_UPDATE, OnUpdateFleet);
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    /// <summary>
    /// Every value is read fresh from FleetMyData and the level config, so calling this again after
    /// a data change is enough to refresh the screen.
    /// </summary>
    void ShowInfo()
    {
        // 升级前
        m_cur_lv.text = ("LV" + FleetMyData.Instance().lv.ToString());
        m_cur_person.text = FleetMyData.Instance().maxPerson.ToString();
        m_cur_manage.text = FleetMyData.Instance().maxManageNum.ToString();
        m_cur_copy.text = FleetMyData.Instance().copyNum.ToString();
        // The maintenance cost gets the FLEET_UPGRADE_8 suffix; the next-level cost below uses the
        // same suffix.
        m_cur_maintainCost.text = FleetMyData.Instance().maintainCost.ToString() + Localization.Get("FLEET_UPGRADE_8");

        // 升级须知
        m_needFunds.text = FleetMyData.Instance().upgradeCost.ToString();
        // 升级后
        FleetLvConfigInfo info = DataConfigFleetLv.Singleton().GetConfigInfo(FleetMyData.Instance().lv + 1);
        // At level 3 this shows the config row for level 4. A null lookup clears all five
        // next-level labels instead of leaving old values.
        if (info != null)
        {
            m_next_lv.text = ("LV" + info.lv.ToString());
            m_next_person.text = info.person.ToString();
            // Config fields fill the same slots as the current column: Board_Num sits under
            // maxManageNum, Map_Num under copyNum and Keep_Value under maintainCost.
            m_next_manage.text = info.Board_Num.ToString();
            m_next_copy.text = info.Map_Num.ToString();
            m_next_maintainCost.text = info.Keep_Value.ToString() + Localization.Get("FLEET_UPGRADE_8");
        }
        else
        {
            m_next_lv.text = string.Empty;
            m_next_person.text = string.Empty;
            m_next_manage.text = string.Empty;
            m_next_copy.text = string.Empty;
            m_next_maintainCost.text = string.Empty;
        }
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void OnClickExit()
    {
        // Hides this screen by passing its own GameObject name with the hide event.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void OnClickUpgrade()
    {
        LogManager.Log("click -> OnClickUpgrade");
        // The click doesn't refresh the labels itself; they change once EVENT_FLEET_DATA_UPDATE
        // reaches OnUpdateFleet.
        FleetDataManager.Instance.ReqUpgradeFleet(true);
    }

    /// <summary>
    /// Event handlers return object; null is returned because nothing uses a result.
    /// </summary>
    private object OnUpdateFleet(object pSender)
    {
        ShowInfo();
        return null;
    }

    /// <summary>
    /// Once the fleet is freed, the upgrade data no longer applies, so the screen hides itself.
    /// </summary>
    private object OnFreeFleet(object pSender)
    {
        // 关闭界面
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);

        return null;
    }

}
