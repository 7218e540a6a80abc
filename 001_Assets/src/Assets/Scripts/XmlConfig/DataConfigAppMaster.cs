/*
 * Reads the single AppMaster row, pushes its server address into GlobalValueManager, and checks
 * client version strings against the row's minimums. Versions are compared segment by segment on
 * their dot-separated numbers. UpdateClientByYW opens the row's update URL. The checks and URL
 * helpers dereference m_Info, so they need a finished read and fail after Purge.
 */
using System.Xml;
using UnityEngine;

public class DataConfigAppMaster : DataConfigBase
{
    private static DataConfigAppMaster m_Instance;
    public DataConfigAppMasterInfo m_Info;

    public static DataConfigAppMaster Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigAppMaster>();
        }

        return m_Instance;
    }

    public override void OnReadNode(XmlDocument xmlDoc)
    {
        // Only the root's first child is used; any further rows are ignored.
        XmlElement xe = xmlDoc.SelectSingleNode("AppMaster").FirstChild as XmlElement;
        m_Info = new DataConfigAppMasterInfo(xe);
        //服务器地址
        if (!string.IsNullOrEmpty(m_Info.Server_IP))
        {
            // The port is set only together with a non-empty IP; otherwise both keep their earlier
            // values.
            GlobalValueManager.SetIP(m_Info.Server_IP);
            GlobalValueManager.SetPort(m_Info.Server_Port);
        }
    }

    /// <summary> 登录前验证客户端版本：不低于登录所需的最低版本 </summary>
    public bool ValidateClientBeforeLogin(string vClientVersion)
    {
        // Equal versions pass, since the test is >= 0.
        return CompareVersion(vClientVersion, m_Info.LoginClientVersion) >= 0;
    }

    /// <summary> 验证客户端版本：不低于当前要求的最低版本 </summary>
    public bool ValidateClient(string vClientVersion)
    {
        return CompareVersion(vClientVersion, m_Info.MinClientVersion) >= 0;
    }

    public string UpdateURL()
    {
        return m_Info.UpdateURL;
    }

    public void UpdateClientByYW()
    {
        Application.OpenURL(UpdateURL());
    }

    /// <summary> 按"."分段逐段比较数字 </summary>
    private int CompareVersion(string vLeft, string vRight)
    {
        string[] left = vLeft.Split('.');
        string[] right = vRight.Split('.');
        // Runs to the longer list and treats missing segments as 0. So "1.2" equals "1.2.0",
        // "1.10" is higher than "1.9", and "1.2.3" against "1.3" returns -1 at the second segment.
        // A non-numeric segment makes int.Parse throw.
        for (int i = 0; i < left.Length || i < right.Length; i++)
        {
            int l = i < left.Length ? int.Parse(left[i]) : 0;
            int r = i < right.Length ? int.Parse(right[i]) : 0;
            if (l != r)
                return l < r ? -1 : 1;
        }
        return 0;
    }

    public override void Purge()
    {
        m_Info = null;
    }
}
