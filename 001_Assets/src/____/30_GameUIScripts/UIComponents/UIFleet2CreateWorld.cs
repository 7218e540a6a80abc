/*
 * Lets the player name and create a world fleet, choosing one of four worth options shown as
 * toggles. Start sets up the cost icon, the cost text and the name length limit. OnEnable maps
 * each toggle to its configured worth value and index, then selects the first toggle. The toggle
 * handler records the chosen index, which OnClickCreate sends along with the whitespace-stripped
 * name.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

//创建车队
public class UIFleet2CreateWorld :UIBase
{
    public UIInput m_txtName;
    public UITexture m_costType;
    public UILabel m_txtCreateCost;

    uint m_morale = 0;
    UIToggle m_curTog;
    int m_morale_index;

    public UIToggle[] m_togList = new UIToggle[4];

    Dictionary<UIToggle, uint> m_togByValueDic = new Dictionary<UIToggle, uint>();
    Dictionary<UIToggle, uint> m_togByIndexDic = new Dictionary<UIToggle, uint>();

    void Start()
    {
        m_costType.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(DataConfigGame.CarTeam_CreatCostType.ToString());
        m_costType.MakePixelPerfect();
        m_costType.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        m_txtCreateCost.text = AwardTool.ChangeValue(DataConfigGame.CarTeam_CreatCost,0);

        int len = (int)DataConfigGame.CarTeam_TeamNameLength;
        m_txtName.characterLimit = len;
        m_txtName.label.text = "请输入一个心仪的车队名(最多" + len + "个字)";
    }

    void OnEnable()
    {
        // CarTeam_Worth needs at least as many values as m_togList has toggles.
        uint[] values = DataConfigGame.CarTeam_Worth;
      
        for (int i=0;i<m_togList.Length;i++)
        {
            UIToggle tog = m_togList[i];
            m_togByValueDic[tog] = values[i];
            m_togByIndexDic[tog] = (uint)i;

            tog.GetComponentInChildren<UILabel>().text = AwardTool.ChangeValue(values[i],0);//显示积分倍数
            // OnDisable removes this handler again, which keeps adds and removes paired across
            // enable cycles.
            EventDelegate.Add(tog.onChange, OnHandleToggleChange);
            if (i == 0)
            {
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
        // The \s pattern removes every whitespace character, not just those at the ends: "Red Team
        // " becomes "RedTeam".
        string name =  Regex.Replace(m_txtName.text,"\\s",string.Empty );

        bool ret = FleetDataManager.Instance.ReqCreateWorldFleet(name, m_morale_index);
        // The panel closes only when the request call returns true.
        if (ret)
        {
            OnClickClose();
        }
    }

    public void OnClickClose()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIFleetCreateWorld");
    }

    //切换勾选倍率，并记录勾选的点，用于上传服务器
    void OnHandleToggleChange()
    {
        UIToggle tog=UIToggle.current;
        // onChange also fires for toggles turning off, so only the toggle turning on is recorded.
        if (tog.value)
        {
            m_curTog = tog;
            m_morale = m_togByValueDic[m_curTog];
            m_morale_index = (int)m_togByIndexDic[m_curTog];
        }
    }

}
