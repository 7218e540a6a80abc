/*
 * Records finished feature guides as bits in the static GuideFlag. Saves them, together with the
 * pay record, by sending the user's whole client settings to the server. A guide runs as a chain
 * of config steps. showGuide draws the current step only while that step's screen is current, and
 * updateGuide follows nextId until it reaches 0, which hides the guide.
 */
using UnityEngine;
using static zenvodor.protocol.c2ss;
using zenvodor.app.unit;

/// <summary>
/// UIGuideManager, 功能引导: 每个功能的引导做没做过记在 GuideFlag 的一位里 (存到服务器的客户端设置);
/// 当前引导的一步 (setCurGuideId) 在它的界面显示时 (showGuide) 用文字框 (GuideTxtView) 说明并框出按钮 (GuideBoxItem),
/// 点文字框的按钮进入下一步 (updateGuide).
/// </summary>
public class UIGuideManager : Controller
{
    /// <summary>
    /// Each guide owns one bit, 26 in all (bits 0 to 25), so they fit in one uint and combine with
    /// |.
    /// </summary>
    public const uint GUIDE_Career_1 = 1u << 0;
    public const uint GUIDE_Career_2 = 1u << 1;
    public const uint GUIDE_Career_3 = 1u << 2;
    public const uint GUIDE_Career_4 = 1u << 3;
    public const uint GUIDE_Career_5 = 1u << 4;
    public const uint GUIDE_Career_6 = 1u << 5;
    public const uint GUIDE_Career_7 = 1u << 6;
    public const uint GUIDE_Career_8 = 1u << 7;
    public const uint GUIDE_Career_9 = 1u << 8;
    public const uint GUIDE_Classic_1 = 1u << 9;
    public const uint GUIDE_Classic_2 = 1u << 10;
    public const uint GUIDE_Classic_3 = 1u << 11;
    public const uint GUIDE_Online_1 = 1u << 12;
    public const uint GUIDE_Online_2 = 1u << 13;
    public const uint GUIDE_Online_3 = 1u << 14;
    public const uint GUIDE_Owner_1 = 1u << 15;
    public const uint GUIDE_Owner_2 = 1u << 16;
    public const uint GUIDE_Relay_1 = 1u << 17;
    public const uint GUIDE_Relay_2 = 1u << 18;
    public const uint GUIDE_Relay_3 = 1u << 19;
    public const uint GUIDE_Reward_1 = 1u << 20;
    public const uint GUIDE_Reward_2 = 1u << 21;
    public const uint GUIDE_Reward_3 = 1u << 22;
    public const uint GUIDE_Team_1 = 1u << 23;
    public const uint GUIDE_Team_2 = 1u << 24;
    public const uint GUIDE_Team_3 = 1u << 25;

    /// <summary>
    /// 做过的功能引导 (GUIDE_* 的位), 登录时从客户端设置读入.
    /// </summary>
    public static uint GuideFlag = 0;

    public GuideBoxItem m_guideBox;
    public GuideTxtView m_guideTxt;

    /// <summary>
    /// 0 means no current step; getCurGuideInfo returns null for it.
    /// </summary>
    private uint m_CurGuideId = 0;
    /// <summary>
    /// -1 until a setter stores the player's choice.
    /// </summary>
    private int m_UserControlFlag = -1;
    private int m_GreenHandUserControlFlag = -1;

    private static UIGuideManager m_Instance;

    public static UIGuideManager Singleton()
    {
        if (m_Instance == null)
        {
            // Created only when no instance has run Awake yet. Awake also sets m_Instance, so a
            // manager already awake in the scene is returned instead.
            m_Instance = GameObject.CreatePlaceholder("UIGuide").AddComponent<UIGuideManager>();
            // the text box's button (m_btnObj) calls its clickBtn, as in the guide's prefab
            m_Instance.m_guideTxt.m_btnObj.AddComponent<UIButton>().onClick.Add(new EventDelegate(m_Instance.m_guideTxt, "clickBtn"));
        }
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// 记下做过了一个功能引导, 存到服务器.
    /// </summary>
    public void setGuideFlag(uint vFlag)
    {
        // OR keeps the earlier bits, so marking a guide twice changes nothing but still sends a
        // save.
        GuideFlag |= vFlag;
        SaveClientSettings();
    }

    /// <summary>
    /// 用户的充值配置数据, 存在客户端设置里.
    /// </summary>
    public void setPayBillMsg(string vRecord)
    {
        // Writes into the cached user settings object, then saves the whole settings, guide flags
        // included.
        DataUserManager.Singleton().GetUserInfo().bin_client_settings.client_settings.payBillMsg = vRecord;
        SaveClientSettings();
    }

    private void SaveClientSettings()
    {
        CharacterClientSettings tSettings = DataUserManager.Singleton().GetUserInfo().bin_client_settings;
        // Copies the static GuideFlag in before sending, so every save carries the current guide
        // bits along with the other settings.
        tSettings.client_settings.guide_function_flag = GuideFlag;
        ReqClientSettings tReq = new ReqClientSettings();
        tReq.bin_client_settings = tSettings;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CLIENT_SETTINGS, tReq);
    }

    /// <summary>
    /// 新手关 vID 的引导是否还在进行 (存在本地).
    /// </summary>
    public void setGuideInCareerFlag(int vID, bool vFlag)
    {
        // Stored per stage id as 1 or 0 in PlayerPrefs, under a key such as GuideInCareer_3, and
        // never sent to the server.
        PlayerPrefs.SetInt("GuideInCareer_" + vID, vFlag ? 1 : 0);
    }

    /// <summary>
    /// 玩家选的操作方式 (比赛里和新手关里).
    /// </summary>
    public void setGuideUserControlFlag(int vFlag)
    {
        m_UserControlFlag = vFlag;
    }

    public void setGreenHandGuideUserControlFlag(int vFlag)
    {
        m_GreenHandUserControlFlag = vFlag;
    }

    public void setCurGuideId(uint vID)
    {
        m_CurGuideId = vID;
    }

    public GuideInfo getCurGuideInfo()
    {
        if (m_CurGuideId == 0)
            return null;
        return DataConfigGuide.Singleton().GetGuideInfo(m_CurGuideId);
    }

    public void showGuideById(uint vID)
    {
        setCurGuideId(vID);
        showGuide();
    }

    /// <summary>
    /// 当前引导的界面在显示时, 显示这一步: 说明文字, 框出要点的按钮.
    /// </summary>
    public void showGuide()
    {
        GuideInfo tInfo = getCurGuideInfo();
        // No current step, for example id 0, hides both the text box and the highlight.
        if (tInfo == null)
        {
            hideGuide();
            return;
        }
        UIBase tScreen = UIManager.Singleton().GetCurrentUIWithName(tInfo.screenId);
        // If the step's screen is not the current UI, nothing is shown and the step stays pending
        // for a later showGuide.
        if (tScreen == null)
            return;

        m_guideTxt.showIntroText(tInfo.txt, tInfo.btnTxt);
        // An empty btnName, or a path not found under the screen, shows only the text and hides
        // the box.
        Transform tButton = tInfo.btnName == string.Empty ? null : tScreen.transform.Find(tInfo.btnName);
        if (tButton != null)
        {
            m_guideBox.gameObject.SetActive(true);
            m_guideBox.showBox(tButton.gameObject, tInfo.isForce);
            m_guideBox.setBoxVisible();
        }
        else
        {
            m_guideBox.gameObject.SetActive(false);
        }
        m_guideTxt.showFlag();
    }

    /// <summary>
    /// 进入下一步; 没有下一步时引导结束.
    /// </summary>
    public void updateGuide()
    {
        GuideInfo tInfo = getCurGuideInfo();
        // Advancing from no step stays at 0. From the last step, nextId 0 ends the guide, and
        // showGuide then hides it.
        m_CurGuideId = tInfo == null ? 0 : tInfo.nextId;
        showGuide();
    }

    private void hideGuide()
    {
        m_guideTxt.hide();
        m_guideBox.gameObject.SetActive(false);
    }
}
