/*
 * Prompt that shows the fleet's current level and management seats and leads on to the full
 * upgrade screen. Both values are written once from FleetMyData in Start, with inline colour tags
 * around the numbers, and aren't refreshed afterwards. The upgrade button hides this prompt and
 * then asks for the upgrade screen by name; a fleet free event closes the prompt.
 */
using UnityEngine;

/// <summary>
/// 车队升级提示界面
/// </summary>
public class UIFleet2UpgradeTip : UIBase
{
    public UILabel m_title;
    public UILabel m_txt_lv;
    public UILabel m_txt_manage;
    public UILabel m_txt_1;

    // 升级按钮
    public UIButton m_btnUpgrade;

    void Start()
    {
        // 中文
        m_title.text = Localization.Get("FLEET_UPGRADE_TIP_1");
        m_txt_1.text = Localization.Get("FLEET_UPGRADE_TIP_6");
        // 按钮
        m_btnUpgrade.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_UPGRADE_TIP_7");

        ShowInfo();
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    /// <summary>
    /// 显示车队等级和管理席位数
    /// </summary>
    void ShowInfo()
    {
        // 显示车队等级和管理席位数
        m_txt_lv.text = (Localization.Get("FLEET_UPGRADE_TIP_2") + "[50bdff]" + FleetMyData.Instance().lv.ToString() + "[-]" + Localization.Get("FLEET_UPGRADE_TIP_3"));
        // Text is caption + "[feff04]" + number + "[-]" + suffix. NGUI's colour tag tints only the
        // number, and "[-]" returns to the previous colour. The level line above is built the same
        // way with "[50bdff]".
        m_txt_manage.text = (Localization.Get("FLEET_UPGRADE_TIP_4") + "[feff04]" + FleetMyData.Instance().maxManageNum + "[-]" + Localization.Get("FLEET_UPGRADE_TIP_5"));
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void OnClickExit()
    {
        LogManager.Log("click -> OnClickExit");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void OnClickUpgrade()
    {
        LogManager.Log("click -> OnClickUpgrade");
        // Hiding comes before showing, so the prompt never stays under the upgrade screen. The
        // target is chosen only by the UI name string.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetUpgrade");
    }

    /// <summary>
    /// Closes the prompt when the fleet is freed, as the upgrade screen does.
    /// </summary>
    private object OnFreeFleet(object pSender)
    {
        // 关闭界面
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);

        return null;
    }

}
