
/// <summary>
/// 驾驶 (驾照) 相关请求; 客户端未发出任何驾驶请求, 只作为用户数据模块之一挂在 DataUserManager 上
/// </summary>
public class DriveNetManager : DataUserBase
{
    static DriveNetManager m_instance = null;
    public DriveNetManager()
    {
        m_instance = this;
    }

    public static DriveNetManager Instance
    {
        get
        {
            return m_instance;
        }
    }
}
