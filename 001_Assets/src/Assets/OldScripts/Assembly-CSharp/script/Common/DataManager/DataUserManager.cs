/*
 * Creates and holds the game's local data and network manager components and tells when their
 * first group has finished initialising. Awake attaches each manager to this GameObject and stores
 * it in m_DataList in the same order as DataType, so the typed getters can fetch an entry by its
 * enum index. GetIsInit and DebugInitInfo poll the first eight entries. ResetData clears every
 * listed entry's init flag. Other code reaches the instance through the static Singleton accessor,
 * which is set in Awake.
 */
using System.Collections.Generic;
using zenvodor.app.scene;
using UnityEngine;


//本地数据
public class DataUserManager : Controller
{
    /// <summary>
    /// Each value is also an index into m_DataList, so the order here must match the AddComponent
    /// order in Awake. Count equals the number of listed managers, which is 28.
    /// </summary>
    public enum DataType
    {
        UserInfo,
        UserInstance,
        UserActivity,
        UserCarPort,
        ItemDataMsg,
        GirlDataMsg,
        TaskDataMsg,
        FriendsDataMsg,
        AchievementDataMsg,
        DriveDataMsg,
        ShopDataMsg,
        GlobalDataMsg,
        FleetDataMsg,
        FleetNetMsg,
        GirlNetMsg,
        TaskNetMsg,
        ItemNetMsg,
        FriendsNetMsg,
        DriveNetMsg,
        ProfileDataMsg,
        ChatDataMsg,
        LotteryDataMsg,
        LotteryNetMsg,
        ActivityDataMsg,
        ActivityNetMsg,
        PayDataMsg,
        ActivityActiveDataMsg,
        TipMsg,
        Count
    }

    //全局公共数据处理
    private List<DataUserBase> m_DataList;
    /// <summary>
    /// Set only by SetUserInfoLoaded and never cleared in this class, including by ResetData.
    /// </summary>
    private bool m_IsUserInfoLoaded;
    
    /// <summary>
    /// Assigned in Awake, so Singleton returns null before that. A later instance's Awake would
    /// replace it.
    /// </summary>
    private static DataUserManager m_Interface;
    /// <summary>
    /// FriendsDataMsg has the value 7, so the init checks cover indices 0 through 7 inclusive.
    /// Those are the eight managers from UserInfo to FriendsDataMsg.
    /// </summary>
    static int m_InitMaxCount = (int)DataType.FriendsDataMsg;
    private int m_IsInitTotalCount = 0;
    /// <summary>
    /// When true, GetIsInit logs each checked manager with its init state.
    /// </summary>
    public bool EnableLog;

    public static DataUserManager Singleton() { return m_Interface; }

    void Awake()
    {
        m_Interface = this;
        m_DataList = new List<DataUserBase>();
        // The insertion order is the contract with DataType. Adding or moving a line here without
        // changing the enum makes the getters cast the wrong component.
        m_DataList.Add(this.gameObject.AddComponent<DataUserInfo>());
        m_DataList.Add(this.gameObject.AddComponent<DataUserInstance>());
        m_DataList.Add(this.gameObject.AddComponent<DataUserActivity>());
        m_DataList.Add(this.gameObject.AddComponent<DataUserCarPort>());
        m_DataList.Add(this.gameObject.AddComponent<ItemDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<CarGirlDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<TaskDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<FriendsDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<AchievementDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<DriveDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<ShopDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<GlobalDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<FleetDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<FleetNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<CarGirlNetManaer>());
        m_DataList.Add(this.gameObject.AddComponent<TaskNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<ItemNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<FriendsNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<DriveNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<ProfileDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<ChatDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<LotteryDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<LotteryNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<ActivityDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<ActivityNetManager>());
        m_DataList.Add(this.gameObject.AddComponent<PayDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<ActivityActiveDataManager>());
        m_DataList.Add(this.gameObject.AddComponent<TipManager>());
        // These three components are attached but not put in m_DataList. They have no getter here,
        // GetIsInit does not count them and ResetData does not reset them.
        this.gameObject.AddComponent<NoticeDataManager>();
        this.gameObject.AddComponent<EmailDataManager>();
        this.gameObject.AddComponent<LoginRewardDataManager>();
    }
    /// <summary>
    /// Recounts from zero on each call and returns true only when all eight checked managers report
    /// init. For example, seven ready gives 7, which is not 8, so the result is false. It must run
    /// after Awake has filled m_DataList.
    /// </summary>
    public bool GetIsInit()
    {
        m_IsInitTotalCount = 0;
        for (int i = 0; i <= m_InitMaxCount; i++)
        {
            DataUserBase tmpDataUserBase = m_DataList[i];
            if (EnableLog)
                LogManager.Log("DataUserBase:" + tmpDataUserBase + " init:" + tmpDataUserBase.GetIsInit());
            m_IsInitTotalCount += tmpDataUserBase.GetIsInit() ? 1 : 0;
        }
        return m_IsInitTotalCount == (m_InitMaxCount + 1);
    }
    /// <summary>
    /// Builds a progress string for the same eight managers as "index:flag|", for example
    /// "0:1|1:0|2:1|…", where 1 means initialised.
    /// </summary>
    public string DebugInitInfo()
    {
        string result = string.Empty;
        for (int i = 0; i <= m_InitMaxCount; i++)
        {
            DataUserBase tmpDataUserBase = m_DataList[i];
            result += i + ":" + (tmpDataUserBase.GetIsInit() ? "1" : "0") + "|";
        }
        return result;
    }
    /// <summary>
    /// Clears the flag on all 28 listed entries, including those past the eight that GetIsInit
    /// checks. It does not touch m_IsUserInfoLoaded or the three unlisted components.
    /// </summary>
    public void ResetData()
    {
        for (int i = 0; i < m_DataList.Count; i++)
            m_DataList[i].SetIsInit(false);
    }
    /// <summary>
    /// Each getter indexes by its enum value and casts with "as", so it yields null if the
    /// component in that slot is not the expected type.
    /// </summary>
    public DataUserInfo GetUserInfo() { return m_DataList[(int)DataType.UserInfo] as DataUserInfo; }
    public DataUserInstance GetUserInstance() { return m_DataList[(int)DataType.UserInstance] as DataUserInstance; }
    public DataUserActivity GetUserActivity() { return m_DataList[(int)DataType.UserActivity] as DataUserActivity; }
    public DataUserCarPort GetUserCarPort() { return m_DataList[(int)DataType.UserCarPort] as DataUserCarPort; }
    public CarGirlDataManager GetGirlDataManager() { return m_DataList[(int)DataType.GirlDataMsg] as CarGirlDataManager; }
    public GlobalDataManager GetGlobalDataManager() { return m_DataList[(int)DataType.GlobalDataMsg] as GlobalDataManager; }
    public ItemDataManager GetItemDataManager() { return m_DataList[(int)DataType.ItemDataMsg] as ItemDataManager; }
    public ShopDataManager GetShopManager() { return m_DataList[(int)DataType.ShopDataMsg] as ShopDataManager; }
    public ChatDataManager GetChatManager() { return m_DataList[(int)DataType.ChatDataMsg] as ChatDataManager; }
    
    public void SetUserInfoLoaded() { m_IsUserInfoLoaded = true; }
    public bool GetIsUserInfoLoaded() { return m_IsUserInfoLoaded; }

    /// <summary>
    /// Returns a fixed label rather than any per-player value.
    /// </summary>
    public override string ToString()
    {
        return "玩家名称";
    }



}
