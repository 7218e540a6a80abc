/*
 * Registers with LapManager in Start. The trigger lights up when an object on layer "Player"
 * enters and LapManager reports the previous trigger active. LapManager reads the flag and clears
 * it through the two methods below.
 */
using UnityEngine;

/// <summary>
/// 计圈触发器：玩家按顺序经过时点亮，LapManager 在全部点亮时计一圈。
/// </summary>
public class TriggerEnter : MonoBehaviour
{
    private bool m_PlayerActive = false;

    void Start()
    {
        LapManager.Singleton().AddItem(this);
    }

    void OnTriggerEnter(Collider other)
    {
        // The layer is compared by its name, so renaming the "Player" layer stops all lighting.
        if (LayerMask.LayerToName(other.gameObject.layer) == "Player" && LapManager.Singleton().GetIsPrePlayerTriggerActive(this))
        {
            m_PlayerActive = true;
        }
    }

    public bool GetPlayerActive()
    {
        return m_PlayerActive;
    }

    public void ResetPlayerActive()
    {
        m_PlayerActive = false;
    }
}
