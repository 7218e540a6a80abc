/*
 * Shows the creation cost and name length limit, then asks CarTeamDataManager to create a friends
 * team with the entered name, closing the panel only when the request reports success.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIFleetCreateFriends : UIBase
{
    public UIInput m_txtName;

    public UILabel m_txtCreateCost;


    void Start()
    {
        m_txtCreateCost.text = AwardTool.ChangeValue(DataConfigGame.CarTeam_CreatCost, 0);
        int count = (int)(DataConfigGame.CarTeam_TeamNameLength);
        m_txtName.characterLimit = count;
        m_txtName.label.text = "请输入一个心仪的车队名(最多" + count + "个字)";
    }

    public void OnClickCreate()
    {
        // All whitespace is removed, including inner spaces, so "Red Team" becomes "RedTeam".
        string name = Regex.Replace(m_txtName.text, @"\s", string.Empty);
        bool success = CarTeamDataManager.Instance.ReqCreateFriendsFleet(name, true);
        if (success)
        {
            OnClickClose();
        }
    }

    public void OnClickClose()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIFleetCreateFriends");
    }

}
