/*
 * Runs the fleet screen as a tab bar in which each tab shows one content object and may request
 * fresh data when activated. Start builds the tag list, sets the title, then hands the list to the
 * tab widget and selects the first tab. The list holds friend, world, rank and champion tabs, plus
 * a leading my-fleet tab when the player has a fleet. While enabled, the screen listens for
 * changes to the player's fleet id field and rebuilds the tabs so the my-fleet tab appears or
 * disappears. Before requesting, the world and champion handlers compare the elapsed time with
 * spacing values on CarTeamDataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFleetNew : UIBase 
{
    public UIActivityTagList m_tagList;
    public int group = 0;
    public List<GameObject> m_contentList = new List<GameObject>();
    public GameObject m_myFleetObj;

    /// <summary>
    /// A single my-fleet tag object, inserted at or removed from the front of m_tagListInfo as
    /// fleet membership changes.
    /// </summary>
    UITagInfo m_myFleetTag = new UITagInfo();
    List<string> m_tagTxt = new List<string>() 
    {
        "好友车队", "世界车队", "排行榜", "冠军榜"
    };

    List<int> m_tagID = new List<int>()
    {
        GameDefines.UI_FleetTagId.FRIEND_FLEET,
        GameDefines.UI_FleetTagId.WORLD_FLEET,
        GameDefines.UI_FleetTagId.FLEET_RANK,
        GameDefines.UI_FleetTagId.CHAMPION,
    };

    List<UITagInfo> m_tagListInfo = new List<UITagInfo>();

    bool m_hasFleet = false;

    void Start()
    { 
                   
        InitTagInfo();
        SetTitle("车队");
        InitTagList();
    }
    void OnEnable()
    {
        // The event id is the base field-change id plus the WAR_FLEET_ID field value, so only
        // updates to that field arrive here.
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Res2CS_CHARINFO_FIELD.WAR_FLEET_ID, OnUserChange);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Res2CS_CHARINFO_FIELD.WAR_FLEET_ID, OnUserChange);
    }

    void InitTagList()
    {
        m_tagList.m_tag_arr = m_tagListInfo;
        m_tagList.m_group = group;
        m_tagList.m_space = 390;
        m_tagList.m_activationFun = OnActivation;
        m_tagList.ShowList();
        // Selection is set after ShowList, so the list's first entry starts active; this is the
        // my-fleet tab when present.
        m_tagList.select = 0;
    }

    void InitTagInfo()
    {
        m_myFleetTag.id = GameDefines.UI_FleetTagId.MY_FLEET;
        m_myFleetTag.txt = "我的车队";
        m_myFleetTag.content = m_myFleetObj;

        // The loop runs from 1 to 4, giving ids 2 to 5 in m_tagTxt order. m_contentList needs at
        // least as many entries as m_tagTxt.
        for (int i = 1; i <= m_tagTxt.Count; i++)
        {
            UITagInfo data = new UITagInfo();
            data.id = i + 1;
            data.txt = m_tagTxt[i - 1];
            data.content = m_contentList[i - 1];
            m_tagListInfo.Add(data);
        }

        m_hasFleet = CarTeamDataManager.Instance.HasCarTeam();
        if (m_hasFleet)
        {
            m_tagListInfo.Insert(0, m_myFleetTag);
        }
    }

    object OnActivation(object arg)
    {
        UIActivityTagItem tagItem = arg as UIActivityTagItem;
        if (tagItem == null)
        {
            return null;
        }

        switch (tagItem.tagID)
        {
            case GameDefines.UI_FleetTagId.MY_FLEET:
                //请求刷新我的车队数据
                CarTeamDataManager.Instance.ReqMyFleetData();
                break;
            case GameDefines.UI_FleetTagId.FRIEND_FLEET:
                HandleReqFriendFleet();
                break;
            case GameDefines.UI_FleetTagId.WORLD_FLEET:
                HandleReqGlobalFleet();
                break;
            case GameDefines.UI_FleetTagId.FLEET_RANK:
                break;
            case GameDefines.UI_FleetTagId.CHAMPION:
                HandleReqChampionList();
                break;
            default:
                break;
        }

        return null;
    }

    //更新车队
    void UpdateTagList()
    {
        m_hasFleet = CarTeamDataManager.Instance.HasCarTeam();
        if (m_hasFleet)
        {
            //如果车队标签不存在，插入显示
            if (m_tagListInfo.Count < 5)
            {
                m_tagListInfo.Insert(0, m_myFleetTag);
            }
        }
        else
        {
            //没车队需要剔除车队
            if (m_tagListInfo.Count == 5)
            {
                m_tagListInfo.RemoveAt(0);
            }
        }

        m_tagList.m_tag_arr = m_tagListInfo;
        // The old tab items are hidden before ShowList redraws from the updated list, and
        // selection then returns to the first tab.
        m_tagList.HideList();
        m_tagList.ShowList();
        m_tagList.select = 0;
    }

    //好友车队的请求
    void HandleReqFriendFleet()
    {
        if (CarTeamDataManager.friendOldReqTime == 0 || (float)TimeUtils.RealtimeSinceStartup - (float)CarTeamDataManager.friendOldReqTime >= (float)CarTeamDataManager.friendReqSpaceTime)
        {
            CarTeamDataManager.friendOldReqTime = TimeUtils.RealtimeSinceStartup;
        }
    }

    //世界车队的请求
    void HandleReqGlobalFleet()
    {
        // A zero timestamp means no request has been made yet. Otherwise, with a spacing of 10 and
        // the last request at 100, nothing is sent at 105; at 110 the time is stamped and the
        // world list is requested.
        if (CarTeamDataManager.globalOldReqTime == 0 || (float)TimeUtils.RealtimeSinceStartup - (float)CarTeamDataManager.globalOldReqTime >= (float)CarTeamDataManager.globalReqSpaceTime)
        {
            CarTeamDataManager.globalOldReqTime = TimeUtils.RealtimeSinceStartup;
            CarTeamDataManager.Instance.ReqFleetList(zenvodor.app.team.CarTeamListType.World);
        }
    }

    //冠军榜的请求
    void HandleReqChampionList()
    {
        // Applies the same elapsed-time test as the world tab, using the champion timestamp and
        // spacing.
        if (CarTeamDataManager.championOldDataTime == 0 || (float)TimeUtils.RealtimeSinceStartup - (float)CarTeamDataManager.championOldDataTime >= (float)CarTeamDataManager.championReqSpaceTime)
        {
            CarTeamDataManager.Instance.ReqCarTeamChampionRankList();
        }
    }

    object OnClickComebackButtonInDrawAwardPanel(object arg)
    {
        m_myFleetObj.SetActive(true);
        return null;
    }

    void OnClickReturn()
    {
        LogManager.Log("Return！");
        // Hides the UI registered as UIFleet2.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,"UIFleet2");
    }


    object OnUserChange(object pSender)
    {
        UpdateTagList();
        return null;
    }
}
