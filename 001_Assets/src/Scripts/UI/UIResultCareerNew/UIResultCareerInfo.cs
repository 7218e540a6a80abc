using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;

public class UIResultCareerInfo
{
    /// <summary>
    /// 副本结果信息
    /// </summary>
    public StructResult_Info resultInfo;

    /// <summary>
    /// 赛车信息
    /// </summary>
    public GameCarPlayer m_CarPlayer;

    public GameCarProps m_FirstCar;

    /// <summary>
    /// 结果信息
    /// </summary>
    public RepInstanceResult m_RepResult;
}
