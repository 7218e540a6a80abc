/*
 * Shows the classic-race rank block and fills its three labels from a number array when the
 * OnHandleShowRankInfoRoot message arrives.
 */
using UnityEngine;

/// <summary>
/// UIResultRankPanel_InfoPanel, 经典赛的名次信息: 名次, 本次积分, 总积分 (OnHandleShowRankInfoRoot).
/// </summary>
public class UIResultRankPanel_InfoPanel : MonoBehaviour
{
    public GameObject m_Root;
    public UILabel m_RankLabel;
    public UILabel m_ScoreLabel;
    public UILabel m_TotalScoreLabel;

    void OnHandleShowRankInfoRoot(uint[] vInfo)
    {
        m_Root.SetActive(true);
        // vInfo needs at least three entries, in the order rank, this race's score, total score.
        m_RankLabel.text = vInfo[0].ToString();
        m_ScoreLabel.text = vInfo[1].ToString();
        m_TotalScoreLabel.text = vInfo[2].ToString();
    }
}
