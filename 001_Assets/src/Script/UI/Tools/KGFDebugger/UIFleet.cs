/*
 * Shows the car teams of one CarTeamsType in a grid, lets the player select one to join, and opens
 * a create screen chosen by that type. On enable it takes the cached list from CarTeamDataManager
 * and builds rows; OnHandleCarTeamList gathers paged server replies into the same list and redraws
 * it. Rows are pooled in a dictionary keyed by list position, and on disable they are hidden
 * instead of destroyed. Create and join are offered only when the player has no team.
 */
using System.Collections.Generic;
using zenvodor.app.team;
using static zenvodor.protocol.ss2c;
using UnityEngine;

public class UIFleet : Controller
{

    public UIFleetItem ItemPrefab;//预制体

    public UIGrid m_Grid;

    public CarTeamsType m_type;

    public GameObject m_txtTip;

    public GameObject m_txtTitle;

    public UIButton m_btnCreate;

    public UIButton m_btnJoin;

    UIFleetItem m_selectItem;

    bool m_hasFleet;

    /// <summary>
    /// Keyed by the index in m_elems, so the row for position i is reused on each refresh.
    /// </summary>
    Dictionary<int, UIFleetItem> m_itemDic = new Dictionary<int, UIFleetItem>();

    List<RepCarTeamListElem> m_elems = new List<RepCarTeamListElem>();

    /// <summary>
    /// When true, the next reply replaces the list instead of adding to it; it is set again once a
    /// reply marks the last page.
    /// </summary>
    bool m_needClearList = true; 

    void Start()
    {
        // No rows exist before the first list is shown, so the empty-list tip appears by default.
        if (m_itemDic.Count == 0)
        {
            m_txtTip.SetActive(true);
            m_txtTitle.SetActive(false);
        }
    }

    void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {
        HideList();
    }

    void Init()
    {
        m_hasFleet = CarTeamDataManager.Instance.HasCarTeam();
        // Clears any selection left over from the last time the panel was shown.
        if (m_selectItem != null)
        {
            m_selectItem.m_isSelect.gameObject.SetActive(false);
            m_selectItem = null;
        }
        m_btnCreate.gameObject.SetActive(!m_hasFleet);
        m_btnJoin.gameObject.SetActive(!m_hasFleet);
        m_elems = CarTeamDataManager.Instance.GetCarTeamListByType(m_type);
        ShowCarTeamList();
    }

    void ShowCarTeamList()
    {
        UIFleetItem fleetItem;
        bool hasInfo = false;
        for (int i = 0; i < m_elems.Count; i++)
        {
            // Null entries and entries with team_idx 0 get no row.
            if (m_elems[i] == null || m_elems[i].team_idx == 0)
            {
                continue;
            }
            if (!m_itemDic.TryGetValue(i, out fleetItem))
            {
                fleetItem = CreateItem();
            }
            fleetItem.gameObject.SetActive(true);
            fleetItem.name = "team" + i;
            // Odd positions use m_bg and even positions use m_bg2. The pattern follows list
            // positions, so skipped entries can put two rows with the same background next to each
            // other.
            fleetItem.m_bg.gameObject.SetActive(i % 2!=0);
            fleetItem.m_bg2.gameObject.SetActive(i % 2==0);
            fleetItem.m_type = m_type;
            fleetItem.ShowInfo(m_elems[i]);
            fleetItem.m_callback = OnClickTeam;
            m_itemDic[i] = fleetItem;
            hasInfo = true;
        }
        // With no valid team, every pooled row is hidden and the tip is shown in place of the
        // title.
        if (!hasInfo)
        {
            HideList();
        }
        m_Grid.Reposition();
        m_txtTip.SetActive(!hasInfo);
        m_txtTitle.SetActive(hasInfo);
    }

    UIFleetItem CreateItem()
    {
        UIFleetItem fleetItem = Instantiate(ItemPrefab) as UIFleetItem;
        NGUITools.SetLayer(fleetItem.gameObject, m_Grid.gameObject.layer);
        fleetItem.gameObject.AttachToFatherWithRestore(m_Grid.gameObject);
        return fleetItem;
    }

    void HideList()
    {
        foreach (UIFleetItem item in m_itemDic.Values)
        {
            item.gameObject.SetActive(false);
        }
    }

    object OnClickTeam(object arg)
    {
        var item = (UIFleetItem)arg;
        // Clicking the row that is already selected does nothing; otherwise the old highlight is
        // cleared and the new row is marked.
        if (item == null || m_selectItem == item)
        {
            return null;
        }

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
        
        switch (m_type)
        {
            case CarTeamsType.FRIEND_TEAM:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetCreateFriends");
                break;
            case CarTeamsType.WORLD_TEAM:
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIFleetCreateWorld");
                break;
        }
    }

    public void OnClickJoinCarTeam()
    {
        // With no selected row, team index 0 is sent.
        uint teamIndex = 0;
        if(m_selectItem != null && m_selectItem.m_info != null)
        {
            teamIndex = m_selectItem.m_info.team_idx;
        }
        CarTeamDataManager.Instance.ReqJoinFleet(teamIndex,m_type,true,true);
    }

    object OnHandleCarTeamList(object pSender)
    {
        var rep = pSender as RepCarTeamList;
        if (rep == null)
        {
            return null;
        }

        // For example, pages with is_over 0 then 1: the first page clears the list and adds its
        // teams, the second adds its own and sets the flag, so the next batch starts fresh.
        if (m_needClearList)
        {
            m_elems.Clear();
            m_needClearList = false;
        }

        if (rep.is_over == 1)
        {
            m_needClearList = true;
        }
        m_elems.AddRange(rep.elems);

        ShowCarTeamList();
        return null;
    }
}
