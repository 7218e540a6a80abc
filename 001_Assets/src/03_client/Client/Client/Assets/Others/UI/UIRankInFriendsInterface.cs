/*
 * Builds the friends leaderboard screen and its player search panel. The first three tabs sort the
 * friend list in place by classic score, online PK score or cup count, then rebuild the rank grid
 * from it. The local player's own info is appended first if they are not in their friend list. The
 * fourth tab shows the search panel instead. A typed numeric ID is looked up in a small cache of
 * earlier search replies; on a miss it is requested from the server. The reply comes back through
 * the search event, which is registered only while the screen is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.ss2c;

public class UIRankInfriendsInterface : UIBase 
{
    public GameObject itemPrefab;
    public GameObject itemPrefab_Alpha;

    public GameObject gridPrefab;

    /// <summary>
    /// The tabs are told apart by GameObject name in SwitchRaceGrade, so the four objects need
    /// distinct names.
    /// </summary>
    public GameObject tog_1;
    public GameObject tog_2;
    public GameObject tog_3;
    public GameObject tog_4;

    public UILabel unitLabel;

    //分页控制
    public UIGrid grid;
    public UIScrollView scrollView;
    private Transform centerOnObj;
    public GameObject showPage;

    public GameObject rankPanel;

    /// <summary>
    /// 搜索部分的控件
    /// </summary>
    public UIScrollView scrollView_Search;
    public UIGrid grid_Search;
    public UIInput inputValue;
    public GameObject searchButton;
    public GameObject searchButton_SameCity;
    public GameObject friendItem_Search;
    public GameObject searchFriendPanel;

    /// <summary>
    /// Holds past search replies as a lookup cache; OnHandleRepPlayersInfo keeps it at no more than
    /// 31 entries.
    /// </summary>
    private List<UIGrid> allGrids = new List<UIGrid>();
    private List<FriendInfo> m_friendsInfo = new List<FriendInfo>();
    private List<PlayerDetailInfo> m_SearchedPlayers = new List<PlayerDetailInfo>();

    private GameObject currentTog;
    private RankType currentType;
    private int maxChars = 10;
    /// <summary>
    /// Screen aspect relative to 4:3, set once in Start and used to space out grids created by
    /// CreateNewGrid.
    /// </summary>
    private float scale_x;

    private int currentPage;

    /// <summary>
    /// Reads return the input with surrounding whitespace trimmed; writes store the value as given.
    /// </summary>
    private string GetInputValue
    {
        get { return inputValue.value.Trim(); }
        set { inputValue.value = value; }
    }

    private DataUserInstance m_UserInstance;
    private ShowCurrentPagePointsControl showPageScript;

    // Use this for initialization
    void Start()
    {
        // The self entry is added before the first tab is selected, so the player is included in
        // the initial sort and ranking.
        SetTitle("好友榜");
        scale_x = GetCurrentZoom();

        m_UserInstance = DataUserManager.Singleton().GetUserInstance();
        
        m_friendsInfo = FriendsDataManager.Instance.GetFriends();
        // Appends the player's own info only when their own ID is not already in the friend list,
        // so they are not listed twice.
        if(!FriendsDataManager.Instance.IsFriends(DataUserManager.Singleton().GetUserInfo().ID))
        {
            m_friendsInfo.Add(FriendsDataManager.Instance.GetSelfInfo());
        }

        showPageScript = showPage.GetComponent<ShowCurrentPagePointsControl>();

        UIEventListener.Get(tog_1).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_2).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_3).onClick = SwitchRaceGrade;
        UIEventListener.Get(tog_4).onClick = SwitchRaceGrade;
        UIEventListener.Get(searchButton).onClick = OnClickSearchForPlayers;

        // currentTog is still null here, so the same-tab guard in SwitchRaceGrade does not block
        // this first selection.
        SwitchRaceGrade(tog_1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Search replies are only handled while this screen is enabled; a reply that arrives while
        // it is disabled is not added to the cache.
        RegistEvent(GameEvent.EventFriend.EVENT_SEARCH_PLAYER_INFO, OnHandleRepPlayersInfo);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventFriend.EVENT_SEARCH_PLAYER_INFO, OnHandleRepPlayersInfo);
    }

    void ChangePage(int m_Page)
    {
        currentPage = m_Page;
    }

    /// <summary>
    /// Clicking the active tab again does nothing. Choosing the search tab keeps the previous
    /// currentType, and the hidden rank grid is still rebuilt below.
    /// </summary>
    void SwitchRaceGrade(GameObject arg)
    {
        //toogle不发生改变时不做任何处理
        if (currentTog != null && currentTog.name == arg.name)
        {
            return;
        }

        currentTog = arg;

        if(currentTog.name == tog_4.name)
        {
            //tog4
            searchFriendPanel.SetActive(true);
            rankPanel.SetActive(false);
        }
        else
        {
            searchFriendPanel.SetActive(false);
            rankPanel.SetActive(true);


            if(currentTog.name == tog_1.name)
            {
                //Tog1
                unitLabel.text = "积分";
                currentType = RankType.ClassicScore;
                // Sorting in place makes each friend's list position its displayed rank, because
                // ShowRankItem passes the loop index to each row.
                m_friendsInfo.Sort(new FriendClassicScoreSort());
            }
            else if(currentTog.name == tog_2.name)
            {
                unitLabel.text = "积分";
                currentType = RankType.OnlinePK;
                m_friendsInfo.Sort(new FriendPVPScoreSort());
            }
            else if(currentTog.name == tog_3.name)
            {
                unitLabel.text = "个数";
                currentType = RankType.CupCount;
                m_friendsInfo.Sort(new FriendCupSort());
            }
        }

        ShowRankItem(currentType);
    }

    void ReturnButtonOnClick( object arg )
    {
        LogManager.Log("返回赛事界面！");

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRankInFriendsInterface");
    }

    void OnClickReturn()
    {
        ReturnButtonOnClick(null);
    }

    void ShowRankItem(RankType type)
    {
        // Children are destroyed immediately, last to first, so child indices stay valid and the
        // grid's Reposition sees only the new rows in this frame.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }

        int totalPage = 0;
       
            for (int i = 0; i < m_friendsInfo.Count; ++i)
            {
                // A null entry is skipped, but later rows keep their own list index, so the shown
                // rank numbers can skip a value.
                if(m_friendsInfo[i] == null)
                {
                    continue;
                }
                //创建并显示
                GameObject newItem = CreateNewItem(i, grid.transform, itemPrefab);
                newItem.GetComponent<UIRankInFriendsItem>().ShowRankInfo(m_friendsInfo[i], type,i);

                if(m_friendsInfo[i].char_idx == DataUserManager.Singleton().GetUserInfo().ID)
                {
                    centerOnObj = grid.transform;
                }
            }
        

        grid.Reposition();
    }

    /// <summary>
    /// Asks the user's activity data whether the reward match activity is currently open.
    /// </summary>
    private bool IsRewardRaceOpen()
    {
        return DataUserManager.Singleton().GetUserActivity().IsRaceOpen(zenvodor.app.activity.ActivityType.reward_matchs);
    }

    #region 搜索好友
    /// <summary>
    /// The results are cleared before validating, so empty or non-numeric input leaves the list
    /// blank. For example, " 123 " trims and parses to 123, while "abc" or "-5" fails uint parsing
    /// and returns. A cached hit is shown at once; otherwise the server request's reply arrives in
    /// OnHandleRepPlayersInfo.
    /// </summary>
    void OnClickSearchForPlayers(GameObject arg)
    {
        for (int i = grid_Search.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(grid_Search.transform.GetChild(i).gameObject);
        }

        if (string.IsNullOrEmpty(GetInputValue))
        {
            return;
        }

        uint key;
        if (!uint.TryParse(GetInputValue, out key))
        {
            return;
        }

        PlayerDetailInfo info = GetPlayerDetailInfo(key);

        if(info == null)
        {
            FriendsNetManager.Instance.ReqSearchPlayer(key);
        }else
        {
            ShowSearchedPlayersInfo(info);
        }
    }

    private object OnHandleRepPlayersInfo(object pSender)
    {
        PlayerDetailInfo playerInfo = pSender as PlayerDetailInfo;
        
        // When the cache already holds 31 entries, the oldest is dropped before the new one is
        // added, so the count returns to 31.
        if(m_SearchedPlayers.Count > 30)
        {
            m_SearchedPlayers.RemoveAt(0);
        }

        m_SearchedPlayers.Add(playerInfo);
            
        ShowSearchedPlayersInfo(playerInfo);

        return null;
    }

    /// <summary>
    /// Replaces the search grid contents with a single row for the given player at index 0.
    /// </summary>
    private void ShowSearchedPlayersInfo(PlayerDetailInfo info)
    {
        for (int i = grid_Search.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(grid_Search.transform.GetChild(i).gameObject);
        }

        //创建并显示
        GameObject newItem;
        int index = 0;
        {
            newItem = CreateNewItem(index, grid_Search.transform, friendItem_Search);
            newItem.GetComponent<UISearchFriendsItem>().ShowRankInfo(info, index);
        }

        if (m_friendsInfo[index].char_idx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            centerOnObj = grid.transform;
        }

        grid_Search.Reposition();
    }

    //从临时list中查找..
    private PlayerDetailInfo GetPlayerDetailInfo(uint charID)
    {
        for(int i=0;i< m_SearchedPlayers.Count;i++)
        {
            if
            (
                m_SearchedPlayers[i].char_id == charID
            )
            {
                return m_SearchedPlayers[i];
            }
        }

        return null;
    }

    #endregion

    /// <summary>
    /// 创建新的Grid
    /// </summary>
    /// <param name="gridIndex"></param>
    /// <returns></returns>
    UIGrid CreateNewGrid(int gridIndex)
    {
        if (gridPrefab == null)
        {
            LogManager.Log("Waring:NO Grid Prefab!");
            return null;
        }
        GameObject newGrid = Instantiate(gridPrefab) as GameObject;
        newGrid.name = gridIndex.ToString();
        NGUITools.SetLayer(newGrid, scrollView.gameObject.layer);
        newGrid.transform.parent = scrollView.transform;
        newGrid.transform.localScale = Vector3.one;
        newGrid.transform.localPosition = new Vector3(2200 * gridIndex * scale_x, -210, 0);

        return newGrid.GetComponent<UIGrid>();
    }



    /// <summary>
    /// 创建并添加新项目
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="parent"></param>
    /// <param name="ItemPrefab"></param>
    /// <returns></returns>
    GameObject CreateNewItem( int itemID, Transform parent , GameObject itemPrefab )
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject newItem = (GameObject)GameObject.Instantiate(itemPrefab);
        newItem.transform.parent = parent;
        NGUITools.SetLayer(newItem, parent.gameObject.layer);
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localScale = Vector3.one;
        newItem.name = itemID.ToString();

        return newItem;
    }

    /// <summary>
    /// Divides the camera's width-to-height ratio by 4:3. For example, 1920×1080 gives 1.778 /
    /// 1.333 ≈ 1.333, and 1024×768 gives 1.0. It needs a scene object named "UICamera_0".
    /// </summary>
    protected float GetCurrentZoom()
    {
        GameObject obj = GameObject.Find("UICamera_0");
        Camera cam = obj.camera;
        float curScale = (float)cam.pixelWidth / cam.pixelHeight / (4.0f / 3.0f);

        return curScale;
    }
}
