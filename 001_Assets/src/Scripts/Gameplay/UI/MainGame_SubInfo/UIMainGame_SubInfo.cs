/*
 * Picks the in-race info panel for a game mode. It first turns on the normal info and rank
 * objects. Then, depending on the main mode and the rule, it hides one or both of them and
 * activates and initialises one mode panel with the player car, the boss tank or the challenge
 * score. Classic and MadMan modes reuse the same four panels. This method only switches panels on,
 * never off, so a second call adds to whatever the first call showed.
 */
using UnityEngine;

public class UIMainGame_SubInfo : MonoBehaviour
{
    public UIMainGame_SubInfo_Distance m_Classical_Distance;
    public UIMainGame_SubInfo_Drift m_Classical_Drift;
    public UIMainGame_SubInfo_Pursue m_Classical_Pursue;
    public UIMainGame_SubInfo_ShootNo2 m_Classical_ShootNo2;

    public UIMainGame_SubInfo_ChallengeDistance m_Challenge_Distance;
    public UIMainGame_SubInfo_ChallengeDrift m_Challenge_Drift;

    public GameObject m_NorInfo;
    public GameObject m_NorRank;

    public UIMainGame_SubInfo_Career m_CarrerInfo;

    public void SetShowSunInfo(EGameMainType MainType, EGameRuleType SubType, GameCarTank TargetBoss, GameCarPlayer TargetPlayer, int ChallengeScore)
    {
        // Both objects start visible, and each branch hides what its mode does not use. Modes not
        // matched below keep both.
        m_NorRank.SetActive(true);
        m_NorInfo.SetActive(true);
        if (MainType == EGameMainType.Classics)
        {
            // Classic modes hide the rank but keep normal info beside the rule panel.
            m_NorRank.SetActive(false);
            switch (SubType)
            {
                // Rule None uses the plain distance panel.
                case EGameRuleType.None:
                    m_Classical_Distance.gameObject.SetActive(true);
                    m_Classical_Distance.Init(TargetPlayer);
                    break;
                case EGameRuleType.No2:
                    m_Classical_ShootNo2.gameObject.SetActive(true);
                    m_Classical_ShootNo2.Init(TargetPlayer);
                    break;
                case EGameRuleType.Drift:
                    m_Classical_Drift.gameObject.SetActive(true);
                    m_Classical_Drift.Init(TargetPlayer);
                    break;
                case EGameRuleType.Pursue:
                    m_Classical_Pursue.gameObject.SetActive(true);
                    // Pursue is the only rule that tracks the boss tank rather than the player.
                    m_Classical_Pursue.Init(TargetBoss);
                    break;
                // Any other rule shows no extra panel, which leaves only normal info.
                default:
                    break;
            }
        }
        else if (MainType == EGameMainType.MadMan)
        {
            m_NorRank.SetActive(false);
            switch (SubType)
            {
                // MadMan rules map one-to-one onto the classic panels.
                case EGameRuleType.Mad_Race:
                    m_Classical_Distance.gameObject.SetActive(true);
                    m_Classical_Distance.Init(TargetPlayer);
                    break;
                case EGameRuleType.Mad_Shoot:
                    m_Classical_ShootNo2.gameObject.SetActive(true);
                    m_Classical_ShootNo2.Init(TargetPlayer);
                    break;
                case EGameRuleType.Mad_Drift:
                    m_Classical_Drift.gameObject.SetActive(true);
                    m_Classical_Drift.Init(TargetPlayer);
                    break;
                case EGameRuleType.Mad_Pursue:
                    m_Classical_Pursue.gameObject.SetActive(true);
                    m_Classical_Pursue.Init(TargetBoss);
                    break;
                default:
                    break;
            }
        }
        else if (MainType == EGameMainType.ChallengeDistance)
        {
            m_NorRank.SetActive(false);
            // Challenge modes hide both normal objects and pass the challenge score to the panel
            // as its target.
            m_NorInfo.SetActive(false);
            m_Challenge_Distance.gameObject.SetActive(true);
            m_Challenge_Distance.Init(TargetPlayer, ChallengeScore);
        }
        else if (MainType == EGameMainType.ChallengeDirft)
        {
            m_NorRank.SetActive(false);
            m_NorInfo.SetActive(false);
            m_Challenge_Drift.gameObject.SetActive(true);
            m_Challenge_Drift.Init(TargetPlayer, ChallengeScore);
        }
        else if (MainType == EGameMainType.All || MainType == EGameMainType.GreenHand)
        {
            // Career and green-hand modes share the career panel. Here Init runs before
            // activation, the reverse of the other branches.
            m_CarrerInfo.Init(TargetPlayer);
            m_CarrerInfo.gameObject.SetActive(true);
            m_NorInfo.SetActive(false);
            m_NorRank.SetActive(false);
        }
        else if (MainType == EGameMainType.PVP)
        {
            // PVP keeps the rank, hides only normal info and shows no mode panel.
            m_NorInfo.SetActive(false);
        }
    }
}
