/*
 * Builds a classic-mode map page. For each level of the given type, it instantiates a node and
 * positions it from config. It reads the player's stored score for that level, passes it to the
 * node as the star count, and joins consecutive nodes with a path segment. Only the level matching
 * CurrentRefresh animates its stars. Clicking any node opens the classic race start screen for
 * that level.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIClassicalMapPageManager : Controller {

    public GameObject NodePrefab;
    public Transform InitNode;

    List<UIClassicalMapNodeControl> m_NodeList = new List<UIClassicalMapNodeControl>();

    UICareerMapPathManager m_PathControl;
    public UILabel chapterLabel;
    public Transform TargetArrow;
    public GameObject m_BgSprite; 
    void Start()
    {

    }

    public void InitLevelWithInfoList(uint ExType, UICareerMapPathManager PathControl, uint CurrentRefresh)
    {
        List<LevelDataInfo> InfoList = DataConfigLevel.Singleton().GetTargetRaceInfo(zenvodor.app.scene.CompetitionType.COMP_CLASSIC, ExType);
        m_PathControl = PathControl;
        GameObject TempGo;
        uint StarCount = 0;
        TargetArrow.gameObject.SetActive(false);
        for (int i = 0; i < InfoList.Count; i++)
        {
            TempGo = Instantiate(NodePrefab) as GameObject;
            TempGo.transform.localScale = new Vector3(1.12f, 1.12f, 1.12f);
            m_NodeList.Add(TempGo.GetComponent<UIClassicalMapNodeControl>());
            TempGo.name = InfoList[i].ID.ToString();
            TempGo.GetComponent<UIButtonMessage>().ButtonID = "Button_" + ExType.ToString() + "_" + i.ToString();

            // The node is parented first and then given its localPosition, so the configured
            // position is relative to this page.
            OtherTool.FixTransformParent(transform, m_NodeList[m_NodeList.Count - 1].transform);

            m_NodeList[m_NodeList.Count - 1].transform.localPosition = InfoList[i].position;
            uint CurrentScore = DataUserManager.Singleton().GetUserInstance().GetClassicLevelScore(InfoList[i].ID);
            StarCount += CurrentScore;
            // The shown index is 1-based, and the stored score is used directly as the star count.
            m_NodeList[m_NodeList.Count - 1].ShowStar(ExType, i + 1, this, InfoList[i], (int)CurrentScore, CurrentRefresh == InfoList[i].ID);

            // Every node after the first gets a segment from its predecessor, unlike the career
            // page, which stops at the last reached level.
            if (i > 0)
            {
                m_PathControl.SetPath(InfoList[i - 1].position, InfoList[i].position, i, m_NodeList[m_NodeList.Count - 1].transform);
            }
        }
    }

    /// <summary>
    /// Opens the start screen whatever canEnter is.
    /// </summary>
    public void ClickNodeItem(uint LevelIndexID, bool canEnter)
    {
        ShowUIInfo pUIInfo = new ShowUIInfo();
        pUIInfo.UIName = "UIClassicRacingStartInterface";
        pUIInfo.pSender = LevelIndexID;

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, pUIInfo);
    }

}
