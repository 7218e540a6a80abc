/*
 * Fills one PVP result row with name and rank, plus a cost time given in milliseconds and shown as
 * seconds rounded to two decimals (12347 gives 12.35), or a fixed text when negative.
 */
using UnityEngine;

public class UIResultPVPRankItem : MonoBehaviour {
    public UILabel m_NameLabel;
    public UILabel m_RankLabel;
    public UILabel m_CostTimeLabel;
    
    public void InitWithInfo( string UserName , int RankNum , int CostTime )
    {
        m_NameLabel.text = UserName;
        m_RankLabel.text = RankNum.ToString();
        m_CostTimeLabel.text = CostTime < 0 ? "未完成" : ((float)(decimal.Round((decimal)(CostTime / 1000.0f) , 2))).ToString() + "秒";
    }
}
