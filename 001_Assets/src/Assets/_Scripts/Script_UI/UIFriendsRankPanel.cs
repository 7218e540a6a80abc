/*
 * Builds and refreshes a scrolling list of friend ranking rows, and lets each row open a player
 * detail view. UIFriendsRankPanel picks one ARRIVED_LEVEL ranking, clears its grid, creates one
 * UIFriendInfoItem row per entry from a prefab and stacks the rows vertically. It builds the list
 * on Start, and again after a short delay whenever the big-award data arrives or is cleared. Each
 * row keeps the player index given to ShowRankInfo. It uses that index to refresh its portrait
 * when name or portrait-loaded events fire while it is enabled, and to open the detail UI when
 * clicked.
 */
using UnityEngine;

public class UIFriendInfoItem : Controller
{
    public UILabel rankLabel;
    public UITexture iconTexture;
    public UISprite vipSprite;
    public UILabel vipLabel;
    /// <summary>
    /// Character index of the shown entry, set by ShowRankInfo. The portrait handlers and
    /// ShowPlayerInfo all read it, so they use the default 0 until the row has been filled.
    /// </summary>
    uint playerIdx;
    string playerName;
    bool beSend;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Subscriptions follow the enabled state, so a hidden row stops reacting to these events.
    /// OnDisable removes exactly the same pair of handlers.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }


    /// <summary>
    /// Fills the row from one ranking entry. It stores the index, shows a portrait if one is
    /// returned at once, hides both VIP widgets and shows the rank number. A null info leaves the
    /// row unchanged, and isShow is not read.
    /// </summary>
    public void ShowRankInfo(RankItemInfo info, bool isShow)
    {
        if (info == null)
        {
            return;
        }
        playerIdx = info.char_idx;

        // When no texture comes back yet, the icon keeps its current texture and the event
        // handlers below can fill it in later.
        Texture2D texture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(FriendsDataManager.Instance.GetPlayerPic(info.char_idx));
        if (texture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = texture;
        }
        vipLabel.gameObject.SetActive(false);
        vipSprite.gameObject.SetActive(false);
        rankLabel.text = info.ranking.ToString();

        // Assigning rather than adding means repeated calls leave a single click handler on the
        // row.
        UIEventListener.Get(gameObject).onClick = ShowPlayerInfo;
    }

    public void ShowStateChange(bool isShow)
    {
        LogManager.Log("显示窗口大小改变！");
    }

    //赠送Diamond
    void SendDiamondControl(GameObject arg)
    {
        // Nothing is requested when the manager reports that this player cannot receive, or when
        // beSend is set.
        if (!FriendsDataManager.Instance.CanGivePowerToPlayer(playerIdx)
            || beSend)
        {
            return;
        }
        FriendsDataManager.Instance.ReqGivePowerToPlayer(playerIdx);
    }

    void ShowPlayerInfo(GameObject arg)
    {
        LogManager.Log("显示玩家信息！");
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIPlayerDetailInfo";
        // The detail UI receives the player index as its sender, not the ranking entry.
        info.pSender = playerIdx;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }

    /// <summary>
    /// Repeats the portrait lookup whenever a name arrives. The event argument is ignored, so every
    /// enabled row rechecks its own player.
    /// </summary>
    private object OnHandleNameInfo(object pSender)
    {
        Texture2D texture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(FriendsDataManager.Instance.GetPlayerPic(playerIdx));
        if (texture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = texture;
        }
        return null;
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        // Looks the portrait up by the character index directly, while ShowRankInfo and
        // OnHandleNameInfo go through GetPlayerPic first.
        Texture2D portrait = GetPortraitFile.Singleton().GetWithId(playerIdx);
        if (portrait != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = portrait;
        }
        return null;
    }

}

public class UIFriendsRankPanel : Controller
{
    public Object itemPrefab;
    public UISprite bgSprite;
    public UIGrid uiGrid;
    public UIScrollView scrollView;
    public GameObject showButton;
    private bool isShow;
    private TweenRotation tweenRotation;
    /// <summary>
    /// minCenter becomes the horizontal clip offset of the scroll panel once the list has been
    /// built.
    /// </summary>
    private int minBGWidth = 350;
    private int maxBGWidth = 950;
    private int minCenter = -590;
    private int maxCenter;
    public PanelChange bgPanelChange;
    private bool canRotate;
    private bool hasLoaded;


    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(showButton).onClick = ShowRankPanel;
        tweenRotation = showButton.GetComponentInChildren<TweenRotation>();
        InitAllFriendsRank();

        if (hasLoaded)
        {
            // The clip is shifted only after a successful build, and its y is kept. A missing or
            // empty ranking leaves the offset alone.
            scrollView.panel.clipOffset = new Vector2(minCenter, scrollView.panel.clipOffset.y);
        }
    }

    void OnEnable()
    {
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleListenInitLevelFinish);
        RegistListen(GameEvent.DataEvent.EVENT_DATA_CLEAN_BIG_AWARD_RANKING, OnHandleListenInitLevelFinish);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_BIG_AWARD_DATA, OnHandleListenInitLevelFinish);
        UnRegistListen(GameEvent.DataEvent.EVENT_DATA_CLEAN_BIG_AWARD_RANKING, OnHandleListenInitLevelFinish);
    }

    void WaitShowRank()
    {
        InitAllFriendsRank();

        if (hasLoaded)
        {
            scrollView.panel.clipOffset = new Vector2(minCenter, scrollView.panel.clipOffset.y);
        }
    }

    /// <summary>
    /// Both events share this handler. The rebuild is deferred by 0.05 s and is not queued again
    /// while one is pending, so several events arriving together cause a single rebuild.
    /// </summary>
    private object OnHandleListenInitLevelFinish(object pSender)
    {
        if (!IsInvoking("WaitShowRank"))
        {
            Invoke("WaitShowRank", 0.05f);
        }

        return null;
    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Destroys every existing row, then creates one row per entry of the chosen ranking. Rows are
    /// spaced 175 units apart going down, so entry 0 sits at y 0 and entry 3 at y -525.
    /// </summary>
    void InitAllFriendsRank()
    {
        //清理旧的子节点
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            if (uiGrid.transform.GetChild(i) == null)
            {
                LogManager.LogError("uiGrid.transform.GetChild(i)：i =" + i + " is null! ChildCount：" + uiGrid.transform.childCount);
            }

            // The loop runs from the last child down because DestroyImmediate removes each child
            // at once, which would shift the indices of any later children.
            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }

        //得到排行榜列表数据
        LevelRankInfo tmpInfo = GetRankList();

        // A missing or empty ranking returns before hasLoaded is set, leaving the grid empty.
        if (tmpInfo == null || tmpInfo.m_RankDataList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < tmpInfo.m_RankDataList.Count; i++)
        {
            GameObject newItem = CreateNewItem(tmpInfo.m_RankDataList[i].char_idx);
            OtherTool.FixTransformParent(uiGrid.transform, newItem.transform);
            if (tmpInfo.m_RankDataList[i] == null)
            {
                LogManager.LogError("tmpInfo.m_RankDataList[" + i + "] is null! tmpInfo.m_RankDataList.Count:" + tmpInfo.m_RankDataList.Count);
            }


            if (newItem.GetComponent<UIButtonMessage>() == null)
            {
                LogManager.LogError("newItem:[" + newItem.name + "] is null!");
            }

            if(newItem.GetComponent<UIFriendInfoItem>()==null)
            {
                LogManager.LogError("newItem.GetComponent<UIFriendInfoItem>():[" + newItem.name + "] is null!");
            }
            
            UIFriendInfoItem item = newItem.GetComponent<UIFriendInfoItem>();
            
            // The row is filled first, then its button id is built from the same entry, so
            // character index 42 gives Button_42.
            item.ShowRankInfo(tmpInfo.m_RankDataList[i], this.isShow);

            //设置ButtonId和对应动作
            newItem.GetComponent<UIButtonMessage>().ButtonID = "Button_" + tmpInfo.m_RankDataList[i].char_idx;

            newItem.transform.localPosition = new Vector3(0, -175 * i, 0);
        }

       

        // Scrolling is turned off when there are four rows or fewer.
        scrollView.enabled = uiGrid.transform.childCount > 4;
        hasLoaded = true;
    }


    /// <summary>
    /// Searches levels 4 down to 1 for a ranking that contains the current user, and returns the
    /// ranking of the first level that does, so the highest such level wins. If the user is in
    /// levels 2 and 3, level 3 is returned; if no level contains the user, level 1 is returned.
    /// </summary>
    LevelRankInfo GetRankList()
    {
        DataUserInstance _UserInstance = DataUserManager.Singleton().GetUserInstance();
        uint selectRewardLevel = 1;  //默认为比赛ID为1的练习赛

        for (uint index = 4; index > 0; index--)
        {
            LevelRankInfo rankInfo = _UserInstance.GetRankInfo(index, zenvodor.app.scene.CompetitionType.ARRIVED_LEVEL, false);
            if (rankInfo == null)
            {
                continue;
            }
            RankItemInfo selfItemInfo = rankInfo.RankItemInfoByPlayerID(DataUserManager.Singleton().GetUserInfo().ID);
            if (selfItemInfo != null)
            {
                selectRewardLevel = index;
                break;
            }
        }
        return _UserInstance.GetRankInfo(selectRewardLevel, zenvodor.app.scene.CompetitionType.ARRIVED_LEVEL, false);

    }

    //排行面板显示控制
    void ShowRankPanel(GameObject arg)
    {
        canRotate = true;
        // The click sends a show-UI event naming UIDailyRewardRacingInterface.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIDailyRewardRacingInterface");
    }

    //点击展开旋转控制
    void BeginToRotate()
    {
        // Plays the tween forward when isShow is true and in reverse otherwise.
        if (isShow)
        {
            tweenRotation.PlayForward();
        }
        else
        {
            tweenRotation.PlayReverse();
        }
    }



    public delegate void PanelChange(bool arg);

    //动态生成 排行列表 单元条
    GameObject CreateNewItem(uint itemID)
    {
        // Without a prefab it logs an error and returns null.
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        // The instance is parented to the grid, put on the grid's layer and reset to local origin
        // and unit scale. It is named after the character index as text.
        GameObject newItem = (GameObject)GameObject.Instantiate(itemPrefab);
        newItem.transform.parent = uiGrid.transform;

        NGUITools.SetLayer(newItem, uiGrid.gameObject.layer);
        newItem.transform.localPosition = Vector3.zero;
        newItem.transform.localScale = Vector3.one;
        newItem.name = itemID.ToString();
        return newItem;
    }
}
