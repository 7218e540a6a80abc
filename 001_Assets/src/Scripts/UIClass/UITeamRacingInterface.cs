/*
 * Builds the paged team-race stage map. Start reads the CAR_TEAM stage config and the server's
 * CAR_TEAM competition list, cuts the server stages into pages of m_ColumnLimit, and instantiates
 * one page prefab per group under InitPos. It then hooks the page-indicator and centering
 * callbacks so that swiping and tapping dots both update currentPage. Stage clicks end in
 * GoToLevel, which opens the start interface or shows a locked-stage tip. While the component is
 * enabled, a finished CAR_TEAM global-instance reply rebuilds every page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using zenvodor.app.scene;
using static zenvodor.protocol.ss2c;

public class UITeamRacingInterface : UIRaceBase {

	public UILabel getRewardTimeLabel;
	public UILabel raceNameLabel;
    public UIGrid grid;
    public GameObject scrollView;
    public int centerOnIndex;
    private int currentPage;
    /// <summary>
    /// pageCount is the number of pages built by InitScrollViewItem, which increments it from its
    /// current value. It has to be zeroed before any rebuild.
    /// </summary>
    private int pageCount=0;
    
    private UICenterOnChild centerScript;
    
    public ShowCurrentPagePointsControl showPageScript;
    public UnityEngine.Object itemPrefab;
    public UnityEngine.Object item_AlphaPrefab;
    private List<ClientCompetitionEle> m_ServerTeamInfo; //服务器返回的关卡的信息
    
    public GameObject PagePrefab;
    public UIGrid InitPos;
    public UICareerMapPathManager mPath;
    private int m_ColumnLimit =6;

    protected override void Awake(){
        base.Awake();
    }

    private void OnEnable(){
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

    private void OnDisable(){
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_GLOBAL_INSTANCE, OnHandleUpdateInstance);
    }

	private void Start(){
        RaceDataInfo mRaceInfo = DataConfigRace.Singleton().GetTargetRace((uint)CompetitionType.CAR_TEAM);
        if (mRaceInfo != null)
        {
            SetTitle(mRaceInfo.Name);
            raceNameLabel.text = mRaceInfo.Name;
        }
        else
        {
            SetTitle("车队赛");
        }
		// The cell width is scaled once by the base class's horizontal factor before the pages are
		// laid out.
		grid.cellWidth = scale_x * grid.cellWidth;
        getRewardTimeLabel.text = DataConfigGame.CarTeam_gameRewardTimeTxt;

        m_LevelData = DataConfigLevel.Singleton().GetTargetRaceInfo(CompetitionType.CAR_TEAM);
        m_ServerTeamInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.CAR_TEAM);//只有一个车队赛！
        LogManager.Log("车队赛的关卡数:"+m_ServerTeamInfo.Count);

        // InitScrollViewItem must run before the indicator is configured, because it is what
        // computes pageCount.
        InitScrollViewItem();
        showPageScript.canClick = true;
        showPageScript.PageCount = pageCount;
        showPageScript.ShowSwitchButton = true;
        showPageScript.CurrentPage = currentPage;
        showPageScript.ChangePage = ChangePage;
        centerScript = grid.GetComponent<UICenterOnChild>();
        centerScript.OnCenterChanged += OnCenterChanged;
        centerScript.Recenter();
        centerScript.CenterOn(grid.GetChild(currentPage));
        centerScript.mSelectIndex = centerOnIndex;
	}

	private void Update(){
	     
	}

    /// <summary>
    /// 选中当前中心关卡的回调函数
    /// </summary>
    private void OnCenterChanged(GameObject centerObj){
        // Each page object is named with its page index when it is built, so parsing the name
        // gives the page number back.
        currentPage = Convert.ToInt32(centerObj.name);
        showPageScript.CurrentPage = currentPage;
        centerScript.mSelectIndex = currentPage;
    }
    
    //指示点的回调函数
    private void ChangePage(int m_Page){
        currentPage = m_Page;
        centerScript.CenterOn(grid.GetChild(currentPage));
    }

    /// <summary>
    /// 初始化滚动视图item
    /// </summary>
    private void InitScrollViewItem(){
        if (m_LevelData.Count == 0){
            Debug.LogError("Waring:NO Level Data!");
            return;
        }
        // The old pages are removed immediately rather than at frame end, so a rebuild doesn't lay
        // out stale pages beside the new ones.
        for (int i = InitPos.transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate(InitPos.transform.GetChild(i).gameObject);
        }
        LogManager.Log("m_LevelData:" + m_LevelData.Count);
        List<LevelDataInfo> singlePageData = new List<LevelDataInfo>();

        for (int j = 0; j < m_ServerTeamInfo.Count; j++){
            singlePageData.Add(DataConfigLevel.Singleton().GetLevelInfoByID(m_ServerTeamInfo[j].scene_id));
            // A page is closed every m_ColumnLimit stages and after the last stage. For example,
            // 14 stages close pages at j = 5, 11 and 13, giving pages of 6, 6 and 2.
            if ((j + 1) % m_ColumnLimit == 0 || j == m_ServerTeamInfo.Count - 1){
               UITeamMapPageManager singleItem = (Instantiate(PagePrefab) as GameObject).GetComponent<UITeamMapPageManager>();
               if (singleItem == null) {
                   LogManager.LogError("UITeamMapPageManager is null!");
                   return;
               }
               OtherTool.FixTransformParent(InitPos.transform, singleItem.transform);
               singleItem.name = pageCount.ToString();
               // The second argument is (j + 1) / 6 using integer division. In the 14-stage
               // example it passes 1, 2 and 2.
               singleItem.InitLevelWithInfoList(pageCount, (j + 1) / 6, singlePageData, this, mPath);
               // The same list is cleared and refilled for the next page.
               singlePageData.Clear();
               pageCount++;
            }
        }
        grid.Reposition();
    }

    /// <summary>
    /// 注册一个新关卡的单击回调事件
    /// </summary>
    /// <param name="arg">新关卡的游戏对象</param>
    private void RegistNewButtonEven(GameObject arg){
        UIEventListener.Get(arg).onClick = LevelButtonOnClick;
    }

    /// <summary>
    /// 单击关卡的回调函数
    /// </summary>
    /// <param name="level">点击的关卡对象</param>
    private void LevelButtonOnClick(GameObject level){
        // Stage button objects are named with their stage id, which is parsed back here.
        int id = Convert.ToInt32(level.name);
        LogManager.Log("当前关卡："+id);
        GoToLevel(id);
    }


    private void GoToLevel(int id){
        bool b = FleetDataManager.Instance.CanGoPlayGame(true);
        // Both branches require the fleet to allow play. With copyNum 3, ids 0–2 open the start
        // interface. Id 3 shows a tip formatted with stage number 4.
        if(b && FleetMyData.Instance().copyNum> id){
            ShowUIInfo showInfo = new ShowUIInfo();
            showInfo.UIName = "UITeamRacingStartInterface";
            showInfo.pSender = id;
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
            return;
        }else if (b && FleetMyData.Instance().copyNum <= id) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), string.Format(Localization.Get("RACE_TEAM_0"), id + 1), new string[] { Localization.Get("UITIP_SUBMIT") }, null, null, null, true, true));
        }
    }

    /// <summary>
    /// 通过关卡ID获得选中哪一个关卡
    /// </summary>
    /// <param name="LevelID">关卡ID</param>
    public void CliclLevel(uint LevelID){
        // The clicked scene id is mapped to the matching server competition entry, and that
        // entry's id becomes the stage id.
        GoToLevel((int)m_ServerTeamInfo.Find(p => p.scene_id == LevelID).id);
    }


    private void OnClickReturn(){
        this.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UITeamRacingInterface");
    }

    private System.Object OnHandleUpdateInstance(System.Object pSender){
        RepGlobalInstanceList msg = (RepGlobalInstanceList)pSender;
        // Only a finished CAR_TEAM update triggers a rebuild. Any other reply is ignored.
        if (msg.competition_type != CompetitionType.CAR_TEAM || msg.is_finish != 1) {
            return null;
        }
        LogManager.Log("更新车队赛关卡数据！");
        m_ServerTeamInfo.Clear();
        m_ServerTeamInfo = m_UserInstance.GetTargetCompitionList(CompetitionType.CAR_TEAM);
        // Zeroing pageCount makes the rebuilt pages be named and counted from 0 again.
        pageCount = 0;
        InitScrollViewItem();
        return null;
    }
}
