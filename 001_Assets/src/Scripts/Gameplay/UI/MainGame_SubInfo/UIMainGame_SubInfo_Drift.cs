/*
 * Once Init sets a player, each frame this shows the current drift distance truncated to whole
 * metres, and it does not stop when the player is over.
 */
using UnityEngine;

public class UIMainGame_SubInfo_Drift : Controller
{
    public UILabel mDriftLabel;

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

        mDriftLabel.text = (int)m_TargetPlayer.mCurrentDriftDistance + "m";
    }
}
