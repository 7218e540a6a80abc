using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

// Does Unity's part for the game's one scene: the root objects that the game's code finds by name,
// with the game's own components on them.
public static class GameScene
{
    public static GameObject Main;
    public static GameServer Server;
    public static PortalServer Portal;

    // The scene's channel setting (GamePlatformManager.m_Channel, the Player's --platform): empty for the game's own
    // account login, else one of 360, Amigo, Anzhi, Baidu, Belravel, Coolpad, Huawei, Lenovo, Oppo, PP, Tencent, UC,
    // Vivo, WDJ, Xiaomi, iOS. A channel's package runs on the phone (Android; iOS on the iPhone).
    public static string Channel = string.Empty;

    // The Player's --auto for the races started from the screens: the scene's own switch for it, MainUI's
    // mIsAutoDriveInPVP (the online and relay start screens set it on their level), and for the other start screens
    // PlayerAutoDrive below; the player's car is then driven by the game's AI along the path, as --race --auto's is.
    public static bool AutoDrive;

    // Starts the server stand-in (on the port that the data's server list names) and builds the scene.
    public static void Build()
    {
        if (Server == null)
        {
            XmlDocument tServerList = new XmlDocument();
            tServerList.LoadXml(((TextAsset)Resources.Load("AppMaster")).text);
            Server = new GameServer();
            Server.Start(int.Parse(((XmlElement)tServerList.SelectSingleNode("AppMaster/Info")).GetAttribute("Server_Port")));
            Portal = new PortalServer();
            Portal.Start(Server.Port);
        }
        EngineLoop.Reset();
        Controller.ClearAllEvent();
        GameObject tFramework = new GameObject("Framework");
        GameObject tRoot = new GameObject("UIRoot");
        tRoot.transform.parent = tFramework.transform;
        GameObject tCamera = new GameObject("UICamera_0");
        tCamera.transform.parent = tRoot.transform;
        tCamera.AddComponent<Camera>();
        tCamera.AddComponent<UICamera>();
        tCamera.AddComponent<UIManager>();
        tCamera.tag = "Audio";    // the scene's listener, which a pursue race turns off for its race camera's own
        tCamera.AddComponent<AudioListener>();
        new GameObject("UserDataConfigInfo");
        Main = new GameObject("Main");
        bool tChannel = !string.IsNullOrEmpty(Channel);
        EngineLoop.Platform = !tChannel ? RuntimePlatform.WindowsPlayer : Channel == "iOS" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
        if (tChannel)
            Main.SetActive(false);    // as in a scene: the fields are set before Awake
        Main.AddComponent<NetSocketClient>();
        Main.AddComponent<NetEventSender>();
        Main.AddComponent<NetEventHandler>();
        Main.AddComponent<NetGameFlow>();
        Main.AddComponent<NetReLoginFlow>();
        Main.AddComponent<NetClient>();
        Main.AddComponent<GameSceneManager>();
        Main.AddComponent<LoadProgressManager>();
        GamePlatformManager tPlatform = Main.AddComponent<GamePlatformManager>();
        if (tChannel)
        {
            tPlatform.m_Channel = Channel;
            tPlatform.m_Platform = Channel == "Tencent" ? Platform.Tencent : Platform.ThirdParty;
            BuildChannelReceivers();
        }
        Main.AddComponent<IxvoNoThirdParty>().mPortalURL = Portal.URL;
        if (Channel != "Tencent")
            Main.AddComponent<TencentUserDataMgr>();    // the statistics name the user by its (empty) Tencent login
        Main.AddComponent<CrashListener>();
        Main.AddComponent<Debug_Crash>();
        Main.AddComponent<DataUserManager>();
        UIGuideManager.Singleton();     // the guides' box and text (UIGuide) are in the scene from its start
        // The scene's other starts stay off; the game's screens reach them through Main.
        BuildGreenHand(Main.AddComponent<MainGreenHand>()).enabled = false;
        Main.AddComponent<MainPVP>().enabled = false;
        Main.AddComponent<MainUI>().mIsAutoDriveInPVP = AutoDrive;
        if (AutoDrive)
            Main.AddComponent<PlayerAutoDrive>();
        if (tChannel)
        {
            Main.SetActive(true);
            PlatformsPortalBase tPortal = (PlatformsPortalBase)Object.FindObjectOfType(typeof(PlatformsPortalBase));
            if (tPortal != null)
                tPortal.mURL = Portal.URL;
        }
    }

    // The tutorial level's fields as the scene sets them: level 2000001 (the one UIGameResult_GreenHand reads) on its map
    // Map_GreenHand (Map_01 with the tutorial's steps), one lap, the player's car 1001 alone, no AI.
    private static MainGreenHand BuildGreenHand(MainGreenHand vGreenHand)
    {
        vGreenHand.mCarInfo = new TmpMainGameCarInfo[] { new TmpMainGameCarInfo { CarID = 1001, CarMainUnit = new int[0], CarSubUnit = new int[0] } };
        vGreenHand.ModelID = new int[0];
        vGreenHand.MainType = EGameMainType.GreenHand;
        vGreenHand.SubType = EGameRuleType.None;
        vGreenHand.MapID = "Map_GreenHand";
        vGreenHand.LevelID = 2000001;
        vGreenHand.LimitLap = 1;
        vGreenHand.LimitTime = 600;
        return vGreenHand;
    }

    // The channel SDK's objects of the scene: the Java side calls back to them by name (UnitySendMessage).
    private static void BuildChannelReceivers()
    {
        switch (Channel)
        {
            case "360":
                new GameObject("SDK360JavaMsgReceiver").AddComponent<SDK360JavaMsgReceiver>();
                new GameObject("SDK360Manager").AddComponent<SDK360Manager>();
                break;
            case "Belravel":
                new GameObject("SDKBelravelJavaMsgReceiver").AddComponent<SDKBelravelJavaMsgReceiver>();
                new GameObject("SDKBelravelManager").AddComponent<SDKBelravelManager>();
                break;
            case "Tencent":
                GameObject tTencent = new GameObject("TencentPlatform");
                tTencent.AddComponent<TencentPlatform>();
                tTencent.AddComponent<TencentUserDataMgr>();
                tTencent.AddComponent<TencentPayMgr>();
                tTencent.AddComponent<TencentUpdateApkMgr>();
                break;
            case "PP":
                new GameObject("PPHelper").AddComponent<PPHelper>();
                break;
            case "iOS":
                // the StoreKit plugin answers its purchases to this object (IOSStoreKitUtil.initAppStore)
                new GameObject("AppStoreKit").AddComponent<PlatformsPortal_iOS>();
                break;
            default:
                GameObject tManager = new GameObject("SDK" + Channel + "Manager");
                tManager.AddComponent(System.Type.GetType("SDK" + Channel + "Manager, Assembly-CSharp"));
                break;
        }
    }

    // The scene that starts a race directly: Main holds MainGame instead of MainUI (which has not started yet), with
    // its fields set as a race scene sets them (the player's car, the level, its map, the AI, the lap and time limits;
    // AutoDrive lets the game's own AI drive the player's car).
    public static MainGame BuildRace(int vLevelID, EGameMainType vMainType, int vLaps, float vTime, int vAICount, bool vAutoDrive)
    {
        return BuildRace(vLevelID, vMainType, vLaps, vTime, vAICount, vAutoDrive, null, null);
    }

    // With an account: the game starts as usual and the user logs in first (a new account gets a character named
    // after it), so the race's result goes to the server for that character; MainGame then starts the race.
    public static MainGame BuildRace(int vLevelID, EGameMainType vMainType, int vLaps, float vTime, int vAICount, bool vAutoDrive,
        string vAccount, string vPassword)
    {
        Build();
        if (vAccount == null)
            Object.DestroyImmediate(Main.GetComponent<MainUI>());
        else
            LogIn(vAccount, vPassword);
        MainGame tGame = Main.AddComponent<MainGame>();
        tGame.MainType = vMainType;
        tGame.SubType = LevelRule(vLevelID);
        tGame.MapID = LevelMap(vLevelID);
        tGame.LevelID = vLevelID;
        tGame.mCarInfo = new TmpMainGameCarInfo[] { new TmpMainGameCarInfo { CarID = 1001, CarMainUnit = new int[0], CarSubUnit = new int[0] } };
        tGame.ModelID = new int[0];
        tGame.LimitLap = vLaps;
        tGame.LimitTime = vTime;
        tGame.LimitBossHP = -1;
        tGame.ActiveAI = vAICount > 0;
        tGame.AICount = vAICount;
        tGame.AutoDrive = vAutoDrive;
        tGame.IsLocal = true;
        return tGame;
    }

    // The map that the level's data (Resources/Instance.xml) names, as the race start screens send it; Map_01 for a
    // level that is not there.
    private static string LevelMap(int vLevelID)
    {
        XmlDocument tLevels = new XmlDocument();
        tLevels.Load(System.IO.Path.Combine(Resources.Folder, "Instance.xml"));
        XmlElement tLevel = (XmlElement)tLevels.SelectSingleNode("Instance/Instance[@ID='" + vLevelID + "']");
        return tLevel != null ? tLevel.GetAttribute("MapPrefab") : "Map_01";
    }

    // The rule that the level's data names (its ExType, as MainGame's GetLevelSendInfo reads it: classic pursue 13),
    // None for a level without one.
    private static EGameRuleType LevelRule(int vLevelID)
    {
        XmlDocument tLevels = new XmlDocument();
        tLevels.Load(System.IO.Path.Combine(Resources.Folder, "Instance.xml"));
        XmlElement tLevel = (XmlElement)tLevels.SelectSingleNode("Instance/Instance[@ID='" + vLevelID + "']");
        int tRule = tLevel != null ? int.Parse(tLevel.GetAttribute("ExType")) : 0;
        return System.Enum.IsDefined(typeof(EGameRuleType), tRule) ? (EGameRuleType)tRule : EGameRuleType.None;
    }

    // The user's login on the login screen, as tests/Play.cs does it: through the loading screen, the account and
    // password (the tutorial unticked), and for a new account the character's name.
    private static void LogIn(string vAccount, string vPassword)
    {
        EngineLoop.RunFor(8);
        if (Find("m_GreenHandCheckBox").GetComponent<UIToggle>().value)
            Click("m_GreenHandCheckBox");    // no tutorial race first
        Type("m_Account", vAccount);
        Type("m_Password", vPassword);
        Click("UILogin_Login");
        EngineLoop.RunFor(2);
        if (Find("UICreateCharacter_Create") != null)
        {
            Type("m_NameInput", vAccount);
            Click("UICreateCharacter_Create");
            EngineLoop.RunFor(2);
        }
        // the screens that the login leaves up (the main interface, a new character's tutorial choice) are put away,
        // as the screens that lead to a race do
        foreach (string tScreen in new string[] { "UIMainInterface", "UIChooseControl" })
            UIManager.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, tScreen);
    }

    // Finds an active object by name, or by a path of names ending in it ("UILogin/Login").
    // "name#n": the n-th (from 1) of the active objects of that name (copies of one template share their name).
    public static GameObject Find(string vPath)
    {
        int tAt = vPath.LastIndexOf('#');
        int tNth;
        if (tAt > 0 && int.TryParse(vPath.Substring(tAt + 1), out tNth))
        {
            List<GameObject> tAll = new List<GameObject>();
            foreach (GameObject tRoot in EngineLoop.RootObjects)
                FindAll(tRoot.transform, vPath.Substring(0, tAt), tAll);
            return tNth >= 1 && tNth <= tAll.Count ? tAll[tNth - 1] : null;
        }
        foreach (GameObject tRoot in EngineLoop.RootObjects)
        {
            GameObject tFound = Find(tRoot.transform, vPath);
            if (tFound != null)
                return tFound;
        }
        return null;
    }

    // The user's click on a visible object, as NGUI delivers it.
    public static bool Click(string vPath)
    {
        GameObject tObj = Find(vPath);
        return tObj != null && UICamera.Click(tObj);
    }

    // The user's typing into a visible input (or the label that stands for it), or dragging a slider to a value.
    public static bool Type(string vPath, string vText)
    {
        GameObject tObj = Find(vPath);
        if (tObj == null)
            return false;
        if (tObj.GetComponents<UIInput>().Length > 0)
            tObj.GetComponents<UIInput>()[0].value = vText;
        else if (tObj.GetComponents<UILabel>().Length > 0)
            tObj.GetComponents<UILabel>()[0].text = vText;
        else if (tObj.GetComponents<UISlider>().Length > 0)
            tObj.GetComponents<UISlider>()[0].value = float.Parse(vText, System.Globalization.CultureInfo.InvariantCulture);
        else
            return false;
        return true;
    }

    private static GameObject Find(Transform vTrans, string vPath)
    {
        if (!vTrans.gameObject.activeInHierarchy)
            return null;
        if (vTrans.name == vPath || (vPath.EndsWith("/" + vTrans.name) && PathOf(vTrans).EndsWith(vPath)))
            return vTrans.gameObject;
        for (int i = 0; i < vTrans.childCount; i++)
        {
            GameObject tFound = Find(vTrans.GetChild(i), vPath);
            if (tFound != null)
                return tFound;
        }
        return null;
    }

    private static void FindAll(Transform vTrans, string vPath, List<GameObject> vFound)
    {
        if (!vTrans.gameObject.activeInHierarchy)
            return;
        if (vTrans.name == vPath || (vPath.EndsWith("/" + vTrans.name) && PathOf(vTrans).EndsWith(vPath)))
            vFound.Add(vTrans.gameObject);
        for (int i = 0; i < vTrans.childCount; i++)
            FindAll(vTrans.GetChild(i), vPath, vFound);
    }

    private static string PathOf(Transform vTrans)
    {
        return vTrans.parent == null ? vTrans.name : PathOf(vTrans.parent) + "/" + vTrans.name;
    }

    // A screen as the user sees it: each visible screen's name and the texts of its visible labels, and a shown guide's
    // text box (on the guides' own root, UIGuide) as a screen of that name.
    public static string Print()
    {
        StringBuilder tText = new StringBuilder();
        Transform tScreens = UIManager.Singleton().transform;
        for (int i = 0; i < tScreens.childCount; i++)
            Print(tText, tScreens.GetChild(i).name, tScreens.GetChild(i));
        Print(tText, "UIGuide", UIGuideManager.Singleton().m_guideTxt.transform);
        return tText.ToString();
    }

    private static void Print(StringBuilder vText, string vName, Transform vScreen)
    {
        if (!vScreen.gameObject.activeInHierarchy)
            return;
        vText.Append("[" + vName + "]");
        foreach (UILabel tLabel in vScreen.GetComponentsInChildren<UILabel>())
            if (!string.IsNullOrEmpty(tLabel.text))
                vText.Append(" " + tLabel.name + ": " + tLabel.text + " |");
        vText.AppendLine();
    }
}

// The Player's --auto: each level that a screen hands to the game scene (EVENT_FIGHT_INIT_LEVEL, after the
// GameSceneManager has taken it and before its scene reads it) gets IsAutoDrive, as MainGame sets it for --race --auto.
public class PlayerAutoDrive : Controller
{
    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, OnHandleInitLevel);
    }

    object OnHandleInitLevel(object pSender)
    {
        DataLevelSendInfo tLevel = pSender as DataLevelSendInfo;
        if (tLevel != null)
            tLevel.IsAutoDrive = true;
        return null;
    }
}
