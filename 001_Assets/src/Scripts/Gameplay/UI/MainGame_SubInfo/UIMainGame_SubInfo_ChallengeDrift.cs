/*
 * Init writes the target score once, in metres. After that, each frame the label shows the
 * player's current drift distance truncated to whole metres, and it does not stop when the player
 * is over.
 */
using UnityEngine;

public class UIMainGame_SubInfo_ChallengeDrift : Controller
{
    public UILabel mDriftLabel;

    private GameCarPlayer m_TargetPlayer;
    public UILabel mChallengeDistanceLabel;

    public void Init(GameCarPlayer TargetPlayer, int ChallengeScore)
    {
        m_TargetPlayer = TargetPlayer;
        mChallengeDistanceLabel.text = ChallengeScore.ToString() + "m";
    }

    private void Update()
    {
        if (m_TargetPlayer == null)
        {
            return;
        }

        mDriftLabel.text = (int)m_TargetPlayer.mCurrentDriftDistance + "m";
    }
}
