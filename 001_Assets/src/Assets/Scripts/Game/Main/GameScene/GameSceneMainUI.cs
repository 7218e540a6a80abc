/*
 * Drives the main menu scene. It waits until both the car port and the user data are ready, then
 * reports success and completes setup 0.2 s later; if that takes over 15 s, it logs out and shows
 * a return-to-login tip. After setup it requests mail and notices and, on first login, checks the
 * client version. On every UI show or hide it reconfigures the scene camera from the current UI's
 * IsShowUIScene: to the screen for 3D, to mTargetRT for two LateUpdate calls for 2D, or culling
 * everything otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//UI主页面
public class GameSceneMainUI : GameSceneBase
{
    public UICarPort m_CarPort;
    public Camera m_SceneCamera;

    public bool IsInitScene = false;

    public RenderTexture mTargetRT;

    public GameSceneMainUI()
    {
    }

    int mOriginSceneCull;
    protected override void Awake()
    {
        IsConnectNet = true;
        // Kept so the original layers can be restored after the mask has been set to 0.
        mOriginSceneCull = m_SceneCamera.cullingMask;
    }

    bool IsInitInListen = false;
    float mInitTimer = 0;
    public override void InitSceneStart(object pSender)
    {
        // If the car port is already loaded it is built now; otherwise building waits for the race
        // car list event, which OnListenCarList handles.
        if (DataUserManager.Singleton().GetUserCarPort().GetIsInit())
        {
            IsInitScene = true;
            m_CarPort.InitCarPortWithPos(-1);
        }
        else
        {
            IsInitInListen = true;
        }
        // Restarts the 15 s timeout counted in Update.
        mInitTimer = 0;
        base.InitSceneStart(pSender);
    }

    private object OnListenCarList(object pSender)
    {
        // Only a deferred start is completed here, and the flag is cleared so later car list
        // events do nothing.
        if (false == IsInitInListen)
        {
            return null;
        }
        IsInitInListen = false;

        IsInitScene = true;
        m_CarPort.InitCarPortWithPos(-1);

        return null;
    }

    public override void InitSceneOver()
    {
        base.InitSceneOver();

        EmailDataManager.Singleton().SendMailListMsg();

        NoticeDataManager.Singleton().SendNoticeListMsg();

        // The version check runs on the first scene entry only, since the flag is cleared right
        // after.
        if (GlobalConst.IsFirstLogin)
        {
            if (!DataConfigAppMaster.Singleton().ValidateClient(GlobalValueManager.GetClientVersion()))
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("NET_6", true),
                    new string[] { Localization.Get("UITIP_UPGRADE", true) }, null, OnHandleFailInValidClientVersionBaseOnConfig));

                // Invoked by method name after 10 s, so renaming ShowNotice breaks this call
                // without a compile error.
                Invoke("ShowNotice", 10f);
            }
            else
            {
                ShowNotice();
            }
            GlobalConst.IsFirstLogin = false;
        }

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UILogin");
        // If the timeout tip is up, hides it by tag 361, the tag Update gave it.
        if (true == IsHint)
        {
            IsHint = false;
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UITIP_BY_TAG, 361);
        }
    }

    void ShowNotice()
    {
    }

    /// <summary>
    /// 客户端版本号验证回调
    /// </summary>
    /// <param name="vIndex"></param>
    /// <param name="vObj"></param>
    public void OnHandleFailInValidClientVersionBaseOnConfig(int vIndex, object vObj)
    {
        switch (vIndex)
        {
            case 0:
                break;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Each registration here has a matching removal in OnDisable.
        RegistListen(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_QUERYBAG, OnListenReceiveUserInfo);
        RegistListen(GameEvent.UIEvent.EVENT_UI_SHOW_UI, OnHandleShowUIScene);
        RegistListen(GameEvent.UIEvent.EVENT_UI_HIDE_UI, OnHandleHideUIScene);
        RegistListen(GameEvent.WebEvent.kMSGIDX_RACE_CAR_LIST, OnListenCarList);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleLogOut);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_QUERYBAG, OnListenReceiveUserInfo);
        UnRegistListen(GameEvent.UIEvent.EVENT_UI_SHOW_UI, OnHandleShowUIScene);
        UnRegistListen(GameEvent.UIEvent.EVENT_UI_HIDE_UI, OnHandleHideUIScene);
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_RACE_CAR_LIST, OnListenCarList);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CHANGE_USER, OnHandleLogOut);
    }

    object OnHandleShowUIScene(object pSender)
    {
        CheckIsShowUIScene();
        return null;
    }
    object OnHandleHideUIScene(object pSender)
    {
        CheckIsShowUIScene();
        return null;
    }

    EShowUIScene IsShowUIScene;
    int TargetRender = 0;
    bool IsInitOver = false;

    bool IsHint = false;

    private void OnDestroy()
    {
        // With the camera cleared, CheckIsShowUIScene returns early from then on.
        m_SceneCamera = null;
    }

    void CheckIsShowUIScene()
    {
        // Nothing changes until there is both a current UI and a camera.
        if (null == UIManager.Singleton().GetCurrentUI() || null == m_SceneCamera)
            return;

        IsShowUIScene = UIManager.Singleton().GetCurrentUI().m_Property.IsShowUIScene;
        if (IsShowUIScene == EShowUIScene.Show2D)
        {
            m_SceneCamera.cullingMask = mOriginSceneCull;
            m_SceneCamera.targetTexture = mTargetRT;
            // Renders into mTargetRT briefly. LateUpdate turns 2 into 1 and keeps rendering, then
            // turns 1 into 0 and stops, leaving the last image in the texture.
            TargetRender = 2;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_MAINUISCENE_AUTO_ROTATE, false);
        }
        else if (IsShowUIScene == EShowUIScene.Show3D)
        {
            m_SceneCamera.cullingMask = mOriginSceneCull;
            // Rendering goes to the screen, and LateUpdate leaves it alone because targetTexture
            // is null.
            m_SceneCamera.targetTexture = null;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_MAINUISCENE_AUTO_ROTATE, true);
        }
        else
        {
            // A zero mask draws nothing; targetTexture is left for LateUpdate to clear.
            m_SceneCamera.cullingMask = 0;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_MAINUISCENE_AUTO_ROTATE, false);
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            // On regaining focus, the 2D image is rendered again after 0.1 s.
            StartCoroutine(WaitRenderTexture());
        }
    }

    System.Collections.IEnumerator WaitRenderTexture()
    {
        yield return new WaitForSeconds(0.1f);
        // Re-renders only if the state is still Show2D when the wait ends.
        if (IsShowUIScene == EShowUIScene.Show2D)
        {
            m_SceneCamera.cullingMask = mOriginSceneCull;
            m_SceneCamera.targetTexture = mTargetRT;
            TargetRender = 2;
        }
    }

    void LateUpdate()
    {
        // Counts down every frame, so TargetRender goes negative while idle; only the <= 0 test
        // matters.
        TargetRender--;
        if (m_SceneCamera.targetTexture != null && TargetRender <= 0)
        {
            m_SceneCamera.targetTexture = null;
            m_SceneCamera.cullingMask = 0;
        }
    }

    object OnListenReceiveUserInfo(object pSender)
    {
        DataUserManager.Singleton().SetUserInfoLoaded();

        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REQ_GLOBAL_REFLASH_SCENE_INFO, OnListenReceiveUserInfo);
        return null;
    }

    protected override void Update()
    {
        base.Update();

        UpdateFPS();

        // Once setup has been triggered, the rest of Update is skipped.
        if (IsInitOver)
        {
            return;
        }

        // Both the car port and the user data must be ready, so whichever arrives last triggers
        // this.
        if (IsInitScene && DataUserManager.Singleton().GetIsInit())
        {
            LogManager.Log("IsInitScene && IsReceiveUserInfo");
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SUCCESS_ENTER_GAME_SCENE, null);
            IsInitOver = true;
            StartCoroutine(WaitToSceneOver(0.2f));
        }
        else
        {
            if (!IsHint)
            {
                // The timeout only counts while no hint is shown, so it pauses until CloseGame
                // clears IsHint.
                mInitTimer += Time.deltaTime;
                if (mInitTimer > 15)
                {
                    // Logs out and shows the tip together. Tag 361 lets InitSceneOver hide the tip
                    // later, and its depth is set to 100.
                    mInitTimer = 0;
                    IsHint = true;
                    UITipShowInfo TipInfo = new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("NET_ERROR_1", true) + DataUserManager.Singleton().DebugInitInfo(), new string[] { "返回登录" }, null, CloseGame);
                    TipInfo.m_Depth = 100;
                    TipInfo.m_Tag = 361;
                    SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, null);
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, TipInfo);
                }
            }
        }
    }

    void CloseGame(int index, System.Object vObj)
    {
        // Clearing IsHint lets the timeout count again, and button 0 logs out once more.
        IsHint = false;
        if (index == 0)
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, null);
    }

    private object OnHandleLogOut(object pSender)
    {
        // Hides the loading block only if setup never finished.
        if (false == IsInitOver)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_BLOCK, 0.1f);
        }

        return null;
    }

    System.Collections.IEnumerator WaitToSceneOver(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        InitSceneOver();
    }

    float mCurrentFPS = 0.0f;
    int IsHigh = 0;
    int StartFrame = -1;
    int TargetFrame = -1;

    void UpdateFPS()
    {
    }

}
