/*
 * Builds a daily-event map page from the given page levels. Each node gets a name and a button ID
 * built from RaceLevel and its index, a position from the chapter's level config, and the player's
 * score from the matching daily competition entry. Consecutive nodes are joined by path segments,
 * and clicks are forwarded to the owning daily interface.
 */
using System.Collections.Generic;
using zenvodor.app.scene;
using zenvodor.protocol;
using UnityEngine;

public class UIGreatMapPageManager : Controller {

    public GameObject NodePrefab;
    public Transform InitNode;

    List<UIGreatMapNodeControl> m_NodeList = new List<UIGreatMapNodeControl>();

    UICareerMapPathManager m_PathControl;
    public UILabel chapterLabel;
    public Transform TargetArrow;
    public GameObject m_BgSprite; 

    UIDailyRewradLevelInterface m_Father;
    void Start()
    {

    }

    public void InitLevelWithInfoList(int StoryID, List<LevelDataInfo> PageInfo,
        UIDailyRewradLevelInterface TargetFather,uint RaceLevel, UICareerMapPathManager PathControl, uint CurrentRefresh = 0)
    {
        m_Father = TargetFather;
        // Positions come from this chapter list by index, while IDs and scores come from PageInfo,
        // so the chapter needs at least as many levels as PageInfo.
        List<LevelDataInfo> InfoList = DataConfigLevel.Singleton().GetLevelInfoByChapterID((uint)StoryID);
        List<ClientCompetitionEle> EleInfo = DataUserManager.Singleton().GetUserInstance()
                                .GetTargetCompitionList(CompetitionType.COMPEITITION_DAILY_FIRST_PASS, RaceLevel);
        m_PathControl = PathControl;
        GameObject TempGo;
        uint StarCount = 0;
        TargetArrow.gameObject.SetActive(false);
        for (int i = 0; i < PageInfo.Count; i++)
        {
            TempGo = Instantiate(NodePrefab) as GameObject;
            m_NodeList.Add(TempGo.GetComponent<UIGreatMapNodeControl>());
            TempGo.name = PageInfo[i].ID.ToString();
            TempGo.GetComponent<UIButtonMessage>().ButtonID = "Button_" + RaceLevel.ToString() + "_" + i.ToString();

            OtherTool.FixTransformParent(transform, m_NodeList[m_NodeList.Count - 1].transform);
            m_NodeList[m_NodeList.Count - 1].transform.localPosition = InfoList[i].position;
            ClientCompetitionEle eleInfo = DataUserManager.Singleton().GetUserInstance().GetDailyRewardCompitionWithID(
                RaceLevel,PageInfo[i].ID);
            // param_2 of the competition entry for RaceLevel and this level is the node's score.
            StarCount += eleInfo.param_2;
            // Only the node whose ID equals CurrentRefresh animates; the default of 0 animates
            // none unless a level has ID 0.
            m_NodeList[m_NodeList.Count - 1].ShowStar(i + 1, this, PageInfo[i], (int)eleInfo.param_2, CurrentRefresh == PageInfo[i].ID);

            if (i > 0)
            {
                m_PathControl.SetPath(InfoList[i - 1].position, InfoList[i].position, i,
                    m_NodeList[m_NodeList.Count - 1].transform);
            }
        }
    }

    public void ClickNodeItem(uint LevelIndexID, bool canEnter)
    {

        // Only the level ID is forwarded to the owning interface.
        m_Father.CliclLevel(LevelIndexID);
    }

    
}
