/// <summary>
/// 一次连续摧毁：从摧毁第一辆车起的一段时间内摧毁的车辆数（GameCarStatistic 记录最佳一次）。
/// </summary>
public class StructDestroyCar
{
    //连续摧毁的计时长度（秒）
    public const float DESTROY_TIME = 10f;

    public int m_DestroyCount = 0;
    /// <summary>
    /// Counts down from DESTROY_TIME; at 0 or below the streak is over.
    /// </summary>
    private float m_Timer = DESTROY_TIME;

    public void AddDestroy()
    {
        // Kills after that are ignored: twenty 0.5 s updates bring the timer to 0.
        if (!GetIsOver())
        {
            m_DestroyCount++;
        }
    }

    public void Update(float DeltaTime)
    {
        m_Timer -= DeltaTime;
    }

    public bool GetIsOver()
    {
        return m_Timer <= 0;
    }
}
