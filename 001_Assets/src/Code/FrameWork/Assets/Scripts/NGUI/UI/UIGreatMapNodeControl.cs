/*
 * Shows one daily-event map node. The score label is white with a gradient when the score is
 * positive; otherwise it shows gray placeholder text. The node also sets the stage label and icon,
 * and clicks report the stored level ID back to the page manager.
 */
using UnityEngine;

public class UIGreatMapNodeControl : MonoBehaviour
{

    public UIGreatMapNode_Icon m_Icon;


    public uint LevelIndexID;
    UIGreatMapPageManager m_Father;

    public UILabel m_NameLabel;
    public UILabel m_ScoreLabel;
    void Start()
    {

    }

    public void ShowStar(int IndexID, UIGreatMapPageManager Father, LevelDataInfo CurrentLevelData, int Score, bool IsPlayAni)
    {
        LevelIndexID = CurrentLevelData.ID;
        m_Father = Father;
        if (Score > 0)
        {
            m_ScoreLabel.text = "积分 " + Score;
            m_ScoreLabel.color = Color.white;
            m_ScoreLabel.applyGradient = true;
        }
        else
        {
            m_ScoreLabel.text = "未参赛";
            m_ScoreLabel.color = Color.gray;
            m_ScoreLabel.applyGradient = false;
        }
        // The stage number comes from the 1-based IndexID and is followed by the configured scene
        // name.
        m_NameLabel.text = "第" + IndexID + "站 " + DataConfigScene.Singleton().GetTargetSceneName(CurrentLevelData.MapPrefab);

        // The icon follows the same rule: a positive score enables it.
        m_Icon.SetIsEnableIcon(Score, IsPlayAni);
    }

    public void ClickButton()
    {
        m_Father.ClickNodeItem(LevelIndexID, true);
    }
}
