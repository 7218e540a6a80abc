/*
 * Drives one node on a team map page. ShowStar stores the level id and the owning page manager,
 * then shows either the score with an enabled icon or a gray "not entered" state, and titles the
 * node by stage number and scene name. ClickButton reports the stored level id back to that
 * manager, so ShowStar must run first.
 */
using UnityEngine;

public class UITeamMapNodeControl : MonoBehaviour 
{
    public UIGreatMapNode_Icon m_Icon;
    public uint LevelIndexID = 0;
    UITeamMapPageManager m_Father;
    public UILabel m_NameLabel;
    public UILabel m_ScoreLabel;

	// Use this for initialization
	void Start () 
    {
	
	}
    public void ShowStar(int IndexID,UITeamMapPageManager Father,LevelDataInfo CurrentLevelData, int Score, bool IsPlayAni)
    {
        LevelIndexID = CurrentLevelData.ID;
        m_Father = Father;
        // The score is shown only when it is positive and the fleet data reports the same period.
        // Otherwise the node shows the gray state and the icon is set to level 0.
        if (Score > 0 && FleetDataManager.Instance.isSamePeriod)
        {
            
            m_ScoreLabel.text = "积分 " + Score;
            m_ScoreLabel.color = Color.white;
            m_ScoreLabel.applyGradient = true;
            m_Icon.SetIsEnableIcon((int)Score, IsPlayAni);
        }
        else
        {
            m_ScoreLabel.text = "未参赛";
            m_ScoreLabel.color = Color.gray;
            m_ScoreLabel.applyGradient = false;

            m_Icon.SetIsEnableIcon(0, IsPlayAni);
        }
        // IndexID only affects the label text; the id reported on click comes from the level data.
        m_NameLabel.text = "第" + (IndexID)+"站 " + DataConfigScene.Singleton().GetTargetSceneName(CurrentLevelData.MapPrefab);
    }
    public void ClickButton()
    {
        m_Father.ClickNodeItem(LevelIndexID, true);
    }
}
