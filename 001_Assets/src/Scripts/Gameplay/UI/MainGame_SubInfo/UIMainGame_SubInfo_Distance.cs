/*
 * Once Init sets a player, each frame until that player is over this shows the distance to the
 * next prop, truncated to whole metres.
 */
using UnityEngine;

public class UIMainGame_SubInfo_Distance : MonoBehaviour
{
    public UILabel mDistanceLabel;

    private GameCarPlayer m_TargetPlayer;

    public void Init(GameCarPlayer TargetPlayer)
    {
        m_TargetPlayer = TargetPlayer;
    }

    private void Update()
    {
        if (m_TargetPlayer == null || m_TargetPlayer.m_IsOver)
        {
            return;
        }

        mDistanceLabel.text = (int)GameSceneTimerManager.Singleton().GetNextPropsToCarDistance(m_TargetPlayer) + "m";
    }
}
