/*
 * Creates a world team: Start fills the cost and name limit, and each enable pairs the four
 * toggles with the configured CarTeam_Worth values and hooks their change handler. Selecting a
 * toggle records its value and position, and OnClickCreate sends the whitespace-stripped name with
 * that position to CarTeamDataManager. The panel closes only when the request returns true.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIFleetCreateWorld : UIBase
{
    public UIInput m_txtName;

    public UILabel m_txtCreateCost;

    uint m_morale;

    UIToggle m_curTog;

    int m_morale_index;

    /// <summary>
    /// Toggles map to CarTeam_Worth by position, so that array needs at least as many entries as
    /// this one.
    /// </summary>
    public UIToggle[] m_togList = new UIToggle[4];

    Dictionary<UIToggle, uint> m_togByValueDic = new Dictionary<UIToggle, uint>();

    /// <summary>
    /// The toggle's position is what the create request sends; m_togByValueDic keeps the matching
    /// worth value.
    /// </summary>
    Dictionary<UIToggle, uint> m_togByIndexDic = new Dictionary<UIToggle, uint>();

    void Start()
    {
        m_txtCreateCost.text =  AwardTool.ChangeValue(DataConfigGame.CarTeam_CreatCost, 0);
        int count = (int)(DataConfigGame.CarTeam_TeamNameLength);
        m_txtName.characterLimit = count;
        m_txtName.label.text = "请输入一个心仪的车队名(最多" + count + "个字)";
    }

    void OnEnable()
    {
        uint[] vals = DataConfigGame.CarTeam_Worth;
        for (int i = 0; i < m_togList.Length; i++)
        {
            UIToggle tog = m_togList[i];
            m_togByValueDic[tog] = vals[i];
            m_togByIndexDic[tog] = (uint)(i);
            tog.GetComponentInChildren<UILabel>().text = AwardTool.ChangeValue(vals[i], 0);
            // Added on every enable and removed in OnDisable so the handler is not attached twice.
            EventDelegate.Add(tog.onChange, OnHandleToggleChange);
            if (i == 0)
            {
                // The first toggle is preselected; m_morale_index already defaults to 0, which
                // matches it.
                tog.value = true;
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < m_togList.Length; i++)
        {
            UIToggle tog = m_togList[i];
            EventDelegate.Remove(tog.onChange, OnHandleToggleChange);
        }
    }

    public void OnClickCreate()
    {
        string name = Regex.Replace(m_txtName.text, @"\s", string.Empty);
        bool success = CarTeamDataManager.Instance.ReqCreateWorldFleet(name, m_morale_index, true);
        if (success)
        {
            OnClickClose();
        }
    }

    public void OnClickClose()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIFleetCreateWorld");
    }

    void OnHandleToggleChange()
    {
        UIToggle tog = UIToggle.current;

        // Only the toggle being switched on updates the selection; the off event from the
        // previously selected toggle is ignored.
        if (tog.value)
        {
            m_curTog = tog;
            m_morale = m_togByValueDic[m_curTog];
            m_morale_index = (int)m_togByIndexDic[m_curTog];
        }
    }
}
