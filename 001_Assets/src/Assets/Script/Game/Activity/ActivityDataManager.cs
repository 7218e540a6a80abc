/*
 * Tracks whether the activity panel should pop up, and whether each timed activity is finished or
 * has an unclaimed reward, by reading user data and the activity, shop, car and VIP configs
 * through singletons. Event handlers registered in OnEnable set a pending-popup flag from level
 * loads, game overs and task changes, and callers consume that flag once through GetNeedUppop.
 * Most Get...Finished checks end in CheckOverTime, which compares server time with each activity's
 * configured start and duration, and GetAllFinished combines them. Sign-in and code-redemption
 * requests are checked here first and then forwarded to ActivityNetManager.
 */
using UnityEngine;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.unit;
using zenvodor.app.scene;
using zenvodor.app.award;

/// <summary>
/// 活动数据控制器
/// </summary>
public class ActivityDataManager : DataUserBase {
    /// <summary>
    /// Activity ids, used both as keys for DataConfigActivity lookups and as the cases of
    /// HasReward(uint).
    /// </summary>
    public const uint Act_Active = 1;
    public const uint Act_Recharge = 2;
    public const uint Act_Card = 3;
    public const uint Act_LimitedBuying = 4;
    public const uint Act_GoodCar = 5;
    public const uint Act_Sign = 6;
    public const uint Act_Gold = 7;
    public const uint Act_Code = 8;
    public const uint Act_Refit = 9;
    public const uint Act_Overflow_Refit = 10;
    /// <summary>
    /// 是否被打开
    /// </summary>
    public static bool isOpened = false;
    /// <summary>
    /// 是否需要弹窗
    /// </summary>
    private bool needUppop = false;
    /// <summary>
    /// 弹窗期间更新
    /// </summary>
    public int uppop_tagID = 0;
    /// <summary>
    /// 是否在等待回调
    /// </summary>
    public static bool waitPay30CardCallback = false;
    /// <summary>
    /// The three pay-wait flags are static, so they outlive this component; OnHandlePayNotFinish
    /// and SetIsInit(false) clear all three together.
    /// </summary>
    public static bool waitPayForeverCardCallback = false;
    public static bool waitPayAceCardCallback = false;

    public ActivityDataManager() { }

    private static ActivityDataManager m_instance = null;
    /// <summary>
    /// Null until Awake runs; if several instances wake, the last one assigned wins.
    /// </summary>
    public static ActivityDataManager Instance { get { return m_instance; } }

    void Awake() { m_instance = this; }

    //是否是第一次加载
    bool isFrist = true;
    /// <summary>
    /// Only a false argument resets state: it rearms the first-level-load popup check and clears
    /// the popup and pay-wait flags. True, as OnEnable passes, only reaches the base class.
    /// uppop_tagID is not reset here.
    /// </summary>
    public override void SetIsInit( bool IsInit ) {
        base.SetIsInit( IsInit );
        if (IsInit) {
            return;
        }
        isFrist = true;
        isOpened = false;
        needUppop = false;
        waitPay30CardCallback = false;
        waitPayForeverCardCallback = false;
        waitPayAceCardCallback = false;

    }

    /// <summary>
    /// Reports initialised unconditionally, whatever was passed to SetIsInit.
    /// </summary>
    public override bool GetIsInit( ) {
        return true;
    }

    /// <summary>
    /// Keep this list in step with OnDisable so that disabling removes every handler added here.
    /// </summary>
    void OnEnable( ) {
        RegistEvent( GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleLevelFinish );
        RegistEvent( GameEvent.WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION, OnHandleNotifyCharModification );
        RegistEvent( GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, OnHandlePayNotFinish );
        RegistEvent( GameEvent.WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, OnHandleOnlineAwardsInfo );
        RegistEvent( GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnHandleFightGameOver );//关卡失败
        RegistEvent( GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CODE_RESULT, OnHandleActiveCodeResult );//兑换码请求完成
        RegistEvent( GameEvent.EventTask.TASK_ADD, OnHandleTaskUpdate );//添加任务
        RegistEvent( GameEvent.EventTask.TASK_UPDATE, OnHandleTaskUpdate );//更新任务
        SetIsInit( true );
    }

    void OnDisable( ) {
        UnRegistEvent( GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleLevelFinish );
        UnRegistEvent( GameEvent.WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION, OnHandleNotifyCharModification );
        UnRegistEvent( GameEvent.SysEvent.ACT_CARD_PAY_NOT_FINISHED, OnHandlePayNotFinish );
        UnRegistEvent( GameEvent.WebEvent.kMSGIDX_REP_ONLINE_AWARDS_INFO, OnHandleOnlineAwardsInfo );
        UnRegistEvent( GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnHandleFightGameOver );//关卡失败
        UnRegistEvent( GameEvent.WebEvent.kMSGIDX_REP_ACTIVE_CODE_RESULT, OnHandleActiveCodeResult );//兑换码请求完成
        UnRegistEvent( GameEvent.EventTask.TASK_ADD, OnHandleTaskUpdate );//添加任务
        UnRegistEvent( GameEvent.EventTask.TASK_UPDATE, OnHandleTaskUpdate );//更新任务
    }

    /// <summary>
    /// The popup condition is evaluated only on the first level load after a reset, so later loads
    /// do not overwrite needUppop; a true result waits until GetNeedUppop reads it.
    /// </summary>
    object OnHandleLevelFinish( object arg ) {
        //防止进关卡后，弹窗影响战斗时的操作和显示;故使用第一次加载
        if (isFrist) {
            isFrist = false;
            //检测是否需要弹窗
            needUppop = CheckUppop();
        }
        return null;
    }

    /// <summary>
    /// Any character-data change is rebroadcast as ACT_UPDATE so listeners can refresh activity
    /// state.
    /// </summary>
    public object OnHandleNotifyCharModification( object pSend ) {
        SendEvent( GameEvent.EventActivity.ACT_UPDATE );
        return null;
    }

    /// <summary>
    /// An unfinished card payment ends all three pay waits, not only the one that was started.
    /// </summary>
    public object OnHandlePayNotFinish( object pSend ) {
        waitPay30CardCallback = false;
        waitPayForeverCardCallback = false;
        waitPayAceCardCallback = false;
        return null;
    }

    object OnHandleOnlineAwardsInfo( object pSender ) {
        RepOnlineAwardsData _data = (RepOnlineAwardsData)pSender;
        if (_data != null) {
            // Only an acknowledged online-award receipt counts as a claimed sign-in: online_awards
            // becomes 0, which makes HasSignReward false, before ACT_UPDATE is sent.
            if (_data.info.online_type == OnlineType.kOnlineAward &&
                _data.info.op_type == OpOnlineAwardsType.kRecvAck) {
                DataUserManager.Singleton().GetUserInfo().online_awards = 0;
                SendEvent(GameEvent.EventActivity.ACT_UPDATE);
            }
        }
        return null;
    }

    /// <summary>
    /// A game over on the level whose m_ID equals activity_pass_checkpoint queues the popup; any
    /// other level, or no current level, leaves needUppop unchanged.
    /// </summary>
    object OnHandleFightGameOver(object pSender) {
        if (GameSceneManager.Singleton().mCurrentLevel != null) {
            bool pass = DataConfigGame.activity_pass_checkpoint == GameSceneManager.Singleton().mCurrentLevel.m_ID;
            if (pass) {
                needUppop = true;
            }
        }
        return null;
    }

    object OnHandleActiveCodeResult( object pSender ) {
        RepActiveCodeResult data = (RepActiveCodeResult)pSender;
        if (data != null) {
            string s = string.Empty;
            // Any result other than 1 or 0 gets the generic message with the raw code appended,
            // e.g. result 3 shows the UIActivity_27 text followed by ",result = 3".
            if (data.result == 1) {
                s = Localization.Get("UIActivity_25");
            }
            //status:1:已领取，0:次数已用完，其他:无效
            else if (data.result == 0) {
                s = Localization.Get("UIActivity_26");
            }
            else {
                s = Localization.Get("UIActivity_27") + ",result = " + data.result;
            }
            TipManager.Instance.ShowTip(s);
        }
        return null;
    }

    /// <summary>
    /// A task queues the popup only when it is non-null, in its draw state and linked to a nonzero
    /// activity tag; that tag is stored in uppop_tagID, overwriting any earlier one.
    /// </summary>
    object OnHandleTaskUpdate( object pSender ) {
        TaskInfo info = (TaskInfo)pSender;
        if (info == null) {
            return null;
        }
        if (info.isDrawState == false) {
            return null;
        }
        if (info.config.act_tagID == 0) {
            return null;
        }
        needUppop = true;
        uppop_tagID = (int)info.config.act_tagID;
        return null;
    }

    /// <summary>
    /// 购买金砖
    /// </summary>
    public void ReqAwardCostGift( ) {
        //金砖金砖过期货币保护
        ActivityNetManager.Instance.ReqAwardCostGift();
    }

    /// <summary>
    /// 红包豪礼
    /// </summary>
    public void ReqReceiveVipCardReward() {
        // Sent without a local eligibility check; HasCardReward is not consulted here.
        ActivityNetManager.Instance.ReqReceiveVipCardReward();
    }

    /// <summary>
    /// 每日签到
    /// </summary>
    public void ReqOnlineReceiveAwards() {
        //签到过期
        if (!CanSign()) {
            return;
        }
        // Reached only when CanSign passes; an expired sign-in activity shows the UIActivity_5 tip
        // instead of sending.
        ActivityNetManager.Instance.ReqOnlineReceiveAwards();
    }

    public void ReqDrawCodeAward( string code, bool showWarn = true ) {
        //兑换码过期
        if (!CanDrawCodeAward(code, showWarn)) {
            return;
        }
        // Reached only after ActivityCodeCheck.CheckCode accepts the code; showWarn is passed
        // through to that check.
        ActivityNetManager.Instance.ReqDrawCodeAward(code);
    }

    /// <summary>
    /// Finished once a first-recharge gift has been claimed (costGiftCount &gt; 0) or the recharge
    /// activity has expired.
    /// </summary>
    public bool GetRechargeFinished() {
        DataUserInfo info = DataUserManager.Singleton().GetUserInfo();
        //首充判断
        if (info.costGiftCount > 0) {
            return true;
        }
        //超时判断
        if (CheckOverTime(Act_Recharge)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finished only when every car in the activity's Goods list is owned and the activity has also
    /// expired; a missing activity or shop config logs an error and reports unfinished. With an
    /// empty Goods list the result rests on the time check alone.
    /// </summary>
    public bool GetGoodCarFinished() {
        ActivityConfigInfo config = DataConfigActivity.Singleton().GetActivityConfigInfo(Act_GoodCar);
        if (config == null) {
            LogManager.LogError("读取豪车大派送活动配置信息出错,活动ID = " + Act_GoodCar);
            return false;
        }
        int count = config.Goods.Count;
        for (int i = 0; i < count; ++i) {
            uint shopId = config.Goods[i];
            ShopConfigInfo shopConfigInfo = DataConfigShop.Singleton().getShopConfigInfo(shopId);
            if (shopConfigInfo == null) {
                LogManager.LogError("读取shop配置信息出错,ID = " + shopId);
                return false;
            }
            //商品是否购买完成：商品为车才能持续到活动规定的时间
            uint carid = shopConfigInfo.Gain_Resource_Type;
            bool isHaveCar = DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(carid);
            if (!isHaveCar) {
                return false;
            }
        }
        //超时判断
        if (CheckOverTime(config.id)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finished when the VIP level has reached the configured maximum with no VIP reward left, or
    /// when the gold activity has expired.
    /// </summary>
    public bool GetGoldFinished() {
        uint maxLv = DataConfigVip.Singleton().maxLv;
        //购买VIP:大于最高vip等级并且没有vip奖励
        if ((DataUserManager.Singleton().GetUserInfo().VipLevel >= maxLv) && !GlobalDataManager.Singleton().IsHaveVipReward()) {
            return true;
        }
        //超时判断
        if (CheckOverTime(Act_Gold)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The number of login-reward config entries is taken as the number of sign-in days; e.g. with
    /// 7 entries, a last_enter_day_count of 7 or more means finished.
    /// </summary>
    public bool GetSignAwardFinished() {
        int count = DataConfigLoginReward.Singleton().infoDic.Count;
        //当签到天数大于最大签到天数
        //服务器：user_vip_web_info lastenterdaycount 之前签到天数
        //经确认，签到请求成功后，会立即更新客户端数据，直接获取里面字段判断即可，不用做其他判断
        if (DataUserManager.Singleton().GetUserInfo().last_enter_day_count >= count) {
            return true;
        }
        //超时判断
        if (CheckOverTime(Act_Sign)) {
            return true;
        }
        return false;
    }

    public bool GetColorfulCardFinished() {
        //超时判断
        if (CheckOverTime(Act_Card)) {
            return true;
        }
        return false;
    }

    public bool GetLimitedBuyingFinished() {
        ActivityConfigInfo config = DataConfigActivity.Singleton().GetActivityConfigInfo(Act_LimitedBuying);
        if (config == null) {
            LogManager.LogError("读取限时大抢购活动配置信息出错,活动ID = " + Act_LimitedBuying);
            return false;
        }
        // Only the first shop id in Goods is checked, so the config needs at least one entry;
        // unlike the good-car check, owning that one car is enough, with expiry as the fallback.
        uint shopId = config.Goods[0];
        ShopConfigInfo shopConfigInfo = DataConfigShop.Singleton().getShopConfigInfo(shopId);
        if (shopConfigInfo == null) {
            LogManager.LogError("读取shop配置信息出错,ID = " + shopId);
            return false;
        }
        //商品是否购买完成
        uint carid = shopConfigInfo.Gain_Resource_Type;
        // A missing car config reports unfinished even when the shop entry exists.
        CarConfigInfo carConfigInfo = DataConfigCar.Singleton().getCarConfigInfo(carid);
        if (carConfigInfo == null) {
            LogManager.LogError("读取car配置信息出错,ID = " + carid);
            return false;
        }
        bool isHaveCar = DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(carid);
        if (isHaveCar) {
            return true;
        }
        //超时判断
        if (CheckOverTime(config.id)) {
            return true;
        }
        return false;
    }

    public bool GetActiveFinished() {
        //超时判断
        if (CheckOverTime(Act_Active)) {
            return true;
        }
        return false;
    }

    public bool GetCodeFinished() {
        //超时判断
        if (CheckOverTime(Act_Code)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 改造（投票）投票活动:限时
    /// </summary>
    public bool GetRefitFinished() {
        if (CheckOverTime(Act_Refit)) {
            return true;
        }
        return false;
    }

    public bool GetOverflowRefitFinished() {
        if (CheckOverTime(Act_Overflow_Refit)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Duration 0 counts as not expired, a negative Duration as always expired, and a positive one
    /// expires once server time reaches startTime + Duration: with startTime 1000 and Duration 600,
    /// time 1599 gives false and 1600 gives true. A missing config logs an error and returns false,
    /// so an activity whose finish test rests only on this check stays unfinished.
    /// </summary>
    public bool CheckOverTime(uint id) {
        ActivityConfigInfo config = DataConfigActivity.Singleton().GetActivityConfigInfo(id);
        if (config == null) {
            LogManager.LogError("读取活动配置信息出错,活动ID = " + id);
            return false;
        }
        bool isOut = false;
        //duration
        //0：不存在；
        //-1：永久；
        //大于0：限时
        if (config.Duration == 0) {
            return false;
        }
        else if (config.Duration < 0) {
            return true;
        }
        else if (config.Duration > 0) {
            if (TimeUtils.CurrentServerTime >= (config.startTime + config.Duration)) {
                isOut = true;
            }
        }
        return isOut;
    }

    /// <summary>
    /// 所有状态都已完成
    /// </summary>
    public bool GetAllFinished() {
        // Checks stop at the first unfinished activity, so later getters, and any errors they
        // would log, are skipped; all ten must be finished for true.
        if (!GetRechargeFinished()) {
            return false;
        }

        if (!GetGoodCarFinished()) {
            return false;
        }


        if (!GetGoldFinished()) {
            return false;
        }

        if (!GetSignAwardFinished()) {
            return false;
        }

        if (!GetColorfulCardFinished()) {
            return false;
        }
        //豪车大派送，
        if (!GetLimitedBuyingFinished()) {
            return false;
        }

        if (!GetActiveFinished()) {
            return false;
        }

        if (!GetCodeFinished()) {
            return false;
        }
        if (!GetRefitFinished()) {
            return false;
        }
        if (!GetOverflowRefitFinished()) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares the instance id in the last played career entry with activity_pass_checkpoint; no
    /// entry or no pass info counts as not passed.
    /// </summary>
    public bool PassActivityCheckpoint() {
        CarrerClientEle info = DataUserManager.Singleton().GetUserInstance().GetLastPlayedCareerEleInfo();
        if (info != null && info.pass_info != null) {
            if (info.pass_info.instance_id >= DataConfigGame.activity_pass_checkpoint) {
                return true;
            }
            else if (info.pass_info.instance_id < DataConfigGame.activity_pass_checkpoint) {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// The popup is wanted only when the checkpoint is passed and at least one activity is still
    /// unfinished.
    /// </summary>
    bool CheckUppop() {
        //活动状态
        //先判断是否通关活动检查关
        if (PassActivityCheckpoint() && !GetAllFinished()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Read-once: a true result clears needUppop, so a second call returns false until a handler or
    /// the level-load check sets it again.
    /// </summary>
    public bool GetNeedUppop() {
        bool v = false;
        if (needUppop) {
            v = true;
            needUppop = false;
        }
        return v;
    }

    /// <summary>
    /// 是否有首充奖励
    /// </summary>
    public bool HasFristRechargeReward( ) {
        DataUserInfo info = DataUserManager.Singleton().GetUserInfo();
        // A first-recharge reward is pending when diamonds have been bought but the cost gift has
        // not yet been claimed.
        bool v = (info.totalBuyDiamond > 0) && !(info.costGiftCount > 0);
        return v;
    }

    /// <summary>
    /// 是否有红包豪礼
    /// </summary>
    public bool HasCardReward( ) {
        // A card reward is pending only for card levels 1 and 2 while it is unreceived; level 0
        // never has one.
        DataUserInfo info = DataUserManager.Singleton().GetUserInfo();
        //红包豪礼
        //vip_card_lv:2:ace,1:forever,0:none
        if (info.vip_card_lv == 2 ||
            info.vip_card_lv == 1) {
            //has_rec_vip_card_reward:true:已领取，false:未领取
            if (!info.has_rec_vip_card_reward) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否有贵族奖励
    /// </summary>
    public bool HasVipReward( ) {
        //vip
        //领取
        bool v = GlobalDataManager.Singleton().IsHaveVipReward();
        return v;
    }

    /// <summary>
    /// 是否有签到奖励
    /// </summary>
    public bool HasSignReward( ) {
        //签到
        //online_awards:0:已领取，1:未领取
        DataUserInfo info = DataUserManager.Singleton().GetUserInfo();
        bool v = info.online_awards == 1;
        return v;
    }

    /// <summary>
    /// 是否有活动奖励
    /// </summary>
    public bool HasActiveReward( ) {
        bool v = ActivityActiveDataManager.Singleton().GetIsCountGetReward();
        return v;
    }

    /// <summary>
    /// 是否有指定id的奖励
    /// </summary>
    public bool HasReward( uint id ) {
        // Only five activity ids have reward checks; GoodCar, LimitedBuying, Code, Refit,
        // Overflow_Refit and unknown ids return false.
        switch (id) {
            case Act_Card:
                return HasCardReward();
            case Act_Gold:
                return HasVipReward();
            case Act_Recharge:
                return HasFristRechargeReward();
            case Act_Sign:
                return HasSignReward();
            case Act_Active:
                return HasActiveReward();
            default:
                return false;
        }
    }

    /// <summary>
    /// True if any of the same five reward checks holds, tried in a fixed order and stopping at the
    /// first hit.
    /// </summary>
    public bool HasReward( ) {
        if (HasCardReward()) {
            return true;
        }
        if (HasVipReward()) {
            return true;
        }
        if (HasFristRechargeReward()) {
            return true;
        }
        if (HasSignReward()) {
            return true;
        }
        if (HasActiveReward()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否超时
    /// </summary>
    public bool IsOverTime( uint id, bool showWarn = true ) {
        // The UIActivity_5 tip appears only when the activity has expired and showWarn is true;
        // the return value is CheckOverTime's either way.
        bool v = CheckOverTime(id);
        string s = string.Empty;
        if (v) {
            if (showWarn) {
                s = Localization.Get("UIActivity_5");
                TipManager.Instance.ShowTip(s);
            }
            return true;
        }
        return v;
    }

    /// <summary>
    /// 是否可领取兑换码奖励
    /// </summary>
    public bool CanDrawCodeAward( string code, bool showWarn = true ) {
        if (!ActivityCodeCheck.CheckCode(code, showWarn)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 是否可以签到
    /// </summary>
    public bool CanSign( bool showWarn = true ) {
        //签到
        if (IsOverTime(Act_Sign, showWarn)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns 0 for a null config; otherwise Acceleration squared over four times
    /// AccelerationDecay, scaled by 1 + N2OMaxSpeedUp, e.g. 20, 2 and 1 give 400 / 8 * 2 = 100
    /// before the cast to int.
    /// </summary>
    public int GetCarSpeed(CarConfigInfo car_config) {
        if (car_config == null) {
            return 0;
        }
        int speed = (int)(car_config.Acceleration * car_config.Acceleration / (4 * car_config.AccelerationDecay) 
            * (1 + car_config.N2OMaxSpeedUp));
        return speed;
    }
}
