


/// <summary>
/// Holds one private trigger flag for network-flow controllers. Subclasses read it with IsTrigger
/// and set it with SetIsTrigger, and GetIsRelogin exposes the same flag publicly; the setter and
/// GetIsRelogin each log a line.
/// </summary>
public class NetFlowBase : Controller
{
    private bool m_Trigger;
    //============正常================
    //启动时用户数据标志位

    protected bool m_StartTestUserData;

    protected bool IsTrigger()
    {
        return m_Trigger;
    }

    protected void SetIsTrigger(bool vValue)
    {
        LogManager.Log("SetIsTrigger:" + vValue);
        m_Trigger = vValue;
    }

    public bool GetIsRelogin()
    {
        LogManager.Log("GetIsTrigger:" + m_Trigger);
        return m_Trigger;
    }

}
