/*
 * Provides a debug panel that reads the text typed into a label and either sends it to the server
 * unchanged as a debug command, or runs it locally as a comma-separated command whose first token
 * picks an action. Local actions raise game events, show or hide two debugger overlays, build
 * protocol requests such as item creation or a system-time change, or flip static debug flags. The
 * overlays are created lazily on first use under the object found in Start. A scroll view lists
 * one cell per UnitModType value, and clicking a cell sends a "mod,<type>,<value>" command.
 * Shortcut buttons build the same "mod" commands from the number in the label, each with its own
 * default.
 */
using System;
using zenvodor.app.unit;
using zenvodor.app.scene;
using zenvodor.app.team;
using zenvodor.app.item;
using static zenvodor.protocol.c2ss;
using System.Text;
using UnityEngine;

public class UIDebug : UIBase
{

    public YWScrollView m_YWScrollView;

    public GameObject m_CellItem;

    public UILabel m_DebugLabel;

    /// <summary>
    /// Each cell index is cast straight to UnitModType, so a count of 76 shows the mod types
    /// numbered 0 to 75.
    /// </summary>
    public int m_CellCount = 76;

    /// <summary>
    /// Set in Start by looking up the "Framework" object; both overlays are attached under it, so
    /// they can only be created correctly after Start has run.
    /// </summary>
    [HideInInspector]
    public GameObject m_Root;

    // KGF
    public GameObject m_KGFDebuggerRes;

    GameObject _KGFDebugger;

    /// <summary>
    /// Creates the overlay from m_KGFDebuggerRes on first access and reuses it afterwards; Unity's
    /// null check also treats a destroyed instance as null, so a destroyed overlay is created again
    /// on the next access.
    /// </summary>
    public GameObject m_KGFDebugger
    {
        get
        {
            if (_KGFDebugger == null)
            {
                _KGFDebugger = Instantiate(m_KGFDebuggerRes) as GameObject;
                _KGFDebugger.AttachToFatherWithRestore(m_Root);
            }
            return _KGFDebugger;
        }
    }

    // Mem
    public GameObject m_MemDebuggerRes;

    GameObject _MemDebugger;

    /// <summary>
    /// Same lazy pattern as m_KGFDebugger, using m_MemDebuggerRes.
    /// </summary>
    public GameObject m_MemDebugger
    {
        get
        {
            if (_MemDebugger == null)
            {
                _MemDebugger = Instantiate(m_MemDebuggerRes) as GameObject;
                _MemDebugger.AttachToFatherWithRestore(m_Root);
            }
            return _MemDebugger;
        }
    }


    string GetText()
    {
        // Trimming lets input such as " showMem " still match its command keyword.
        return m_DebugLabel.text.Trim();
    }
    void Start()
    {
        m_Root = GameObject.Find("Framework");
        // Registers this component as the scroll view's delegate.
        m_YWScrollView.m_Delegate = this;
    }

    void OnEnable()
    {
        InitButtonMessage(transform);
    }

    public void OnSubmitButtonClicked()
    {

        LogManager.Log("OnSubmitButtonClicked");
        // The whole trimmed text goes to the server as it is, without being split or checked here.
        sendServerCommand(GetText());
    }

    public void OnLocalButtonClicked()
    {
        LogManager.Log("OnLocalButtonClicked");

        string command = GetText();

        // commands[0] is the keyword and the later tokens are its arguments, e.g. "item,1001,3".
        // Only changeTime guards its arguments, so in the other cases a missing argument throws an
        // out-of-range exception and a non-numeric one throws a format exception.
        string[] commands = command.Split(',');

        string title = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_title;
        string desc = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_desc;
        string shareurl = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_shareUrl;
        string imgurl = DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_imgUrl;
        // Packed in the order title, description, share URL, image URL for the two invite events
        // below.
        string[] param = { title, desc, shareurl, imgurl };

        switch (commands[0])
        {
            case "iqf":
                SendEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_FRIEND, param);
                break;
            case "iqz":
                SendEvent(GameEvent.EventTencent.Event_Tencent_INVITE_TO_ZONE, param);
                break;
            case "cq":
                // For example, "cq,0.8" sets the big-picture share quality to 0.8. float.Parse
                // uses the current culture's decimal separator.
                DataConfigAppMaster.Singleton().m_Info.Tecncent_Share_Big_Pic_Quality = float.Parse(commands[1]);
                break;
            case "iwm":
                break;
            case "testText":
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo(Localization.Get("COMMON_CANCEL"), 3f));
                break;
            case "testTip":
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("tilte", "message", new string[] { "OK" }));
                break;
            case "disconnect":
                SendEvent(GameEvent.WebEvent.EVENT_WEB_REQUEST_DISCONNECT);
                break;
            case "time":
                LogManager.Log("realtimeSinceStartup:" + Time.realtimeSinceStartup);
                break;
            case "item":
                // For example, "item,1001,3" requests 3 items of type 1001 in the bag group.
                var itemType = uint.Parse(commands[1]);
                var itemCount = uint.Parse(commands[2]);
                var req = new ItemCreate();
                req.group = (ItemGroupID.BAG);
                req.index = 255;
                req.count = itemCount;
                req.item_type = itemType;
                SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_CREATE,req);
                break;
            case "showMem":
                m_MemDebugger.gameObject.SetActive(true);
                break;
            case "hideMem":
                m_MemDebugger.gameObject.SetActive(false);
                break;
            case "showDebug":
                m_KGFDebugger.gameObject.SetActive(true);
                break;
            case "hideDebug":
                m_KGFDebugger.gameObject.SetActive(false);
                break;
            case "showLog":
                DebugUI.ShowDebugButton = true;
                break;
            case "hideLog":
                DebugUI.ShowDebugButton = false;
                break;
            case "changeTime":
                // Each time field is parsed separately, so a missing or bad token leaves only that
                // field at its default and the request is still sent. For example,
                // "changeTime,2030,6" sets just the year and month. Only a failure on the seconds
                // field is logged.
                var reqTime = new ReqChangeWinSysTime();
                try
                {
                    reqTime.year = ushort.Parse(commands[1]);
                }
                catch (Exception)
                {
                }

                try
                {
                    reqTime.month = ushort.Parse(commands[2]);
                }
                catch (Exception)
                {
                }
                try
                {
                    reqTime.day = ushort.Parse(commands[3]);
                }
                catch (Exception)
                {
                }
                try
                {
                    reqTime.hour = ushort.Parse(commands[4]);
                }
                catch (Exception)
                {
                }

                try
                {
                    reqTime.minute = ushort.Parse(commands[5]);
                }
                catch (Exception)
                {
                }

                try
                {
                    reqTime.second = ushort.Parse(commands[6]);
                }
                catch (Exception ex)
                {
                    LogManager.Log(ex + "index:" + 6);
                }
                SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANGE_WINDOWS_SYS_TIME,reqTime);
                break;
            case "cleanHash":
                IxvoNo_Base.CleanPlayerInfo();
                break;
            case "levelUp":
                break;
            case "showTimeScale":
                DebugTimeScale.Singleton().m_IsShow = true;
                break;
            case "hideTimeScale":
                DebugTimeScale.Singleton().m_IsShow = false;
                break;
            case "logout":
                SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_Logout);
                break;
            case "showUserId":
                LogManager.Log("userId:" + DataUserManager.Singleton().GetUserInfo().ID);
                break;
            case "reqTencent":
                // One id per token after the keyword, so "reqTencent,11,22" gives {11, 22}, and a
                // bare keyword passes an empty array.
                uint[] friendsId = new uint[commands.Length - 1];
                for (int i = 0; i < friendsId.Length; i++)
                {
                    friendsId[i] = uint.Parse(commands[i + 1]);
                }
                IxvoNoThirdParty.Singleton().ReqFriendsInfoDetail(ReqFriendsInfoDetailType.NAME_TITLE_ICON, friendsId);
                break;
            case "buy":
                // The integer index is sent as it is with the pay request event.
                int index = int.Parse(commands[1]);
                SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_Pay, index);
                break;
            case "switcht":
                TencentPlatform.Singleton().SwitchUser(true);
                break;
            case "switchf":
                TencentPlatform.Singleton().SwitchUser(false);
                break;
            default:
                LogManager.Log("unhandle commond");
                break;
        }
    }

    public void OnClickMaskBg()
    {
        // Asks the UI system to hide this panel, identified by its GameObject name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    /// <summary>
    /// Static, so the submit button, the cell clicks and the shortcut buttons all share it.
    /// content_len counts the UTF-8 bytes plus one for a trailing zero byte, e.g. "mod,1,5" is 7
    /// bytes, so content_len is 8. req.content must already be allocated by the request type.
    /// </summary>
    static void sendServerCommand(string serverCommand)
    {
        LogManager.Log(serverCommand);
        zenvodor.protocol.c2ss.DebugCommand req = new zenvodor.protocol.c2ss.DebugCommand();
        byte[] bts = Encoding.UTF8.GetBytes(serverCommand);
        req.content_len = (ushort)(bts.Length + 1);
        // Copies exactly the encoded bytes, that is, content_len minus the terminator.
        Array.Copy(bts, req.content, req.content_len - 1);
        req.content[req.content_len] = Convert.ToByte('\0');
        Facade.Singleton().SendEvent(GameEvent.WebEvent.kMSGIDX_DEBUG_COMMAND,req);
    }

    public void OnHandleCleanHash()
    {
        LogManager.Log("OnHandleCleanHash");
        IxvoNo_Base.CleanPlayerInfo();
    }

    /// <summary>
    /// Reuses the cell it is given, or creates one from m_CellItem, then labels it with the mod
    /// type at this index. For example, index 3 shows the name of (UnitModType)3 and the text "3".
    /// </summary>
    private GameObject CellGameObject(GameObject vGameObject, int vIndex)
    {
        GameObject lGameObject = vGameObject;
        if (lGameObject == null)
        {
            lGameObject = Instantiate(m_CellItem) as GameObject;
        }
        UIDebugCellItem uiLD = lGameObject.GetComponent<UIDebugCellItem>();
        if (uiLD != null)
        {
            uiLD.Set((UnitModType)vIndex);
        }
        return lGameObject;
    }

    int CellCount()
    {
        return m_CellCount;
    }

    /// <summary>
    /// Builds the command from the cell's numeric key label and the shared UIDebugCellItem.VALUE,
    /// e.g. key 3 with VALUE 5000 sends "mod,3,5000". It returns true whether or not the cell has
    /// the component.
    /// </summary>
    bool CellClickedAtIndex(GameObject vCellObject, int vIndex)
    {
        UIDebugCellItem uiLD = vCellObject.GetComponent<UIDebugCellItem>();

        if (uiLD != null)
        {
            sendServerCommand("mod," + uiLD.m_KeyIntLabel.text.ToString() + "," + UIDebugCellItem.VALUE.ToString());
        }
        return true;
    }

    void Update()
    {

    }

    public void OnClickTestTask()
    {
        TaskDataManager.TaskTest = true;
    }

    public void OnClickTestAchievement()
    {
        AchievementDataManager.AchievementTest = true;
    }
    public void OnChangeGold()
    {
        // Empty, non-numeric or zero input falls back to 10000000, so a blank label sends
        // "mod,<GOLD as int>,10000000".
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        if (num == 0 || !success) num = 10000000;
        string server_cmd = "mod," + ((int)(UnitModType.GOLD)) + "," + num;
        sendServerCommand(server_cmd);
    }
    public void OnChangeMoney()
    {
        // Same parsing and default as OnChangeGold, but for the MONEY mod type.
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        if (num == 0 || !success) num = 10000000;
        string server_cmd = "mod," + ((int)(UnitModType.MONEY)) + "," + num;
        sendServerCommand(server_cmd);
    }
    /// <summary>
    /// 添加给予玩家的ID,会对该玩家进行喜欢的动作
    /// </summary>
    public void OnAddFriend()
    {
        // Non-numeric input puts a prompt into the label and sends nothing. Unlike the gold and
        // money buttons, there is no default here and 0 is accepted.
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        if (!success)
        {
            m_DebugLabel.text = "please input friend ID";
            return;
        }
        FriendsDataManager.Instance.ReqCarePlayer(uint.Parse(m_DebugLabel.text),1,true);
    }

    public void OnDelFriend()
    {
        // Same input check as OnAddFriend before the cancel request is sent.
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        if (!success)
        {
            m_DebugLabel.text = "please input friend ID";
            return;
        }
        FriendsDataManager.Instance.ReqCancelCarePlayer(uint.Parse(m_DebugLabel.text),true);
    }

    public void OnAddCup()
    {
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        // Defaults to 100 when the input is empty, invalid or 0.
        if (num == 0 || !success) num = 100;
        string server_cmd = "mod," + ((int)(UnitModType.Cup)) + "," + num;
        sendServerCommand(server_cmd);
    }
    public void OnAddVipLv()
    {
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        // Defaults to 1 VIP point when the input is empty, invalid or 0.
        if (num == 0 || !success) num = 1;
        string server_cmd = "mod," + ((int)(UnitModType.VIPPoint)) + "," + num;
        sendServerCommand(server_cmd);
    }
    public void OnRecharge()
    {
        uint num = 0;
        bool success = uint.TryParse(m_DebugLabel.text, out num);
        // Defaults to a recharge count of 100 when the input is empty, invalid or 0.
        if (num == 0 || !success) num = 100;
        string server_cmd = "mod," + ((int)(UnitModType.RECHARGE_COUNT)) + "," + num;
        sendServerCommand(server_cmd);
    }
}

/// <summary>
/// UIDebugCellItem
/// </summary>
public class UIDebugCellItem : MonoBehaviour
{
    /// <summary>
    /// 属性Key
    /// </summary>
    public UILabel m_KeyLabel;

    /// <summary>
    /// Holds the mod type as an integer string; CellClickedAtIndex reads it back to build the "mod"
    /// command.
    /// </summary>
    public UILabel m_KeyIntLabel;

    /// <summary>
    /// 属性新值
    /// </summary>
    public UILabel m_ValueLabel;

    /// <summary>
    /// Static and shared by every cell, and read at click time by CellClickedAtIndex, so changing
    /// it affects every later cell command. Start only shows it.
    /// </summary>
    public static int VALUE = 5000;

    void Start()
    {
        m_ValueLabel.text = VALUE.ToString();
    }

    public void Set(UnitModType vUnitModType)
    {
        m_KeyLabel.text = vUnitModType.ToString();
        m_KeyIntLabel.text = ((int)vUnitModType).ToString();
    }
}
