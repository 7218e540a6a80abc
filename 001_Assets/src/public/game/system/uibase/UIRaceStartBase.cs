/*
 * Adds the start-of-race flow on top of UIRaceBase. It reacts to server replies for entering a
 * scene, rank operations and competition resets. It also builds the level description handed to
 * the race and sends the transfer request for the chosen level. Before a scene loads,
 * HandleBeforLoadScne checks whether the scene's asset is served from the web and, if it is
 * missing or fails its MD5 check, asks the user to download it. The confirm, finish and cancel
 * callbacks then drive the m_DowndloadingScene flag, which also switches the start button's text,
 * and shop and stamina helpers route the user to the shop or request a stamina purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class UIRaceStartBase : UIRaceBase
{
    public UIButton m_StartGameButton;

    protected string m_SceneStuffName;
    /// <summary>
    /// True from confirming a download until it finishes or is cancelled; read through
    /// IsDownloadingScene.
    /// </summary>
    private bool m_DowndloadingScene = false;

    /// <summary>
    /// Calls base.Awake so scale_x is set before any subclass setup.
    /// </summary>
    protected virtual void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected virtual void Start()
    {
    }

    /// <summary>
    /// Every registration here is undone in OnDisable, so the screen only handles these replies
    /// while it is enabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_RANK_OBJ_RESULT, OnHandleRankResultInstance);
        RegistListen(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA, OnHandleRankListInstance);

        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterSceneBase);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME, OnHandleCompletitionResetTime);

        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_FINISH, OnHandleDownloadSceneFinish);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_PROGRESS, OnHandleDownloadProgressChange);
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_RANK_OBJ_RESULT, OnHandleRankResultInstance);
        UnRegistListen(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_COMP_DATA, OnHandleRankListInstance);

        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterSceneBase);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_COMPETITION_RESET_TIME, OnHandleCompletitionResetTime);

        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_FINISH, OnHandleDownloadSceneFinish);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_PROGRESS, OnHandleDownloadProgressChange);
    }

    // Fix UI size
    protected float GetCurrentZoom()
    {
        Camera uiCamera = GameObject.Find("UICamera_0").camera;

        float currentZoom = uiCamera.pixelWidth / uiCamera.pixelHeight / 1.333333333333333f;

        return currentZoom;
    }

    /// <summary>
    /// Empty hook for friend-ranking data; it returns null unless overridden.
    /// </summary>
    protected virtual object OnHandleRankListInstance(object pSender)
    {
        return null;
    }

    protected virtual object OnHandleRepEnterSceneBase(object arg)
    {
        EnterScene rInfo = arg as EnterScene;
        // On relogin with no previous scene, or when the cached scene was the main UI, the reply
        // is ignored and no level starts.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            if (NetReLoginFlow.Singleton().m_LastSceneId == 0 || NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId)
            {
                //重登录，无关卡信息，则直接返回。
                return null;
            }
        }

        if (CarGirlDataManager.Singleton() == null)
        {
            LogManager.LogError("CarGirlDataManager.Singleton is null!");
        }
        // Called for every scene entry that passes the relogin check, including outpacing and
        // relay races.
        CarGirlDataManager.Singleton().CutDownGirlUseCount();

        if (currentLevelData == null)
        {
            LogManager.LogError("currentLevelData is null!");
        }
        // Outpacing and boss relay levels stop here. For all other levels, the level description
        // is built, the race is initialised with it, and then the main game UI is shown, in that
        // order.
        if (currentLevelData.MainType != CompetitionType.Kind_OutpacingCar
            && currentLevelData.MainType != CompetitionType.Kind_BossRelay)
        {
            DataLevelSendInfo vLevelSendInfo = GetLevelSendInfo();

            // Null means GetLevelSendInfo already showed the relogin tip, so nothing is started.
            if (vLevelSendInfo == null)
            {
                LogManager.LogError("DataLevelSendInfo is null!");
                return null;
            }

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, vLevelSendInfo);

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");
        }

        return null;
    }

    // 获取排行榜结果码
    protected virtual object OnHandleRankResultInstance(object pSender)
    {
        // The message text is only logged, and the reply object is returned unchanged. A result
        // not listed below leaves the message empty.
        RepRankOperatorResult cInfo = pSender as RepRankOperatorResult;

        LogManager.Log("排行榜结果！" + cInfo.result);

        string msgInfo = string.Empty;

        switch (cInfo.result)
        {
            case RepRankOperatorResult.ERankOptResult.OptErr:
                msgInfo = "操作失败！";
                break;
            case RepRankOperatorResult.ERankOptResult.OptSuccess:
                msgInfo = "操作成功！";
                break;
            case RepRankOperatorResult.ERankOptResult.NotExist:
                msgInfo = "没有此类型榜单！";
                break;
            case RepRankOperatorResult.ERankOptResult.ServerBusy:
                msgInfo = "服务器忙,稍后再试！";
                break;
            case RepRankOperatorResult.ERankOptResult.AlreadyLatest:
                msgInfo = "榜单没有更新！";
                break;
            case RepRankOperatorResult.ERankOptResult.Updating:
                msgInfo = "榜单刷新中, 稍后查看！";
                break;
        }

        LogManager.Log("排行榜结果：" + msgInfo);

        return cInfo;
    }

    /// <summary>
    /// Builds the race setup from currentLevelData, levelIndex, bigLevelIndex, param and hl: one
    /// player entry at position 0, followed by NPC_Count enemies at positions 1 upward. If an
    /// exception occurs, the method either rethrows with the name of a null dependency or shows a
    /// relogin tip and returns null.
    /// </summary>
    protected DataLevelSendInfo GetLevelSendInfo()
    {
        try
        {
            DataLevelSendInfo vLevelSendData = new DataLevelSendInfo();

            vLevelSendData.ID = currentLevelData.ID;
            vLevelSendData.MainType = (uint)currentLevelData.MainType;
            vLevelSendData.MapPrefab = currentLevelData.MapPrefab.ToString();
            // When match parameters are missing, the lap count falls back to 2 and the time limit
            // to 600. Index 0 holds the time and index 1 the lap count.
            vLevelSendData.LimitLap = currentLevelData.MatchParam_Value.Length >= 2 ? currentLevelData.MatchParam_Value[1] : 2;

            vLevelSendData.LimitTime = currentLevelData.MatchParam_Value.Length >= 1 ? currentLevelData.MatchParam_Value[0] : 600;
            vLevelSendData.IsCouldOverTake = false;
            vLevelSendData.IsSupple = currentLevelData.PathDirector;
            vLevelSendData.FixRotateCarFactor = currentLevelData.PathDirectorFix;


            vLevelSendData.levelIndex = levelIndex;

            vLevelSendData.level = bigLevelIndex;

            vLevelSendData.maxDistance = param;
            LogManager.Log("OOOOOOOO" + vLevelSendData.maxDistance);
            vLevelSendData.mMainCharacterInfo.Add(new DataLevelCarSendInfo());

            // 赛车专属4
            if (currentLevelData.MainType == CompetitionType.Kind_Hurdle)
            {
                // Hurdle races use the first chosen car from the user's car port and the level
                // SubType. All other races use the car port's current car, with the level ExType
                // as SubType.
                vLevelSendData.mMainCharacterInfo[0].CarID = carIDs[0];
                vLevelSendData.mMainCharacterInfo[0].UnitInfo = DataUserManager.Singleton().GetUserCarPort().GetCarDataWithCarID(carIDs[0]);
                vLevelSendData.SubType = currentLevelData.SubType;
            }
            else
            {
                vLevelSendData.mMainCharacterInfo[0].CarID = m_CarPort.GetCurrentCar().m_CarConfig.TypeId;
                vLevelSendData.mMainCharacterInfo[0].UnitInfo = m_CarPort.GetCurrentCar().m_CarParmmeter.m_Data;
                vLevelSendData.SubType = currentLevelData.ExType;
            }

            vLevelSendData.mMainCharacterInfo[0].ModelID = CarGirlDataManager.Singleton().GetGirlList();
            // Drive levels are read from slots 0 to 4 in this fixed order.
            vLevelSendData.mMainCharacterInfo[0].ControlLevel = ProfileDataManager.Instance.GetSelectDriveLevel(0);
            vLevelSendData.mMainCharacterInfo[0].DriveLevel = ProfileDataManager.Instance.GetSelectDriveLevel(1);
            vLevelSendData.mMainCharacterInfo[0].DriftLevel = ProfileDataManager.Instance.GetSelectDriveLevel(2);
            vLevelSendData.mMainCharacterInfo[0].No2Level_2 = ProfileDataManager.Instance.GetSelectDriveLevel(3);
            vLevelSendData.mMainCharacterInfo[0].No2Level_3 = ProfileDataManager.Instance.GetSelectDriveLevel(4);
            vLevelSendData.mMainCharacterInfo[0].Pos = 0;

            vLevelSendData.rankInfo = hl;

            vLevelSendData.mEnemyInfo = new List<DataLevelEnemySendInfo>();

            for (int index = 0; index < currentLevelData.NPC_Count; ++index)
            {
                DataLevelEnemySendInfo vEnemy = new DataLevelEnemySendInfo();

                // Each enemy model is picked at random from NPC_Model. Random.Range with ints
                // excludes its upper bound, so every index of the array is reachable.
                vEnemy.CarID = currentLevelData.NPC_Model[UnityEngine.Random.Range(0, currentLevelData.NPC_Model.Length)];

                GameCarParameter car = new GameCarParameter();
                // Built from the player's car rather than the enemy model, so in AI mode 1 the
                // enemies' stats follow the player's car.
                car.InitWithConfig(vLevelSendData.mMainCharacterInfo[0].CarID, vLevelSendData.mMainCharacterInfo[0].UnitInfo, 1.0f);

                // Level-configured stats are used unless AI_Mode is 1 and the player's max speed
                // reaches AI_Mode_Value[2]. AI_Mode_Value is only read when AI_Mode is 1, and it
                // then needs at least four entries.
                if (currentLevelData.AI_Mode != 1
                    || car.GetMaxSpeed() < currentLevelData.AI_Mode_Value[2])
                {
                    // The exponent is NPC_Count - 1 - index, so the highest index gets the full
                    // value and earlier ones less. With 3 NPCs, acceleration 10 and decay 0.1,
                    // index 0 gets 10 * 0.81 = 8.1 and index 2 gets 10. AccelerationDecay scales
                    // the other way, using 1 + decay.
                    vEnemy.Acceleration = currentLevelData.NPC_Acceleration * Mathf.Pow((1.0f - currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);
                    vEnemy.AccelerationDecay = currentLevelData.NPC_AccelerationDecay * Mathf.Pow((1 + currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);

                    // A third match parameter, when present, sets every enemy's HP and replaces
                    // the decayed value.
                    vEnemy.Hp = currentLevelData.MatchParam_Value.Length >= 3 ? currentLevelData.MatchParam_Value[2] : currentLevelData.NPC_Hp * Mathf.Pow((1 - currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);

                    vEnemy.N2OMaxSpeedUp = currentLevelData.NPC_N2OMaxSpeedUp * Mathf.Pow((1 - currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);
                    vEnemy.N2O = currentLevelData.NPC_N2O;
                    vEnemy.N2OAccelerationUp = currentLevelData.NPC_N2OAccelerationUp;
                }
                else
                {
                    vEnemy.Acceleration = car.GetAcceleration() * Mathf.Pow((1.0f - currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);
                    vEnemy.AccelerationDecay = car.GetAccelerationFactor() * Mathf.Pow((1 + currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);

                    vEnemy.Hp = currentLevelData.MatchParam_Value.Length >= 3 ? currentLevelData.MatchParam_Value[2] : car.GetMaxHP();

                    vEnemy.N2OMaxSpeedUp = car.GetNo2MaxSpeedUp() * Mathf.Pow((1 - currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);
                    vEnemy.N2O = car.GetNo2MaxValue();
                    vEnemy.N2OAccelerationUp = car.GetNo2SpeedUp() * Mathf.Pow((1 - currentLevelData.NPC_Decay), currentLevelData.NPC_Count - 1 - index);

                    vEnemy.PropertyFactorMin = currentLevelData.AI_Mode_Value[0];
                    vEnemy.PropertyFactorMax = currentLevelData.AI_Mode_Value[1];
                    vEnemy.PropertyFactorTime = currentLevelData.AI_Mode_Value[3];
                }

                vEnemy.ControlLevel = currentLevelData.NPC_React;
                vEnemy.DriveLevel = currentLevelData.NPC_DriveTec;
                vEnemy.DriftLevel = currentLevelData.NPC_DriftTec;

                // NPC_AI must hold at least nine values, which are read by fixed index.
                vEnemy.OverTakeTimeProbability = currentLevelData.NPC_AI[0];
                vEnemy.OverTakeMin = currentLevelData.NPC_AI[1];
                vEnemy.OverTakeMax = currentLevelData.NPC_AI[2];
                vEnemy.MinNo2Time = currentLevelData.NPC_AI[3];
                vEnemy.MaxNo2Time = currentLevelData.NPC_AI[4];
                vEnemy.MinWaitTime = currentLevelData.NPC_AI[5];
                vEnemy.MaxWaitTime = currentLevelData.NPC_AI[6];
                vEnemy.OverTakeProbability = currentLevelData.NPC_AI[7];
                vEnemy.OverTakeSpaceTime = currentLevelData.NPC_AI[8];

                vEnemy.Pos = index + 1;

                vEnemy.AI_Mode = currentLevelData.AI_Mode;

                vLevelSendData.mEnemyInfo.Add(vEnemy);
            }

            return vLevelSendData;
        }
        catch (System.Exception e)
        {
            // Checks run from the car port inward, so the message names the first null object in
            // that chain. If none of them is null, the error is shown to the user instead of being
            // thrown.
            if (m_CarPort == null)
            {
                throw new System.Exception("m_CarPort is null!\n" + e);
            }
            if (m_CarPort.GetCurrentCar() == null)
            {
                throw new System.Exception("m_CarPort.GetCurrentCar is null!\n" + e);
            }
            if (m_CarPort.GetCurrentCar().m_CarConfig == null)
            {
                throw new System.Exception("m_CarPort.GetCurrentCar().m_CarConfig is null!\n" + e);
            }
            if (m_CarPort.GetCurrentCar().m_CarParmmeter == null)
            {
                throw new System.Exception("m_CarPort.GetCurrentCar().m_CarParmmeter is null!\n" + e);
            }

            if (ProfileDataManager.Instance == null)
            {
                throw new System.Exception("ProfileDataManager.Instance is null!\n" + e);
            }

            // The tip's single button calls GoToRelogin, which sends the full logout event.
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
Localization.Get("UITIP_HINT"),
Localization.Get("UITIP_ERROR_LEVELINFO"),
new string[] { Localization.Get("重新登录") },
null,
GoToRelogin));
            return null;
        }
    }

    void GoToRelogin(int index, object vObj)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT);
    }

    /// <summary>
    /// Sends the transfer request for the current level with a condition chosen by type. Relay
    /// needs three car IDs in carIDs, outpacing uses the current car's ID and hurdle uses
    /// carIDs[0]; other types send no condition.
    /// </summary>
    protected void ReqTransferScene()
    {
        ReqTransfer vInfo = new ReqTransfer();

        vInfo.dst_scene_type_idx = currentLevelData.ID;

        if (currentLevelData.MainType == CompetitionType.Kind_BossRelay)
        {
            RelayCarIDx relayCarIDs = new RelayCarIDx();
            relayCarIDs.car_idx = carIDs[0];
            relayCarIDs.car_idx2 = carIDs[1];
            relayCarIDs.car_idx3 = carIDs[2];
            vInfo.condition.m_InnerUnion.relayCarIDs = relayCarIDs;
        }
        else if (currentLevelData.MainType == CompetitionType.Kind_OutpacingCar)
        {
            CarMaster carMaster = new CarMaster();
            carMaster.car_idx = m_CarPort.GetCurrentCar().m_CarParmmeter.mCarID;
            vInfo.condition.m_InnerUnion.carMaster = carMaster;
        }
        else if (currentLevelData.MainType == CompetitionType.Kind_Hurdle)
        {
            CarMaster carMaster = new CarMaster();
            carMaster.car_idx = carIDs[0];
            vInfo.condition.m_InnerUnion.carMaster = carMaster;
        }

        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, vInfo);
    }

    /// <summary> 去商店去兑换钻石和铜币，可以使用钻石买体力. </summary>
    /// <param name="index"> 0:体力商店 1：我知道了. </param>
    /// <param name="vObj"> 3:体力页，其他:钻石页. </param>
    protected void GoToShop(int index, object vObj)
    {
        // Only button 0 acts. vObj must be a boxed int: 3 opens the stamina page, and any other
        // value opens the diamond page.
        if (index == 0)
        {
            LogManager.Log("进入商城！");

            ShowUIInfo uiInfo1 = new ShowUIInfo();
            uiInfo1.UIName = "UIShop";
            uiInfo1.pSender = (uint)((int)vObj == 3 ? EShopPage.TiliPage : EShopPage.DiamondPage);

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo1);
        }
    }

    /// <summary>
    /// 请求买体力.
    /// </summary>
    protected void ReqBuyPower()
    {
        // At or above the buying threshold, the user only gets a notice and no purchase request is
        // sent.
        if (userManager.GetUserInfo().PhysicalCount >= DataConfigGame.EnergyBuying)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
Localization.Get("UITIP_HINT"),
Localization.Get("SHOP_16"),
new string[] { Localization.Get("COMMON_KNOW") }
));

            return;
        }
        ShopDataManager.Singleton().reqBuyPower();
    }

    public bool OnUITipButtonClicked(int index)
    {
        LogManager.Log("点击了按钮" + index);
        // Button 0 sends the purchase request, and every index returns true.
        if (index == 0)
        {
            PhysicalBuyObject vData = new PhysicalBuyObject();
            vData.ToBin();

            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_BUY_PHYSICAL, vData);
        }


        return true;
    }

    protected virtual object OnHandleCompletitionResetTime(object pSender)
    {
        LogManager.Log("副本重置，刷新排行榜！");

        return null;
    }

    /// <summary>
    /// Also relabels the start button: cancel while downloading, start otherwise.
    /// </summary>
    protected virtual void SetIsDownloadingScene(bool vValue)
    {
        m_DowndloadingScene = vValue;

        if (m_StartGameButton != null)
        {
            NGUITools.SetButtonText(m_StartGameButton, m_DowndloadingScene ? Localization.Get("COMMON_CANCEL") : Localization.Get("COMMON_START"));
        }
    }

    protected bool IsDownloadingScene()
    {
        return m_DowndloadingScene;
    }

    /// <summary>
    /// Returns true when the scene can load now. False means a tip is showing and loading must wait
    /// for the user's choice. Checks run in this order: a download already running, an asset not
    /// served from the web, an asset missing locally, and an MD5 mismatch.
    /// </summary>
    protected bool HandleBeforLoadScne(string vSceneStuffName)
    {
        // While a download runs, the stored scene name is not replaced, so cancelling still
        // targets that download.
        if (IsDownloadingScene())
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
    Localization.Get("UITIP_HINT"),
    Localization.Get("UITIP_SCENE_SCENE_IS_DOWNLOADING"),
    new string[] { string.Concat(UITipButtonType.S_NoAction, UITipButtonFontColor.S_NoAction, Localization.Get("UITIP_CANCEL")),
string.Concat(UITipButtonType.S_WithAction, UITipButtonFontColor.S_WithAction, Localization.Get("UITIP_SUBMIT")) },
    null,
    CancelDownloadScene));

            return false;
        }

        // Stored before any tip is shown, so the download callbacks use this scene's asset path.
        m_SceneStuffName = vSceneStuffName;

        bool inWeb = DownLoadSceneUtils.IsSceneStuffInWeb(m_SceneStuffName);
        if (inWeb == false)
        {
            return true;
        }

        bool iSCellularNet = false;
        // On a carrier data network, the tip text is prefixed with a cellular warning.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            iSCellularNet = true;
        }

        // Missing and MD5-mismatched assets both lead to the same download confirmation; only the
        // text differs.
        bool isExis = DownLoadSceneUtils.IsSceneStuffExistsInDoc(vSceneStuffName);
        if (isExis == false)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
    Localization.Get("UITIP_HINT"),
    (iSCellularNet ? Localization.Get("UITIP_NET_STATE_CELLULAR") : string.Empty) + string.Format(Localization.Get("UITIP_SCENE_NOT_EXISTS"), "4MB"),
    new string[] { string.Concat(UITipButtonType.S_NoAction, UITipButtonFontColor.S_NoAction, Localization.Get("UITIP_CANCEL")),
string.Concat(UITipButtonType.S_WithAction, UITipButtonFontColor.S_WithAction, Localization.Get("UITIP_SUBMIT")) },
    null,
    OnConfirmDownloadScene));

            return false;
        }

        bool isMd5 = DownLoadSceneUtils.IsMD5Match(vSceneStuffName);
        if (!isMd5)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(
Localization.Get("UITIP_HINT"),
(iSCellularNet ? Localization.Get("UITIP_NET_STATE_CELLULAR") : string.Empty) + string.Format(Localization.Get("UITIP_SCENE_MD5_NOT_MATCH"), "4MB"),
new string[] { string.Concat(UITipButtonType.S_NoAction, UITipButtonFontColor.S_NoAction, Localization.Get("UITIP_CANCEL")),
string.Concat(UITipButtonType.S_WithAction, UITipButtonFontColor.S_WithAction, Localization.Get("UITIP_SUBMIT")) },
null,
OnConfirmDownloadScene));

            return false;
        }

        return true;
    }

    private void OnConfirmDownloadScene(int vIndex, object vObj)
    {
        LogManager.Log("==============OnConfirmDownloadScene==================");

        // Index 1 is the second tip button, the submit one. The flag is set before the download
        // starts, so the button already reads cancel.
        if (vIndex == 1)
        {
            SetIsDownloadingScene(true);

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILoadingDownloadScene");
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_START, DownLoadSceneUtils.AssetsPathBySceneName(m_SceneStuffName));
        }
    }

    protected virtual object OnHandleDownloadSceneFinish(object arg)
    {
        // Clears the flag whichever file finished; subclasses can override this to react further.
        SetIsDownloadingScene(false);

        return null;
    }

    protected virtual object OnHandleDownloadProgressChange(object arg)
    {
        return null;
    }

    protected virtual void CancelDownloadScene(int vIndex, object vObj)
    {
        // Index 1 confirms the cancel: the download is stopped, the loading UI is hidden and the
        // flag is cleared.
        if (vIndex == 1)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_DOWNDLOAD_ONE_FILE_Cancel, DownLoadSceneUtils.AssetsPathBySceneName(m_SceneStuffName));
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UILoadingDownloadScene");

            SetIsDownloadingScene(false);
        }
    }
}
