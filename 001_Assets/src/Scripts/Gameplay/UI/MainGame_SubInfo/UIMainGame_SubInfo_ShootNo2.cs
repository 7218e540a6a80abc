/*
 * Once Init sets a player, each frame this shows a weighted count of No2 uses.
 */
using UnityEngine;

public class UIMainGame_SubInfo_ShootNo2 : MonoBehaviour
{
    public UILabel mNo2ScoreLabel;

    private GameCarPlayer m_TargetPlayer;
    public void Init(GameCarPlayer TargetPlayer)
    {
        m_TargetPlayer = TargetPlayer;
    }

    private void Update()
    {
        if (m_TargetPlayer == null)
        {
            return;
        }

        // Levels 1, 2 and 3 count 1, 2 and 3 each. For example, counts of 4, 2 and 1 give 11 次.
        mNo2ScoreLabel.text = m_TargetPlayer.mCurrentNo2Times_1 + m_TargetPlayer.mCurrentNo2Times_2 * 2 + m_TargetPlayer.mCurrentNo2Times_3 * 3 + " 次";
    }
}
