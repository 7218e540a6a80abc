
/// <summary>
/// UIClientUpdateInfo, 客户端更新界面的参数: 省流量更新和普通更新的大小 (字节), 更新的状态和方式.
/// </summary>
public class UIClientUpdateInfo
{
    /// <summary>
    /// Stores the four arguments unchanged, with no checks. The fields stay public and writable
    /// afterwards, so a zero or negative size is kept as given.
    /// </summary>
    public UIClientUpdateInfo(long vSaveUpdateSize, long vNormalUpdateSize, TMSelfUpdateState vStatus, TMSelfUpdateMethod vMethod)
    {
        m_SaveUpdateSize = vSaveUpdateSize;
        m_NormalUpdateSize = vNormalUpdateSize;
        m_Status = vStatus;
        m_Method = vMethod;
    }

    public long m_SaveUpdateSize;
    public long m_NormalUpdateSize;
    public TMSelfUpdateState m_Status;
    public TMSelfUpdateMethod m_Method;
}
