/*
 * Pairs a server achievement element with the stage config to show. The checks compare
 * drawAwardFlag with the config's Progress and progress_count with its TargetValue.
 */
using static zenvodor.protocol.ss2c;

/// <summary>
/// 一类成就的进度：服务器数据Elem，和当前要看的那一阶配置Config
/// (drawAwardFlag为已领取的阶数，配置的Progress为从0起的阶序号)
/// </summary>
public class DataAchievementInfo
{
    public BinAchievementData2C Elem;
    private AchievementConfigInfo m_Config;

    public DataAchievementInfo(BinAchievementData2C elem)
    {
        Elem = elem;
    }

    public uint MainType
    {
        get { return Elem.type; }
    }

    /// <summary> 当前要看的那一阶；没有指定时为下一个要领取的阶 </summary>
    public AchievementConfigInfo Config
    {
        get
        {
            // Without an explicit config the lookup runs on each read, so it follows drawAwardFlag
            // changes; setting null restores this behaviour.
            if (m_Config == null)
                return DataConfigAchievement.Singleton().GetAchievementConfigInfo(Elem.type, Elem.drawAwardFlag);
            return m_Config;
        }
        set { m_Config = value; }
    }

    /// <summary> 这一阶的奖励已领取 </summary>
    public bool IsFinished()
    {
        AchievementConfigInfo config = Config;
        if (config == null)
            return true;
        // For example, drawAwardFlag 2 with Progress 1 is finished, and with Progress 2 it is not.
        // A missing config counts as finished.
        return Elem.drawAwardFlag > config.Progress;
    }

    /// <summary> 这一阶已达成、可以领取 </summary>
    public bool IsCanDraw()
    {
        AchievementConfigInfo config = Config;
        if (config == null || IsFinished())
            return false;
        return Elem.drawAwardFlag == config.Progress && Elem.progress_count >= config.TargetValue;
    }

    /// <summary> 这一阶还在进行中 </summary>
    public bool IsActioning()
    {
        return !IsFinished() && !IsCanDraw();
    }
}
