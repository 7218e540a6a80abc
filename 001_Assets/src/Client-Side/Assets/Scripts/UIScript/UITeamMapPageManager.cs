using UnityEngine;
using System.Collections.Generic;
public class UITeamMapPageManager : Controller 
{
    public GameObject NodePrefab;
    public Transform InitNode;

    UICareerMapPathManager m_PathControl;
    public UILabel chapterLabel;    //赛事关
    public Transform TargetArrow;   //当前目标箭头图
    public GameObject m_BgSprite;   //背景图片
    UITeamRacingInterface m_Father;
	// Use this for initialization

    List<UITeamMapNodeControl> m_NodeList = new List<UITeamMapNodeControl>();
    void Start()
    {

    }
    /// <summary>
    /// Builds one map page of level nodes. index is the page number, and each page covers six
    /// entries of the member's branch_integer array, so node i reads entry i + 6 * index.
    /// </summary>
    public void InitLevelWithInfoList(int index,int StoryID, List<LevelDataInfo> PageInfo, UITeamRacingInterface TargetFather, UICareerMapPathManager PathControl, uint CurrentRefresh = 0)
    {
        m_Father = TargetFather;
        List<LevelDataInfo> StoryLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByChapterID((uint)StoryID);

        if (StoryLevelInfo == null)
        {
            Debug.LogError("Cant Get Story Info With:" + StoryID);
        }
        m_PathControl = PathControl;

        GameObject TargetObject;
        uint TotalScore = 0;
        if (TargetArrow != null)
            TargetArrow.gameObject.SetActive(false);
        for (int i = 0; i < PageInfo.Count; ++i)
        {
            // Stops once member data is missing or the array has no entry for this node. For
            // example, page 1 needs a Length above 6 before node 0 is created.
            if (FleetMyData.Instance().GetMyMemberData == null || FleetMyData.Instance().GetMyMemberData.branch_integer.Length <= i + 6 * index)
            {
                break;
            }

            TargetObject = Instantiate(NodePrefab) as GameObject;
            m_NodeList.Add(TargetObject.GetComponent<UITeamMapNodeControl>());
            TargetObject.name = PageInfo[i].ID.ToString();
            // ButtonID uses the page-local i, so different pages reuse the same IDs.
            TargetObject.GetComponent<UIButtonMessage>().ButtonID = "Button_" + i.ToString();
            OtherTool.FixTransformParent(this.transform, m_NodeList[m_NodeList.Count - 1].transform);
            // The position comes from the chapter config at the same index, so StoryLevelInfo must
            // have an entry for every node created.
            m_NodeList[m_NodeList.Count - 1].transform.localPosition = StoryLevelInfo[i].position;
            Debug.Log(i + 6 * index);
            TotalScore += FleetDataManager.Instance.isSamePeriod ? (FleetMyData.Instance().GetMyMemberData.branch_integer[i + 6 * index]) : 0;
            // Passes the overall 1-based level number (page 1, i = 2 gives 9) and flags the node
            // whose ID equals CurrentRefresh.
            m_NodeList[m_NodeList.Count - 1].ShowStar(i + 1 + 6 * index, this, PageInfo[i], FleetMyData.Instance().GetMyMemberData == null?0:(int)FleetMyData.Instance().GetMyMemberData.branch_integer[i + 6 * index], CurrentRefresh == PageInfo[i].ID);
            // A path joins each node to the one before it, so the first node gets none.
            if (i > 0)
            {
                m_PathControl.SetPath(StoryLevelInfo[i - 1].position, StoryLevelInfo[i].position, i, m_NodeList[m_NodeList.Count - 1].transform);
            }
        }
        // Odd pages mirror the background around Y, so consecutive pages alternate.
        if (index % 2 == 1)
        {
            m_BgSprite.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
	}
    /// <summary>
    /// m_Father is only set in InitLevelWithInfoList, so that must run before any click.
    /// </summary>
    public void ClickNodeItem(uint LevelIndexID, bool canEnter)
    {
        m_Father.CliclLevel(LevelIndexID);
    }

}
