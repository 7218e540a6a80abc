/*
 * Lets the player edit the fleet placard. Start fills the input and its label from FleetMyData,
 * and OnClickSet sends the new text through FleetDataManager only when it differs. Both paths end
 * in OnClickExit, which raises the hide-UI event with this object's name.
 */
using UnityEngine;

public class UIFleet2SetPlacard : UIBase
{
    /// <summary>
    /// 输入框
    /// </summary>
    public UIInput m_inputPlacard;

    /// <summary>
    /// 确认按钮
    /// </summary>
    public UIButton m_btnSet;

    void Start()
    {
        m_inputPlacard.value = FleetMyData.Instance().fleet_placard;
        m_inputPlacard.label.text = FleetMyData.Instance().fleet_placard;
    }

    void Update()
    {

    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public void OnClickExit()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    /// <summary>
    /// 确认设置公告
    /// </summary>
    public void OnClickSet()
    {
        // 消息内容
        string value = m_inputPlacard.value;

        // If the text is unchanged, no request is sent, but the panel still closes.
        if (value == FleetMyData.Instance().fleet_placard)
        {
            OnClickExit();
            return;
        }

        FleetDataManager.Instance.ReqSetGroupPlacard(value, true);
        OnClickExit();
    }
}
