/*
 * Drives a screen where the player picks a car grade for an online race, and measures network
 * latency while the screen is open. FixedUpdate sends a ping request every 0.2 seconds. The reply
 * handler turns the round trip into milliseconds and keeps a short rolling list of samples. A
 * grade button then passes coin, stamina and trimmed-average-ping checks before the shared
 * RaceInfo is sent on to the car selection screen. ShowUI must supply that RaceInfo, since the
 * cost, click and report paths all read it.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;
using static zenvodor.protocol.c2ss;

public class UIOnlineRaceGradeSelection : UIBase
{
    /// <summary>
    /// Seconds between ping attempts, counted down in FixedUpdate.
    /// </summary>
    private const float countDownTimeSpan = 0.2f;
    public GameObject button_1;
    public GameObject button_2;
    public GameObject button_3;
    public GameObject button_4;
    public GameObject button_5;
    public GameObject button_6;
    public UILabel cost_Qua1;
    public UILabel cost_Qua2;
    public UILabel cost_Qua3;
    public UILabel cost_Qua4;
    public UILabel cost_Qua5;
    public UILabel cost_Qua6;
    public UILabel reward_1;
    public UILabel reward_2;
    public UILabel reward_3;
    public UILabel reward_4;
    public UILabel reward_5;
    public UILabel reward_6;
    public UILabel netSpeed;
    public UILabel pingIntro;

    private DataConfigPVPCost pvpCostConfig;
    private DataConfigPVPReward pvpRewardConfig;
    private DataUserInfo userInfo;
    private RaceInfo raceInfo;
    private List<int> pingList = new List<int>();
    /// <summary>
    /// Times come from realtimeSinceStartup. A request is in flight while reqTime is later than
    /// repTime.
    /// </summary>
    private float reqTime = 0.0f;
    private float repTime = 0.0f;
    private float currentTimeSpan = countDownTimeSpan;
    private ReqPing elemPing = new ReqPing();
    private bool canCountDown = false;

    void Start()
    {
        // This local shadows the raceInfo field and is used only for the title.
        RaceDataInfo raceInfo = DataConfigRace.Singleton().GetTargetRace((uint)CompetitionType.ON_LINE, MainType.None);
        if (raceInfo != null) {
            SetTitle(raceInfo.Name);
        } else {
            SetTitle("在线赛");
        }
        pingIntro.text = "[78c8ff]网络延迟高于[ffffff]" + DataConfigGame.Ping + "毫秒[-]时不能参与在线赛！";
        UIEventListener.Get(button_1).onClick = GoToGamePreparation;
        UIEventListener.Get(button_2).onClick = GoToGamePreparation;
        UIEventListener.Get(button_3).onClick = GoToGamePreparation;
        UIEventListener.Get(button_4).onClick = GoToGamePreparation;
        UIEventListener.Get(button_5).onClick = GoToGamePreparation;
        UIEventListener.Get(button_6).onClick = GoToGamePreparation;
        // ShowPVPCost reads the raceInfo field, so ShowUI must already have set it when Start
        // runs.
        ShowPVPCost();
        userInfo = DataUserManager.Singleton().GetUserInfo();
    }

    void OnEnable()
    {
        // Making reqTime equal repTime lets ReqPingInfo send at once, even if a reply was lost
        // before the screen was last disabled.
        reqTime = repTime;
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PING, OnHandleRepPingInfo);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PING, OnHandleRepPingInfo);
    }

    void Update()
    {
    }

    void FixedUpdate()
    {
        // Once the countdown runs out it resets to 0.2 and tries a ping, so attempts go out at
        // most about every 0.2 seconds.
        if (currentTimeSpan > 0) {
            currentTimeSpan -= Time.fixedDeltaTime;
        } else {
            currentTimeSpan = countDownTimeSpan;
            ReqPingInfo();
        }
    }

    private void ShowPVPCost()
    {
        pvpCostConfig = DataConfigPVPCost.Singleton();
        pvpRewardConfig = DataConfigPVPReward.Singleton();
        // Six-player races read reward model 2, and every other model reads 1. Grades 1 to 6 fill
        // the six reward labels in order.
        uint model = (raceInfo.m_RaceModel == PvpModel.SIX) ? 2u : 1u;
        reward_1.text = pvpRewardConfig.GetPVPRewardValue(model,1).ToString();
        reward_2.text = pvpRewardConfig.GetPVPRewardValue(model,2).ToString();
        reward_3.text = pvpRewardConfig.GetPVPRewardValue(model,3).ToString();
        reward_4.text = pvpRewardConfig.GetPVPRewardValue(model,4).ToString();
        reward_5.text = pvpRewardConfig.GetPVPRewardValue(model,5).ToString();
        reward_6.text = pvpRewardConfig.GetPVPRewardValue(model,6).ToString();
    }
    
    private void GoToGamePreparation(GameObject button)
    {
        // Buttons are matched by GameObject name, so the six need distinct names. If none match,
        // carQuality keeps its earlier value.
        if (button.name == button_1.name) {
            raceInfo.carQuality = (int)Quality.Gray;
        } else if (button.name == button_2.name) {
            raceInfo.carQuality = (int)Quality.White;
        } else if (button.name == button_3.name) {
            raceInfo.carQuality = (int)Quality.Blue;
        } else if (button.name == button_4.name) {
            raceInfo.carQuality = (int)Quality.Purple;
        } else if (button.name == button_5.name) {
            raceInfo.carQuality = (int)Quality.Yellow;
        } else if (button.name == button_6.name) {
            raceInfo.carQuality = (int)Quality.Orange;
        }
        // The checks run in a fixed order: coins, then stamina, then ping. The first failure shows
        // its own prompt and stops the flow.
        if (userInfo.CoinCount < pvpCostConfig.GetPVPCostConfigInfo((uint)raceInfo.carQuality).CostValue) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                new UITipShowInfo(Localization.Get("UITIP_HINT", true),
                                  Localization.Get("RACE_NOGOLD", true),
                                  new string[]{ Localization.Get("UITIP_SUBMIT", true) },
                                  null,
                                  GoToShop,
                                  4,
                                  true,true));
            return;
        }
        if (userInfo.PhysicalCount < 1f) {
            GoToBuyPhysical(0,null);
            return;
        }
        LogManager.Log("平均Ping值:"+ GetAveragePing(pingList) + " 样本个数：" + pingList.Count);
        int ping = GetAveragePing(pingList);
        // With no samples the average is 999, so a missing measurement is compared as 999 ms.
        if (ping > DataConfigGame.Ping) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                new UITipShowInfo(Localization.Get("UITIP_HINT", true),
                                  Localization.Get("UITIP_NET_STATE_NOTGOOD", true),
                                  new string[]{ Localization.Get("UITIP_SUBMIT", true) },
                                  null,
                                  null,
                                  null,
                                  true,true));
            // The cast to ushort keeps only the low 16 bits of the average.
            SendHighPing((ushort)ping);
            return;
        }
        // This warning does not block the flow, and the next screen still opens.
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork) {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                new UITipShowInfo(Localization.Get("UITIP_HINT", true),
                                  Localization.Get("UITIP_NET_STATE_WIFI", true),
                                  new string[]{ Localization.Get("UITIP_SUBMIT", true) },
                                  null,
                                  null,
                                  null,
                                  true,true));
        }
        // Clears cars left over from an earlier visit before RaceInfo is passed on.
        raceInfo.selectedCarIDs.Clear();
        ShowUIInfo showInfo = new ShowUIInfo();
        showInfo.UIName = "UIOnlineRaceCarSelection";
        showInfo.pSender = raceInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
    }
    
    protected void GoToShop(int index, object vObj)
    {
        if (index == 0) {
            LogManager.Log("进入商城！");
            ShowUIInfo showInfo = new ShowUIInfo();
            showInfo.UIName = "UIShop";
            // Index 0 is the first dialog button. A vObj of 3 opens the shop with 5, and any other
            // int with 1. A null or non-int vObj throws on the unboxing cast.
            showInfo.pSender = (uint)((int)vObj == 3 ? 5 : 1);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
        }
    }
    
    public override void ShowUI(object pSender)
    {
        // Zeroing both times makes reqTime equal repTime, so the next attempt can send.
        reqTime = 0.0f;
        repTime = 0.0f;
        this.pingList.Clear();
        // A null sender keeps the previous RaceInfo. A sender that is not a RaceInfo sets the
        // field to null through the as cast.
        if (pSender != null) {
            raceInfo = pSender as RaceInfo;
        }
    }
    
    private void OnClickReturn()
    {
        LogManager.Log("返回！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIOnlineRaceGradeSelection");
    }
    
    private void ReqPingInfo()
    {
        // Skips sending while a request is unanswered, so only one ping is in flight at a time.
        if (reqTime > repTime) {
            return;
        }
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_PING, elemPing);
        reqTime = Time.realtimeSinceStartup;
    }
    
    private object OnHandleRepPingInfo(object pSender)
    {
        // The reply time closes the pair started by ReqPingInfo. For example, a request at 10.000
        // s and a reply at 10.085 s give 85 ms.
        repTime = Time.realtimeSinceStartup;
        int ping = GetPing();
        netSpeed.text = ping + "毫秒";
        // The oldest sample is dropped before adding once there are more than five, so the list
        // holds at most six. For example, six samples become five, then six again.
        if (pingList.Count > 5) {
            pingList.RemoveAt(0);
        }
        pingList.Add(ping);
        return null;
    }
    
    private int GetPing()
    {
        float currSpan = repTime - reqTime;
        // A zero or negative span is reported as 0 ms instead of a negative delay.
        if (currSpan <= 0) {
            return 0;
        }
        return (int)(currSpan * 1000);
    }
    
    private int GetAveragePing(List<int> pings)
    {
        // Works on a copy, so removing the extremes leaves the field's samples intact.
        pings = new List<int>(pings);
        if (pingList.Count == 0) {
            return 999;
        } else if (pingList.Count <= 2) {
            return GetAverageValueInList(pings);
        } else {
            // The loop ends with minValue holding the largest sample and maxValue the smallest,
            // and both are then removed. For example, 40, 90, 50, 60 drop to 50, 60, which average
            // 55. Remove takes out only the first match, so with duplicates one copy of each
            // stays.
            int minValue = pingList[0];
            int maxValue = pingList[0];
            for(int i = 0; i < pingList.Count; i++) {
                if (pingList[i] > minValue) {
                    minValue = pingList[i];
                }
                if (pingList[i] < maxValue) {
                    maxValue = pingList[i];
                }
            }
            pings.Remove(minValue);
            pings.Remove(maxValue);
            return GetAverageValueInList(pings);
        }
    }
    
    /// <summary>
    /// The list is never empty here, because three or more samples less two extremes still leave at
    /// least one. Integer truncation means 55.5 gives 55.
    /// </summary>
    private int GetAverageValueInList(List<int> pings)
    {
        float total = 0;
        for(int i = 0; i < pings.Count; i++) {
            total += pings[i];
        }
        return (int)(total / pings.Count);
    }
    
    private void GoToBuyPhysical(int index, object vObj)
    {
        if (index == 0) {
            // The stamina purchase request is sent only when stamina is below
            // DataConfigGame.EnergyBuying. Otherwise a notice is shown instead.
            if (userInfo.PhysicalCount >= DataConfigGame.EnergyBuying) {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                          new UITipShowInfo(Localization.Get("UITIP_HINT", true),
                                            Localization.Get("SHOP_16", true),
                                            new string[] { Localization.Get("COMMON_KNOW", true) }, 
                                            null,
                                            null,
                                            null,
                                            true,true));
            } else {
                ShopDataManager.Singleton().reqBuyPower();
            }
        }
    }
    
    private void SendHighPing(ushort ping)
    {
        // Reports the rejected join to the server with the measured delay, the race model and the
        // chosen grade, each narrowed to its field's type.
        ReqInsPVPFail req = new ReqInsPVPFail();
        req.delay_time = ping;
        req.modle = (byte)raceInfo.m_RaceModel;
        req.level = (byte)raceInfo.carQuality;
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_INTEGRAL_PVP_FAIL, req);
    }
}
