/*
 * Shows the fleets from FleetDataManager as alternating rows in a grid and lets the user highlight
 * one row to join, or open the create screen. OnEnable subscribes to list updates and runs Init,
 * and OnDisable unsubscribes and hides the rows. Each refresh hides every row, then activates one
 * row per fleet and repositions the grid. Row objects are kept by list index and reused on later
 * refreshes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFleet2List : Controller 
{
    public UIFleet2Item ItemPrefab;
    public UIGrid m_Grid;
    public GameObject m_txtTip;
    public GameObject m_txtTitle;
    public UIButton m_btnCreate;
    public UIButton m_btnJoin;

    private UIFleet2Item m_selectItem;
    private bool m_hasFleet;
    /// <summary>
    /// Rows are never removed, only hidden, so rows left over from a longer earlier list stay
    /// inactive.
    /// </summary>
    private Dictionary<int, UIFleet2Item> m_itemDic = new Dictionary<int, UIFleet2Item>();
    private List<FleetInfo> fleet_list = new List<FleetInfo>();
    private bool m_needClearList = true;

    private void Start()
    {

    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_LIST_UPDATE, OnHandleCarTeamList);
        Init();
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_LIST_UPDATE, OnHandleCarTeamList);
        HideList();
    }

    //初始化
    private void Init()
    {
        m_hasFleet = FleetDataManager.Instance.HasCarTeam;

        // Clears the highlight kept from the last time the panel was open, so a join does not use
        // an old choice.
        if (m_selectItem != null)
        {
            m_selectItem.m_isSelect.gameObject.SetActive(false);
            m_selectItem = null;
        }
        m_btnCreate.gameObject.SetActive(!m_hasFleet);
        m_btnJoin.gameObject.SetActive(!m_hasFleet);
        fleet_list = FleetDataManager.Instance.fleetList;
        ShowCarTeamList();
    }

    private void ShowCarTeamList()
    {
        UIFleet2Item item_temp;
        bool hasList = false;
        HideList();
        for (int i = 0; i < fleet_list.Count; i++)
        {
            // Reuses the row built earlier for index i, or instantiates a new one under the grid.
            if (!m_itemDic.TryGetValue(i, out item_temp))
            {
                item_temp = CreateItem();
            }

            item_temp.gameObject.SetActive(true);
            item_temp.name = "team" + i;
            // Even indexes show m_bg2 and odd ones show m_bg: row 0 gets m_bg2, row 1 gets m_bg.
            item_temp.m_bg.gameObject.SetActive(i % 2 != 0);
            item_temp.m_bg2.gameObject.SetActive(i % 2 == 0);
            item_temp.ShowInfo(fleet_list[i]); 
            item_temp.m_callback = OnClickTeam;
            m_itemDic[i] = item_temp;
            hasList = true;
        }

        if (!hasList)
        {
            HideList();
        }
        m_Grid.Reposition();
        // With an empty list the tip text is shown instead of the title.
        m_txtTip.SetActive(!hasList);
        m_txtTitle.SetActive(hasList);
        LogManager.Log("hasList ==================================== " + hasList);
    }

    private UIFleet2Item CreateItem()
    {
        var item = (UIFleet2Item)Instantiate(ItemPrefab);

        NGUITools.SetLayer(item.gameObject, m_Grid.gameObject.layer);
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_Grid.gameObject);

        return item;
    }

    void HideList()
    {
        foreach (var i in m_itemDic.Values)
        {
            i.gameObject.SetActive(false);
        }
    }

    private object OnClickTeam(object arg)
    {
        UIFleet2Item item = (UIFleet2Item)arg;
        // A click on the row that is already highlighted changes nothing.
        if (item == null || m_selectItem == item)
            return null;
        if (m_selectItem != null)
        {
            m_selectItem.m_isSelect.gameObject.SetActive(false);
        }
        m_selectItem = item;
        m_selectItem.m_isSelect.gameObject.SetActive(true);
        return null;
    }

    public void OnClickCreateCarTeam()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetCreateWorld");
    }

    public void OnClickJoinCarTeam()
    {
        uint fleet_id = 0;
        if (m_selectItem != null && m_selectItem.m_info != null)
        {
            fleet_id = m_selectItem.m_info.fleet_id;
        }
        FleetDataManager.Instance.ReqJoinFleet(fleet_id, true, true);
    }

    //event call back
    private object OnHandleCarTeamList(object pSender)
    {
        // Unlike Init, this keeps the current highlight.
        fleet_list = FleetDataManager.Instance.fleetList;
        ShowCarTeamList();

        return null;
    }
}
