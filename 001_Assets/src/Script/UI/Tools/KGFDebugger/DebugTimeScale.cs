using UnityEngine;

// Debug panel of the race: when shown, a slider sets the game's time scale and a button lets the
// player's car drive itself.
public class DebugTimeScale : MonoBehaviour
{
    private static DebugTimeScale m_Interface;

    public bool m_IsShow;
    public bool m_AutoDrive;

    public static DebugTimeScale Singleton()
    {
        return m_Interface;
    }

    void Awake()
    {
        m_Interface = this;
    }

    void OnGUI()
    {
        if (!m_IsShow)
            return;
        GUI.Label(new Rect(10, 10, 200, 20), "TimeScale " + Time.timeScale.ToString("0.00"));
        Time.timeScale = GUI.HorizontalSlider(new Rect(10, 30, 200, 20), Time.timeScale, 0f, 4f);
        if (GUI.Button(new Rect(10, 50, 200, 30), m_AutoDrive ? "AutoDrive On" : "AutoDrive Off"))
            m_AutoDrive = !m_AutoDrive;
    }
}
