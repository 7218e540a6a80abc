/*
 * Keeps skid marks in a fixed ring of m_MaxMarks sections. AddSkidMark overwrites the oldest slot
 * and returns its index, which the caller passes back as LastIndex to chain the next point.
 */
using UnityEngine;

/// <summary>
/// 场景里的轮胎印：固定数量的印记点循环使用，每个点记住与上一点相连。
/// </summary>
public class GameCarSkidmarks : MonoBehaviour
{
    class SkidMarkSection
    {
        public Vector3 Pos;
        public Vector3 Normal;
        public float Intensity;
        public int LastIndex;
    }

    /// <summary>
    /// Read only in Awake, so changing it later does not resize the ring.
    /// </summary>
    public int m_MaxMarks = 1024;
    private SkidMarkSection[] m_SkidMarks;
    private int m_MarkIndex = 0;

    void Awake()
    {
        m_SkidMarks = new SkidMarkSection[m_MaxMarks];
        for (int i = 0; i < m_MaxMarks; ++i)
        {
            m_SkidMarks[i] = new SkidMarkSection();
        }
    }

    /// <summary>
    /// 添加一个印记点，返回它的序号（下一次作为 LastIndex 传入，-1 表示新的一段）
    /// </summary>
    public int AddSkidMark(Vector3 Pos, Vector3 Normal, float Intensity, int LastIndex)
    {
        SkidMarkSection tSection = m_SkidMarks[m_MarkIndex];
        tSection.Pos = Pos;
        tSection.Normal = Normal;
        // Intensity is stored clamped to 0..1.
        tSection.Intensity = Mathf.Clamp01(Intensity);
        tSection.LastIndex = LastIndex;
        int tCurrentIndex = m_MarkIndex;
        // With 1024 slots, slot 1023 is followed by 0, so the 1025th mark reuses the first slot
        // even if another mark's LastIndex still points there.
        m_MarkIndex = (m_MarkIndex + 1) % m_MaxMarks;
        return tCurrentIndex;
    }
}
