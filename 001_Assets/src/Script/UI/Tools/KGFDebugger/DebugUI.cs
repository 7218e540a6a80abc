using UnityEngine;

/// <summary>
/// DebugUI, 调试按钮: ShowDebugButton 为真时显示 (调试界面的 showLog / hideLog).
/// </summary>
public class DebugUI : MonoBehaviour
{
    public static bool ShowDebugButton = false;

    public GameObject m_DebugButton;

    void Update()
    {
        if (m_DebugButton.activeSelf != ShowDebugButton)
        {
            m_DebugButton.SetActive(ShowDebugButton);
        }
    }
}
