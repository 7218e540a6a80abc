/*
 * Init stores the player and writes the target score once, in metres. After that, each frame until
 * the player is over, the panel refreshes the distance driven in km and the metres to the next
 * prop.
 */
using System;
using UnityEngine;

public class UIMainGame_SubInfo_ChallengeDistance : MonoBehaviour
{
    public UILabel mDistanceLabel;
    public UILabel mChallengeDistanceLabel;
    public UILabel mMoveLabel;

    private GameCarPlayer m_TargetPlayer;

    public void Init(GameCarPlayer TargetPlayer, int ChallengeScore)
    {
        m_TargetPlayer = TargetPlayer;
        mChallengeDistanceLabel.text = ChallengeScore.ToString() + "m";
    }

    private void Update()
    {
        if (m_TargetPlayer == null || m_TargetPlayer.m_IsOver)
        {
            return;
        }

        // Metres are divided by 1000 and rounded to two decimals through decimal. For example,
        // 12367 m shows as 行驶 12.37km.
        mMoveLabel.text = "行驶 "+(float)System.Math.Round((decimal)(m_TargetPlayer.mCurrentMoveDistance / 1000f), 2)+"km";
        // The distance to the next prop is truncated to whole metres, not rounded.
        mDistanceLabel.text = (int)GameSceneTimerManager.Singleton().GetNextPropsToCarDistance(m_TargetPlayer) + "m";
    }
}
