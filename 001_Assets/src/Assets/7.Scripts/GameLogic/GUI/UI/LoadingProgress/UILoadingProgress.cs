/*
 * Drives the loading screen by resetting the bar, announcing the download start and turning
 * callbacks from the download manager and the load-progress manager into one percentage text, with
 * downloading filling the first half and loading the second. When loading ends it waits briefly
 * and opens the current login UI with an argument chosen from the stored login type. Server
 * replies then decide the next step: open character creation, enter the normal level with a reward
 * or main panel, or start the green-hand animation. Every handler is attached in OnEnable and
 * detached in OnDisable, so the panel reacts only while active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILoadingProgress : UIBase
{
    public UILabel m_HitLabel;
    public UISlider m_Progress;
    /// <summary>
    /// Holds the per-step percentage text; the slider m_Progress is set only to 0 when shown and to
    /// 1 when loading ends, never per step.
    /// </summary>
    public UILabel m_ProgressLabel;
    public UILabel m_VersionLabel;
    public UILabel m_ServerQQLabel;

    void Start()
    {

    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        m_ServerQQLabel.text = Localization.Get("COMMON_SERVER_QQ");
        m_Progress.value = 0;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_START);
        // The version label shows a placeholder until ShowVersion runs 0.2 seconds later; Invoke
        // finds the method by its name string, so renaming ShowVersion silently stops the update.
        m_VersionLabel.text = "v...";
        Invoke("ShowVersion", 0.2f);
    }

    void ShowVersion()
    {
        m_VersionLabel.text = "v" + GlobalValueManager.GetClientVersion();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Each subscription here is removed one for one in OnDisable; one left out there keeps the
        // singleton managers calling a disabled panel and doubles the calls on the next enable.
        DownLoadManager.Singleton().delegatePerDownLoad += PerDownload;
        DownLoadManager.Singleton().delegateAllDownLoad += DoneDownload;
        LoadProgressManager.Singleton().m_DelegateLoadedCB += PerLoaded;
        LoadProgressManager.Singleton().m_DelegateAllLoadedCB += AllLoaded;
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, onHandleCharacterList);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LOGIN, onHandleTencentRepLogin);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, OnHandleRepCharInfo);
    }

    void OnDisable()
    {
        DownLoadManager.Singleton().delegatePerDownLoad -= PerDownload;
        DownLoadManager.Singleton().delegateAllDownLoad -= DoneDownload;
        LoadProgressManager.Singleton().m_DelegateLoadedCB -= PerLoaded;
        LoadProgressManager.Singleton().m_DelegateAllLoadedCB -= AllLoaded;
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHARACTER_LIST, onHandleCharacterList);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LOGIN, onHandleTencentRepLogin);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CHARACTER_INFO, OnHandleRepCharInfo);
    }

    void PerDownload(string fileName, uint percent)
    {
        // Maps download percent onto the first half: (percent + 2) / 200 * 100, so 48 gives 50 /
        // 200 * 100 = 25% and 100 gives 51%.
        m_ProgressLabel.text = ((int)((float)(percent + 2) / 200 * 100)).ToString() + "%";
    }

    void DoneDownload(bool assetVersionInServer)
    {

    }

    void PerLoaded(uint percent)
    {
        // Maps load percent onto the second half; percent / 2 is integer division, so 51 gives 25,
        // then (25 + 50) / 100 * 100 = 75%, and 100 gives 100%.
        m_ProgressLabel.text = ((int)((float)(percent / 2 + 50) / 100 * 100)).ToString() + "%";
    }

    void AllLoaded()
    {
        m_Progress.value = 1;
        // The login UI is opened from a coroutine so the full bar stays visible for 0.4 seconds
        // first.
        StartCoroutine(StartNext());

    }

    IEnumerator StartNext()
    {
        yield return new WaitForSeconds(0.4f);

        // Maps the stored login type to the login UI argument: 0 to 4, 1 to 1, 2 to 3, anything
        // else stays 0. In UILoginAmigo.ShowUI, 1 starts the SDK login, 3 a tourist login, and any
        // other value, 4 and 0 included, a total logout.
        int LoginType = 0;
        if (GlobalValueManager.GetLoginType() == 0)
        {
            LoginType = 4;
        }
        else if (GlobalValueManager.GetLoginType() == 1)
        {
            LoginType = 1;
        }
        else if (GlobalValueManager.GetLoginType() == 2)
        {
            LoginType = 3;
        }
        ShowUIInfo uiInfo = new ShowUIInfo(GamePlatformManager.Singleton().GetCurrentLoginUI(), LoginType);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);

    }

    //预制体，如果第一次登陆，需要弹窗，选择要进入的职业。
    private object onHandleCharacterList(object arg)
    {
        zenvodor.protocol.ls2c.RepCharacterList elem = arg as zenvodor.protocol.ls2c.RepCharacterList;
        if (elem == null)
        {
            Debug.LogError("elem == null");
        }

        if (elem.char_count == 0)//没有角色
        {
            // An account with no characters opens the current create-character UI with the string
            // "true" as its argument; with one or more characters this handler does nothing.
            ShowUIInfo uiInfo = new ShowUIInfo(GamePlatformManager.Singleton().GetCurrentCreateCharacterUI(), "true");

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);

        }

        return null;
    }

    private object OnHandleEnterScene(object arg)
    {
        zenvodor.protocol.ss2c.EnterScene elem = arg as zenvodor.protocol.ss2c.EnterScene;
        if (elem == null)
        {
            Debug.LogError("elem == null");
        }

        return null;
    }

    private object onHandleTencentRepLogin(object arg)
    {
        TencentLoginResult ret = arg as TencentLoginResult;

        // Only a flag of 0 leads straight to the server list request; any other flag is ignored by
        // this panel.
        if ((int)ret.m_Flag == 0)
        {
            LogManager.Log("加载完资源直接登录");

            IxvoNoThirdParty.Singleton().RequestServerList(true);
        }

        return null;
    }

    void TestTencentSuccess()
    {
        if (!IsHide)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoginTencent");
        }
    }

    private object OnHandleRepCharInfo(object arg)
    {
        zenvodor.protocol.ss2c.CharacterInfo elem = arg as zenvodor.protocol.ss2c.CharacterInfo;
        int greenHandleFlag = elem.char_info.bin_client_settings.client_settings.guide_race_flag;//0-没完成，1-完成
        // Only the exact value 0 counts as unfinished; any other value, not just 1, enters the
        // normal level.
        InitLevel(greenHandleFlag == 0);
        return null;
    }

    void InitLevel(bool vGreenHandle)
    {
        // The panel hides itself by its GameObject name before either path runs.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        if (!vGreenHandle)
        {
            DataLevelSendInfo tLevelInfo = new DataLevelSendInfo();
            tLevelInfo.ID = 1000;
            tLevelInfo.MainType = 12;
            tLevelInfo.SubType = 0;
            tLevelInfo.MapPrefab = "Scene_0_1";
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, tLevelInfo);
            //判断是否是在线礼包
            if (DataUserManager.Singleton().GetUserInfo().online_awards == 1)
            {
                // Reached when online_awards is 1, which wins over vip_online_awards when both are
                // set; either reward popup replaces the main interface, which is shown only when
                // neither flag is 1.
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIMainInterface");
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoginReward");
            }
            else if (DataUserManager.Singleton().GetUserInfo().vip_online_awards == 1)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIMainInterface");
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoginRewardVip");
            }
            else
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
            }

        }
        else if (UIManager.Singleton().GetCurrentUIWithName(GamePlatformManager.Singleton().GetCurrentLoginUI()) == null)
        {
            // Runs only while the current login UI is not open; GameObject.Find needs an active
            // object named Main carrying MainGreenHand, or this line throws.
            GameObject.Find("Main").GetComponent<MainGreenHand>().StartGreenHandLevelAni();
        }
    }
}
