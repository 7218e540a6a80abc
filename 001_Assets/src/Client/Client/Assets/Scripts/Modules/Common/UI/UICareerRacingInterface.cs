//生涯赛关卡选择
using UnityEngine;
using System;
using System.Collections.Generic;
using zenvodor.app.unit;

/// <summary>
/// Builds the career-race level selection screen for one chapter. Start reads the chapter index
/// that ShowUI stores, loads that chapter's level list, the player's total stars and pass records,
/// and lays the levels into pages of six inside a centering scroll view. Each level item gets a
/// click handler and a display state from IsLevelOpen. A click on an enterable level checks the
/// level's requirement against the current car or user stats through ReachRequireValue. When the
/// requirement is met it asks the UI system for the race start screen; otherwise it shows a tip
/// whose buttons either jump to a screen for raising that stat or enter anyway. The field
/// currentLevelData links the click handler, the requirement texts and the tip callback, so it has
/// to be set before those run.
/// </summary>
public class UICareerRacingInterface : UIRaceBase
{
    public GameObject m_ShowPagePanel;
    public UILabel m_StarCount;
    public GameObject scrollView;
    /// <summary>
    /// Read only by the log line in Start; page selection goes through currentPage and the center
    /// script instead.
    /// </summary>
    public int centerOnIndex = 0;
    private uint nextID = 0;
    /// <summary>
    /// Number of page grids; InitScrollViewItem counts it up from zero as it creates each grid, and
    /// Start then hands it to the page indicator as the page count.
    /// </summary>
    private int gridCount = 0;
    private UICenterOnChild centerScript;
    private ShowCurrentPagePointsControl showPageScript;
    private List<CarrerClientEle> passInfo;
    /// <summary>
    /// Taken once in Start, so later star changes don't reach this screen's unlock checks or label.
    /// </summary>
    private int StarCount;
    /// <summary>
    /// Levels per page; page i holds level indices 6*i through 6*i+5, which GetGridIndex and
    /// InitTargetPageLevel both assume.
    /// </summary>
    private int m_ColumnLimit = 6;
    public UnityEngine.Object gridPrefab;
    public UnityEngine.Object itemPrefab;
    public UnityEngine.Object item_AlphaPrefab;
    private int chapterIndex = 0;
    /// <summary>
    /// Index of the centered page; stays -2 until OnCenterChanged or ChangePage sets it.
    /// </summary>
    private int currentPage = -2;
    /// <summary>
    /// Page grids in creation order, so the list index is the page number used by GetGridIndex and
    /// InitTargetPageLevel.
    /// </summary>
    private List<UIGrid> uiGrids = new List<UIGrid>();
    
    protected override void Awake()
    {
        base.Awake();
    }
    // Use this for initialization
    void Start()
    {
        StarCount = (int)m_UserInstance.GetTotalStar();
        passInfo = m_UserInstance.CarrerList;
        // chapterIndex stays 0 unless ShowUI stored a chapter before this runs.
        m_LevelData = DataConfigLevel.Singleton().GetLevelInfoByChapterID((uint)chapterIndex);
        centerScript = scrollView.GetComponent<UICenterOnChild>();
        // Has to run before the page indicator is set up below, because this call is what counts
        // gridCount.
        InitScrollViewItem();
        if (m_ShowPagePanel != null)
        {
            showPageScript = m_ShowPagePanel.GetComponent<ShowCurrentPagePointsControl>();
            showPageScript.PageCount = gridCount;
            showPageScript.ShowSwitchButton = true;
        }
        // Runs after the grids are created, so the center script has children to center on.
        centerScript.Recenter();
        m_StarCount.text = StarCount.ToString();
        SetTitle("生涯赛");
        LogManager.Log("currentPage:" + centerOnIndex);
        // Clears the pending-unlock list once the screen is built; GetLastUnlockGrid reads this
        // list, so it only sees entries made before this point.
        DataUserManager.Singleton().GetUserInstance().unLockCareerInfo.Clear();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// A null sender keeps the previous chapter index; a non-null one must be a boxed int, or the
    /// unboxing cast throws.
    /// </summary>
    public override void ShowUI(System.Object pSender)
    {
        if (pSender != null)
        {
            chapterIndex = (int)pSender;
        }
    }
    /// <summary>
    /// Picks the page to show first: the page of the level matching the last entry in the user's
    /// pending-unlock list, else the page of the first level the star total unlocks that has no
    /// pass record or one with at most FrontStarOpen stars, else page 0.
    /// </summary>
    private int GetLastUnlockGrid()
    {
        List<LevelDataInfo> levelInfo = DataUserManager.Singleton().GetUserInstance().unLockCareerInfo;
        if (levelInfo.Count != 0)
        {
            // If the last unlocked ID is not in this chapter's levels, the search falls through to
            // the star scan below.
            for (int i = 0; i < m_LevelData.Count; i++)
            {
                if (m_LevelData[i].ID == levelInfo[levelInfo.Count - 1].ID)
                {
                    return GetGridIndex(i);
                }
            }
        }
        for (int i = 0; i < m_LevelData.Count; i++)
        {
            // A level with no pass record counts as a candidate; for a passed level, Exists and
            // then Find scan passInfo twice for the same record.
            if (m_LevelData[i].Unlock_Stars <= StarCount && (passInfo.Exists(p => p.pass_info.instance_id == m_LevelData[i].ID) ? passInfo.Find(p => p.pass_info.instance_id == m_LevelData[i].ID).pass_info.star <= DataConfigGame.FrontStarOpen : true))
            {
                return GetGridIndex(i);
            }
        }
        return 0;
    }
    /// <summary>
    /// Maps a level index to its page by range: with six per page, index 8 lies in 6..11 and
    /// returns page 1, while an index past the last grid returns 0.
    /// </summary>
    private int GetGridIndex(int index)
    {
        for (int i = 0; i < uiGrids.Count; i++)
        {
            int min = m_ColumnLimit * i;
            int max = m_ColumnLimit * (i + 1) - 1;
            if (index >= min && index <= max)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// The centered grid's name must parse as the page number. That number drives lazy filling of
    /// the page and its neighbours, and syncs the page dots and the center script's selection.
    /// </summary>
    private void OnCenterChanged(GameObject centerObj)
    {
        // Convert.ToInt32 throws on a name that is not a number.
        currentPage = Convert.ToInt32(centerObj.name);
        InitTargetPageLevel(currentPage);
        showPageScript.CurrentPage = currentPage;
        centerScript.mSelectIndex = currentPage;
    }
    private void ChangePage(int m_Page)
    {
        currentPage = m_Page;
        // Centers on the direct child of the scroll view whose name is the page number, so grid
        // names must match page numbers.
        centerScript.CenterOn(scrollView.transform.FindChild(currentPage.ToString()));
    }
    /// <summary>
    /// Creates empty page grids up front: 14 levels give ceil(14/6) = 3 grids. It passes 0-based
    /// indices to CreateNewGrid and overwrites gridCount instead of adding to it, leaving the grids
    /// for InitTargetPageLevel to fill.
    /// </summary>
    private void AddAllGrid()
    {
        gridCount = Mathf.CeilToInt((float)m_LevelData.Count / (float)m_ColumnLimit);
        LogManager.Log("gridCount：" + gridCount);
        for (int i = 0; i < gridCount; i++)
        {
            UIGrid grid = CreateNewGrid(gridPrefab, i, scrollView.transform);
            // Three per row, so a page of six shows as two rows.
            grid.maxPerLine = 3;//每行显示关卡数量--生涯赛
            uiGrids.Add(grid);
        }
    }
    /// <summary>
    /// Builds every page at once, adding level items in list order and starting a new grid at the
    /// first slot of each page.
    /// </summary>
    private void InitScrollViewItem()
    {
        if (m_LevelData.Count == 0)
        {
            Debug.LogError("Waring:NO Level Data!");
            return;
        }
        LogManager.Log("m_LevelData:" + m_LevelData.Count);
        // num is 1-based, so num % 6 == 1 hits on items 1, 7, 13 and so on, the first slot of each
        // page.
        int num = 1;
        UIGrid grid = null;
        foreach (var m_CurLevel in m_LevelData)
        {
            if (num % m_ColumnLimit == 1)
            {
                gridCount++;
                // gridCount is incremented first, so the grids created here receive 1, 2, 3 and
                // onward rather than 0-based indices.
                grid = CreateNewGrid(gridPrefab, gridCount, scrollView.transform);
                m_ColumnLimit = 6;//每页显示关卡数量--生涯赛
                grid.maxPerLine = 3;
                uiGrids.Add(grid);
            }
            // LevelButtonOnClick parses the clicked item's name as a level ID, so the item's name
            // has to carry this ID.
            GameObject item = CreateNewItem(itemPrefab, m_CurLevel.ID, grid.transform, new Vector3(), new Vector3());
            RegistNewButtonEven(item);
            ShowRacingInfo(item, m_CurLevel);
            num++;
        }
        // Pads a short last page. With 14 levels the last grid holds 2 items, the loop runs for i
        // = 2 and 3, and two placeholders bring it to 4; a last page of 4 or 5 items is left
        // alone. grid is non-null here because the empty case returned above.
        if (grid.transform.childCount <= m_ColumnLimit / 2)
        {
            for (int i = grid.transform.childCount; i <= m_ColumnLimit / 2; i++)
            {
                CreateNewAlphaItem(item_AlphaPrefab, grid.transform);
            }
        }
    }
    /// <summary>
    /// 加载当前关卡为中心的前一章和后一章
    /// </summary>
    private void InitTargetPageLevel(int currentPage)
    {
        UIGrid grid = null;
        // Fills the given page and its neighbours on demand: with 3 grids, page 0 covers 0..1,
        // page 1 covers 0..2, and page 2 covers 1..2 because 2 + 2 exceeds the grid count.
        int startIndex = currentPage == 0 ? 0 : currentPage - 1;
        int endIndex = currentPage + 2 > uiGrids.Count ? currentPage : currentPage + 1;
        for (int i = startIndex; i <= endIndex; i++)
        {
            grid = uiGrids[i];
            // A grid with any children counts as already filled and is skipped, so each page is
            // built only once.
            if (grid.transform.childCount != 0)
            {
                continue;
            }
            int min = m_ColumnLimit * i;
            int max = m_ColumnLimit * (i + 1) - 1;
            // Slots past the last level become placeholders, so every page built here has six
            // slots; j + 1 <= Count is the same as j < Count.
            for (int j = min; j <= max; j++)
            {
                if (j + 1 <= m_LevelData.Count)
                {
                    GameObject item = CreateNewItem(itemPrefab, m_LevelData[j].ID, grid.transform, new Vector3(), new Vector3());
                    RegistNewButtonEven(item);
                    ShowRacingInfo(item, m_LevelData[j]);
                }
                else
                {
                    CreateNewAlphaItem(item_AlphaPrefab, grid.transform);
                }
            }
            // Lays the new children out in the grid's rows.
            grid.Reposition();
        }
    }
    private void RegistNewButtonEven(GameObject arg)
    {
        // Assigning onClick replaces any earlier click handler on this item instead of adding
        // another.
        UIEventListener.Get(arg).onClick = LevelButtonOnClick;
    }
    private void LevelButtonOnClick(GameObject level)
    {
        LogManager.Log("UIShowCareerRaceInfo:" + level.GetComponent<UIShowCareerRaceInfo>().canEntry);
        // Items marked not enterable by their display script ignore the click entirely.
        if (!level.GetComponent<UIShowCareerRaceInfo>().canEntry)
        {
            return;
        }
        // The item's name is parsed as the level ID; a non-numeric name throws.
        uint ClickLevelID = Convert.ToUInt32(level.name);
        LogManager.Log("当前关卡：" + ClickLevelID);
        // Kept in the field because ReachRequireValue builds its message from it and UpdateMyself
        // reads it after the tip closes; it is null if no level has this ID.
        currentLevelData = m_LevelData.Find(p => p.ID == ClickLevelID);
        string item;
        if (!ReachRequireValue(currentLevelData.Require_Type, currentLevelData.Require_Value, out item))
        {
            // The tip gets the unmet-requirement text, two button labels (operation text and
            // enter), UpdateMyself as the callback, and the clicked ID boxed as its argument.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                new UITipShowInfo(Localization.Get("RACE_CAREER_REQ_TIP"), item,
                    new string[] { GetOperationText(currentLevelData.Require_Type),
                        Localization.Get("RACE_CAREER_REQ_ENTER") }, null,
                        UpdateMyself, ClickLevelID, true, true));
        }
        else
        {
            GoToLevel(ClickLevelID);
        }
    }
    /// <summary>
    /// 通过UI提示框跳转到指定界面
    /// </summary>
    /// <param name="index">0:推荐 | 1:进入</param>
    /// <param name="vObj">传递ID</param>
    protected void UpdateMyself(int index, object vObj)
    {
        // Button 0 opens the screen for the stat of currentLevelData, the level last clicked;
        // button 1 enters the level without the requirement.
        if (index == 0)
        {
            LogManager.Log("切换到其他界面！");
            SwitchToTargetInterfaceName(currentLevelData.Require_Type);
        }
        else if (index == 1)
        {
            // The cast unboxes the ID passed along with the tip, so vObj must be a boxed uint.
            GoToLevel((uint)vObj);
        }
    }
    /// <summary>
    /// 通过关卡选择界面进入关卡
    /// </summary>
    private void GoToLevel(uint objID)
    {
        ShowUIInfo sentInfo = new ShowUIInfo();
        sentInfo.UIName = "UICareerRacingStartInterface";
        // The race start screen receives the level ID as its sender.
        sentInfo.pSender = objID;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sentInfo);
    }
    /// <summary>
    /// 当前关卡展示信息
    /// </summary>
    /// <param name="racingItem">关卡信息显示</param>
    /// <param name="curLevel">当前关卡</param>
    private void ShowRacingInfo(GameObject racingItem, LevelDataInfo curLevel)
    {
        CarrerClientEle passedLevel = null;
        // passedLevel is this level's pass record or null; it goes to the item with the open flag
        // and the star total.
        bool levelOpen = IsLevelOpen(curLevel, out passedLevel);
        UIShowCareerRaceInfo racingInfo = racingItem.GetComponent<UIShowCareerRaceInfo>();
        racingInfo.ShowCurrentRaceInfo(curLevel, passedLevel, StarCount, levelOpen);
    }
    /// <summary>
    /// level must be an element of m_LevelData: an IndexOf result of -1 would make the
    /// previous-level lookup read index -2. With FrontStarOpen at 2, an unpassed level whose
    /// predecessor has 2 stars and whose Unlock_Stars of 30 is within a total of 35 is open; with 1
    /// star on the predecessor it is closed.
    /// </summary>
    private bool IsLevelOpen(LevelDataInfo level, out CarrerClientEle ele)
    {
        ele = passInfo.Find(p => p.pass_info.instance_id == level.ID);//是否展示当前关卡标记
        int index = m_LevelData.IndexOf(level);
        // A level with a pass record, or the chapter's first level, is open without any star
        // check.
        if (ele != null || index == 0)
        {
            return true;
        }
        int oldStar = m_UserInstance.GetStarCountByID(m_LevelData[index - 1].ID);
        if (oldStar >= DataConfigGame.FrontStarOpen && level.Unlock_Stars <= StarCount)
        {
            return true;
        }
        return false;
    }

    private void OnClickReturn()
    {
        // Hides this screen by its UI name through the event system.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UICareerRacingInterface");
    }

    #region 提示文字
    /// <summary>
    /// 获取属性名称
    /// </summary>
    private string GetRequireAttribute(uint requeireType)
    {
        // Types outside 1..12 hit the default branch and return an empty name.
        string str = string.Empty;
        /*
         * 1：百公里加速时间
         * 2：速度
         * 3：HP
         * 4：氮气加速度
         * 5：极限速度
         * 6：驾驶能力【反应】
         * 7：驾驶能力【操控】
         * 8：驾驶能力【漂移】
         * 9：女郎
         * 10：主件
         * 11：配件
         * 12：车辆
         * 其余：提示后自动结算
         */
        switch (requeireType)
        {
            case 1://对应更改位置：0
                str = "百公里加速时间";
                break;
            case 2://对应更改位置：0
                str = "速度";
                break;
            case 3://对应更改位置：1
                str = "HP";
                break;
            case 4://对应更改位置：2
                str = "氮气加速度";
                break;
            case 5://对应更改位置：0
                str = "极限速度";
                break;
            case 6://对应更改位置：3
                str = "驾驶能力【反应】";
                break;
            case 7://对应更改位置：4
                str = "驾驶能力【操控】";
                break;
            case 8://对应更改位置：5
                str = "驾驶能力【漂移】";
                break;
            case 9://对应更改位置：6
                str = "女郎";
                break;
            case 10://对应更改位置：7
                str = "主件";
                break;
            case 11://对应更改位置：8
                str = "配件";
                break;
            case 12://对应更改位置：9
                str = "车辆";
                break;
            default:
                break;
        }
        return str;
    }
    /// <summary>
    /// 获取未开启文字说明
    /// </summary>
    private string GetIntroText(uint requeireType)
    {
        string str = string.Empty;
        // Types 1, 2 and 5 share one text key, while type 12 and every type outside 1..11 fall to
        // the last key.
        if (requeireType == 1 || requeireType == 2)
        {
            str = Localization.Get("RACE_CAREER_REQ_0");//加速到
        }
        else if (requeireType == 3)
        {
            str = Localization.Get("RACE_CAREER_REQ_1");//改装加HP至
        }
        else if (requeireType == 4)
        {
            str = Localization.Get("RACE_CAREER_REQ_2");//改造氮气加速到
        }
        else if (requeireType == 5)
        {
            str = Localization.Get("RACE_CAREER_REQ_0");//刷新极速到
        }
        else if (requeireType == 6)
        {
            str = Localization.Get("RACE_CAREER_REQ_3");//驾驶提升至
        }
        else if (requeireType == 7)
        {
            str = Localization.Get("RACE_CAREER_REQ_4");//驾驶提升至
        }
        else if (requeireType == 8)
        {
            str = Localization.Get("RACE_CAREER_REQ_5");//驾驶提升至
        }
        else if (requeireType == 9)
        {
            str = Localization.Get("RACE_CAREER_REQ_6");
        }
        else if (requeireType == 10)
        {
            str = Localization.Get("RACE_CAREER_REQ_7");
        }
        else if (requeireType == 11)
        {
            str = Localization.Get("RACE_CAREER_REQ_8");
        }
        else
        {
            str = Localization.Get("RACE_CAREER_REQ_9");//购置到
        }
        return str;
    }
    /// <summary>
    /// 获取匹配文字 
    /// </summary>
    private string GetOperationText(uint requeireType)
    {
        string str = string.Empty;
        // Both branches fetch the same key, so the label is the same for every type.
        if (requeireType == 9u || requeireType == 12u)
        {//下条： 9：女郎;12：车辆
            str = Localization.Get("RACE_CAREER_REQ_UPDATE");//改装
        }
        else
        {
            str = Localization.Get("RACE_CAREER_REQ_UPDATE");//改装
        }
        return str;
    }
    #endregion
    #region 关卡要求触发事件
    /// <summary>
    /// Routes to a screen where the missing stat can be raised: types 1 to 5 and 11 open the car
    /// upgrade screen for the current car, 6 to 8 the profile's ability tab, 9 the girl screen, and
    /// 10, 12 and any other type the main screen.
    /// </summary>
    private void SwitchToTargetInterfaceName(uint requeireType)
    {
        string targetInterfaceName = string.Empty;
        /*
         * 1：百公里加速时间
         * 2：速度
         * 3：HP
         * 4：氮气加速度
         * 5：极限速度
         * 6：驾驶能力【反应】
         * 7：驾驶能力【操控】
         * 8：驾驶能力【漂移】
         * 9：女郎
         * 10：主件
         * 11：配件
         * 12：车辆
         * 其余：提示后自动结算
         */
        if ((requeireType >= 1 && requeireType <= 5) || requeireType == 11)
        {//改装界面
            PartScreenParamInfo item = new PartScreenParamInfo();
            item.carInfo = m_CarPort.GetCurrentCar().m_CarParmmeter;
            item.selectType = 1;
            // Sets the part slot preselected on the upgrade screen: 0 for types 1, 2 and 5, 2 for
            // type 3, 3 for type 4; type 11 leaves partPos unset here.
            if (requeireType == 1 || requeireType == 2 || requeireType == 5)
            {
                item.partPos = 0;
            }
            else if (requeireType == 3)
            {
                item.partPos = 2;
            }
            else if (requeireType == 4)
            {
                item.partPos = 3;
            }
            ShowUIInfo sentInfo = new ShowUIInfo();
            sentInfo.UIName = "UIUpdateCarInterface";
            sentInfo.pSender = item;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sentInfo);
        }
        else
        {
            if (requeireType >= 6 && requeireType <= 8)
            {//战车属性界面
                targetInterfaceName = "UIProfile";
                ShowUIInfo sentInfo = new ShowUIInfo();
                sentInfo.UIName = "UIProfile";
                sentInfo.pSender = UIProfile.TAG_ABILITY;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, sentInfo);
            }
            else if (requeireType == 9)
            {//女郎界面
                targetInterfaceName = "UIGirl";
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, targetInterfaceName);
            }
            else
            {//主界面
                targetInterfaceName = "UIMainInterface";
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, targetInterfaceName);
            }
        }
    }
    /// <summary>
    /// 检测要求
    /// </summary>
    /// <returns>true通过</returns>
    private bool ReachRequireValue(uint requeireType, float requireValue, out string currentValue)
    {
        // Compares the current car or user stat with requireValue per type. When the stat falls
        // short, it fills currentValue with a colour-tagged recommendation plus the type's intro
        // text. The message reads currentLevelData instead of the parameters, so callers must pass
        // that level's own type and value.
        bool isReach = false;
        currentValue = string.Empty;
        GameCarParameter m_CarParmmetCarPortr = m_CarPort.GetCurrentCar().m_CarParmmeter;
        /*
         * 1：百公里加速时间
         * 2：速度
         * 3：HP
         * 4：氮气加速度
         * 5：极限速度
         * 6：驾驶能力【反应】
         * 7：驾驶能力【操控】
         * 8：驾驶能力【漂移】
         * 9：女郎
         * 10：主件
         * 11：配件
         * 12：车辆
         * 其余：提示后自动结算
         */
        switch (requeireType)
        {
            // Acceleration time counts as better when lower, so only a time above the requirement
            // fails: against 5.5 s, a car at 6.2 s fails and one at exactly 5.5 s passes.
            case 1://对应更改位置：0
                float timeWithSpeed = m_CarParmmetCarPortr.GetTimeWithSpeed(100);
                if (timeWithSpeed > (float)requireValue)
                {
                    isReach = false;
                    // [ffe052] and [-] open and close an NGUI colour tag around the attribute name
                    // and the value.
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]低至[ffe052]" + currentLevelData.Require_Value + "[-]秒"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 2://对应更改位置：0
                float maxSpeed = m_CarParmmetCarPortr.GetMaxSpeed();
                // For speed, HP, nitro and top-speed types, a value equal to the requirement
                // passes.
                if (maxSpeed < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]Km/h"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 3://对应更改位置：1
                float maxHP = m_CarParmmetCarPortr.GetMaxHP();
                if (maxHP < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 4://对应更改位置：2
                float no2Acceleration = m_CarParmmetCarPortr.GetNo2SpeedUp();
                if (no2Acceleration < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]Km/s"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 5://对应更改位置：0
                float commonMaxSpeed = m_CarParmmetCarPortr.GetNo2MaxSpeed(1);
                if (commonMaxSpeed < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]Km/h"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 6://对应更改位置：3
                uint reaction_level = DataUserManager.Singleton().GetUserInfo().reaction_level;
                // Driving levels are uint but compared as float, so level 4 against a requirement
                // of 5 fails and level 5 passes.
                if (reaction_level < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]级"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 7://对应更改位置：4
                uint control_level = DataUserManager.Singleton().GetUserInfo().control_level;
                if (control_level < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]级"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 8://对应更改位置：5
                uint drift_level = DataUserManager.Singleton().GetUserInfo().drift_level;
                if (drift_level < (float)requireValue)
                {
                    isReach = false;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]达到[ffe052]" + currentLevelData.Require_Value + "[-]级"
                        + "\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            case 9://对应更改位置：6
                // The requirement value serves as an ID here: the girl must exist in the user's
                // girl data, and the tip names the model found under the same ID.
                if (DataUserManager.Singleton().GetGirlDataManager().GetGirlInfo((uint)requireValue) == null)
                {
                    isReach = false;
                    string modelName = DataConfigModel.Singleton().GetModelConfigInfo((uint)requireValue).Name;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]需要[ffe052]"
                        + modelName + "[-]\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            // Types 10 and 11 set neither flag nor text, so they return false with an empty
            // message and the click shows the tip.
            case 10://对应更改位置：7
                break;
            case 11://对应更改位置：8
                break;
            case 12://对应更改位置：9
                // The value is a car ID; the check fails unless the user's car port owns that car,
                // and the tip names the car from config.
                if (!DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar((uint)requireValue))
                {
                    isReach = false;
                    string carName = DataConfigCar.Singleton().getCarConfigInfo((uint)requireValue).Name;
                    currentValue = "推荐[ffe052]" + GetRequireAttribute(currentLevelData.Require_Type) + "[-]需要[ffe052]"
                        + carName + "[-]\n" + GetIntroText(currentLevelData.Require_Type);
                }
                else
                {
                    isReach = true;
                }
                break;
            default:
                // Any type outside 1..12 counts as met, so the level opens directly.
                isReach = true;
                break;
        }
        return isReach;
    }
    #endregion
}
