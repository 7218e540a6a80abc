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

    // Starts the server stand-in (on the port that the data's server list names) and builds the scene.
    public static void Build()
    {
        if (Server == null)
        {
            XmlDocument tServerList = new XmlDocument();
            tServerList.LoadXml(((TextAsset)Resources.Load("AppMaster")).text);
            Server = new GameServer();
            Server.Start(int.Parse(((XmlElement)tServerList.SelectSingleNode("AppMaster/Info")).GetAttribute("Server_Port")));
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
        new GameObject("UserDataConfigInfo");
        Main = new GameObject("Main");
        Main.AddComponent<NetSocketClient>();
        Main.AddComponent<NetEventSender>();
        Main.AddComponent<NetEventHandler>();
        Main.AddComponent<NetGameFlow>();
        Main.AddComponent<NetReLoginFlow>();
        Main.AddComponent<NetClient>();
        Main.AddComponent<GameSceneManager>();
        Main.AddComponent<LoadProgressManager>();
        Main.AddComponent<GamePlatformManager>();
        Main.AddComponent<CrashListener>();
        Main.AddComponent<Debug_Crash>();
        Main.AddComponent<DataUserManager>();
        // The scene's other starts stay off; the game's screens reach them through Main.
        Main.AddComponent<MainGreenHand>().enabled = false;
        Main.AddComponent<MainPVP>().enabled = false;
        Main.AddComponent<MainUI>();
    }

    // Finds an active object by name, or by a path of names ending in it ("UILogin/Login").
    public static GameObject Find(string vPath)
    {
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

    // The user's typing into a visible input (or the label that stands for it).
    public static bool Type(string vPath, string vText)
    {
        GameObject tObj = Find(vPath);
        if (tObj == null)
            return false;
        if (tObj.GetComponents<UIInput>().Length > 0)
            tObj.GetComponents<UIInput>()[0].value = vText;
        else if (tObj.GetComponents<UILabel>().Length > 0)
            tObj.GetComponents<UILabel>()[0].text = vText;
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

    private static string PathOf(Transform vTrans)
    {
        return vTrans.parent == null ? vTrans.name : PathOf(vTrans.parent) + "/" + vTrans.name;
    }

    // A screen as the user sees it: each visible screen's name and the texts of its visible labels.
    public static string Print()
    {
        StringBuilder tText = new StringBuilder();
        Transform tScreens = UIManager.Singleton().transform;
        for (int i = 0; i < tScreens.childCount; i++)
        {
            Transform tScreen = tScreens.GetChild(i);
            if (!tScreen.gameObject.activeInHierarchy)
                continue;
            tText.Append("[" + tScreen.name + "]");
            foreach (UILabel tLabel in tScreen.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(tLabel.text))
                    tText.Append(" " + tLabel.name + ": " + tLabel.text + " |");
            tText.AppendLine();
        }
        return tText.ToString();
    }
}
