/*
 * One row of the rank list showing rank, portrait, name and score, highlighted when it is the
 * player's own row. The rank set here is also stored, so GetRank can return it.
 */
using UnityEngine;

/// <summary>
/// UIResultRankItemSuper, 排名列表里的一行: 名次, 头像, 名字, 成绩; 自己的一行亮起.
/// </summary>
public class UIResultRankItemSuper : MonoBehaviour
{
    public UITexture m_PlayerPortrait;
    public UILabel m_PlayerName;
    public UILabel m_PlayerScore;
    public UILabel m_Rank;
    public GameObject m_IsMySelfRoot;

    private int m_RankIndex;

    public int GetRank()
    {
        return m_RankIndex;
    }

    public void SetNormalRankIndex(int vIndex)
    {
        m_RankIndex = vIndex;
        // The number is shown exactly as passed, with no offset.
        m_Rank.text = vIndex.ToString();
    }

    public void SetPlayerName(string vName)
    {
        m_PlayerName.text = vName;
    }

    public void SetPlayerScore(string vScore)
    {
        m_PlayerScore.text = vScore;
    }

    public void SetIsMySelf()
    {
        // Only turns the highlight on; nothing here turns it off, so a reused row keeps it.
        m_IsMySelfRoot.SetActive(true);
    }

    public void SetPlayerPortrait(uint vUserId)
    {
        Texture tTex = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(vUserId);
        // When no texture comes back, the row keeps the portrait it already had.
        if (tTex != null)
        {
            m_PlayerPortrait.mainTexture = tTex;
        }
    }
}
