/*
 * Keeps the local player's character state as sent by the server and keeps it current while the
 * game runs. A full character-info message overwrites nearly every field at once. Later
 * modification notices carry packed records that are decoded and routed through a table keyed by
 * UnitModType, which Awake builds. Each routed handler stores the new value and broadcasts a
 * field-specific event that carries the old value. The class also keeps a decal-ownership bitfield
 * and the client settings, and runs an energy refill countdown: it pins a server-derived remaining
 * time to the local realtime clock and works out the remaining time and progress each time they
 * are read.
 */
using CodeStage;
using static GameEvent;
using Net;
using System;
using System.Collections.Generic;
using zenvodor.app.unit;
using static zenvodor.protocol.ss2c;
using UnityEngine;

public class DataUserInfo : DataUserBase
{
    /// <summary>
    /// Signature shared by every per-field handler in the dispatch table. The argument is only that
    /// record's payload bytes, already cut from the notice buffer, so each handler decodes from
    /// offset 0 at the width it expects.
    /// </summary>
    public delegate void HandleCharacterInfoFieldChange(byte[] data);

    public uint ID = 2u;
    public ushort Title;
    public ushort title_max;
    public uint Account_id;
    public string UserName = "玩家名称";
    public string QQName = "QQName";
    /// <summary>
    /// Energy count, kept as a float. The value 5 is used as the full mark in PhyaicalCountDown, in
    /// the login snapshot handler and in the energy change handler. At or above 5 no refill
    /// countdown runs.
    /// </summary>
    public float PhysicalCount = 5f;
    public byte VipLevel = 1;
    public ulong MaxCoin;
    public uint Flags;
    public uint car_team_idx;
    public byte pic_id;
    public uint morale;
    public uint car_master_times;
    public uint total_star;
    public uint totalBuyDiamond;
    public byte be_present_energy_count;
    public uint online_record_day;
    public byte last_enter_day_count;
    public uint vip_verify_day;
    public byte online_awards;
    public byte vip_online_awards;
    public byte vacation_online_awards;
    public ulong vip_forever_reward_flag;
    public byte reaction_level;
    public byte control_level;
    public byte drift_level;
    public byte injection_two_level;
    public byte injection_ultimate_level;
    public uint physicalCountDownTime;
    public ushort treasure_step_count;
    public uint treasure_play_count;
    public ushort treasure_free_count;
    public ushort treasure_honour_count;
    public uint instance_backup_id;
    public uint instance_backup_duration;
    public uint last_update_physical_time;
    public ushort buy_physical_count;
    /// <summary>
    /// Number of automatic energy refills already used. Once it reaches physicalMaxRecoveryCount,
    /// PhyaicalCountDown reports no countdown even when energy is below 5.
    /// </summary>
    public byte physicalAutoRecoverCount;
    /// <summary>
    /// Replaced as a whole object by both the snapshot and the client-settings reply. Its guide
    /// flag is copied into UIGuideManager each time it is replaced.
    /// </summary>
    public CharacterClientSettings bin_client_settings = new CharacterClientSettings();
    /// <summary>
    /// Holds flagList, a byte array used as a bitfield with one bit per decal index.
    /// OnHandleCarDecalsFlagUpdate edits it bit by bit, and the login snapshot replaces it whole.
    /// </summary>
    public CharacterDecalsFlagData decalsFlagData = new CharacterDecalsFlagData();
    public uint pvp_score;
    public uint pvp_total_times;
    public uint pvp_win_times;
    public ushort newHandAwardStep;
    public uint car_team_period;
    public byte costGiftCount;
    public uint chapterRewardFlag;
    public uint classicalTotalScore;
    public byte vip_card_lv;
    public uint vip_card_end_time;
    public bool has_rec_vip_card_reward;
    public uint code_key_flag;
    public uint noble_gift_lv;
    public uint create_time;
    public byte lottery_free_count;
    public byte lottery_copper_count;
    public uint lottery_op_time;
    public ushort active_sum;
    public ushort active_award_flag;
    public uint group;
    public byte hasExchangeClassicalIntegral;
    public uint group_gift_flag;

    /// <summary>
    /// These backing fields use the Obscured wrapper types from the CodeStage namespace. The public
    /// properties below convert them to and from plain numbers with casts, so every other piece of
    /// code works only with ordinary ulong, uint, int and byte values.
    /// </summary>
    private CodeStage.ObscuredULong m_CoinCount;

    private CodeStage.ObscuredULong m_DiamondCount;

    private CodeStage.ObscuredUInt m_cup;

    private CodeStage.ObscuredInt m_freeLotteryTime;

    private CodeStage.ObscuredInt m_treasure_box_free_count;

    private CodeStage.ObscuredByte m_select_reaction_level;

    private CodeStage.ObscuredByte m_select_control_level;

    private CodeStage.ObscuredByte m_select_drift_level;

    private CodeStage.ObscuredByte m_select_injection_two_level;

    private CodeStage.ObscuredByte m_select_injection_ultimate_level;

    private CodeStage.ObscuredUInt m_honor;

    public byte pictureId;
    public uint realm_idx;
    public string sign_name;

    /// <summary>
    /// Maps each modification type to the handler that decodes its payload. Awake fills it, so it
    /// must exist before any modification notice arrives. Dictionary.Add throws on a duplicate key,
    /// so each UnitModType may be registered only once.
    /// </summary>
    private Dictionary<UnitModType, HandleCharacterInfoFieldChange> _typeToFuncHandle;

    /// <summary>
    /// Cached output of PhyaicalCountDown. The CurrentCountDownTime and PhysicalPercent getters
    /// rewrite it on every read, so the stored value is only as fresh as the last read.
    /// </summary>
    private float currentCountDownTime;

    private float physicalPercent;

    /// <summary>
    /// Cap on automatic energy refills. It is loaded from DataConfigGame.EnergyRecovery when the
    /// snapshot arrives.
    /// </summary>
    public uint physicalMaxRecoveryCount;

    /// <summary>
    /// Local Time.realtimeSinceStartup value at which thisCountDownTime was last set. Resetting it
    /// together with thisCountDownTime restarts the countdown from the current moment.
    /// </summary>
    private float receivedPhysicalTime;

    /// <summary>
    /// Seconds of countdown remaining at the receivedPhysicalTime anchor. It is the full
    /// physicalCountDownTime after a reset, or a shorter value after login when the server reports
    /// that part of the interval has already passed.
    /// </summary>
    public uint thisCountDownTime;

    /// <summary>
    /// Plain view of the Obscured coin backing field. The cast in the getter and the implicit
    /// conversion in the setter are the only way the rest of the code reads or writes the stored
    /// value. The same pattern repeats for every Obscured-backed property below.
    /// </summary>
    public ulong CoinCount
    {
        get
        {
            return (ulong)this.m_CoinCount;
        }
        set
        {
            this.m_CoinCount = value;
        }
    }

    public ulong DiamondCount
    {
        get
        {
            return (ulong)this.m_DiamondCount;
        }
        set
        {
            this.m_DiamondCount = value;
        }
    }

    public uint cup
    {
        get
        {
            return (uint)this.m_cup;
        }
        set
        {
            this.m_cup = value;
        }
    }

    public int freeLotteryTime
    {
        get
        {
            return (int)this.m_freeLotteryTime;
        }
        set
        {
            this.m_freeLotteryTime = value;
        }
    }

    /// <summary>
    /// The only Obscured-backed property whose setter uses an explicit cast to the wrapper type.
    /// The others rely on implicit conversion.
    /// </summary>
    public int treasure_box_free_count
    {
        get
        {
            return (int)this.m_treasure_box_free_count;
        }
        set
        {
            this.m_treasure_box_free_count = (CodeStage.ObscuredInt)value;
        }
    }

    public byte select_reaction_level
    {
        get
        {
            return (byte)this.m_select_reaction_level;
        }
        set
        {
            this.m_select_reaction_level = value;
        }
    }

    public byte select_control_level
    {
        get
        {
            return (byte)this.m_select_control_level;
        }
        set
        {
            this.m_select_control_level = value;
        }
    }

    public byte select_drift_level
    {
        get
        {
            return (byte)this.m_select_drift_level;
        }
        set
        {
            this.m_select_drift_level = value;
        }
    }

    public byte select_injection_two_level
    {
        get
        {
            return (byte)this.m_select_injection_two_level;
        }
        set
        {
            this.m_select_injection_two_level = value;
        }
    }

    public byte select_injection_ultimate_level
    {
        get
        {
            return (byte)this.m_select_injection_ultimate_level;
        }
        set
        {
            this.m_select_injection_ultimate_level = value;
        }
    }

    public uint honor
    {
        get
        {
            return (uint)this.m_honor;
        }
        set
        {
            this.m_honor = value;
        }
    }

    /// <summary>
    /// Each read recalculates the countdown through PhyaicalCountDown, which also refreshes
    /// physicalPercent as a side effect. The result is clamped so it never goes below zero, and the
    /// clamped value is cached in currentCountDownTime.
    /// </summary>
    public float CurrentCountDownTime
    {
        get
        {
            this.PhyaicalCountDown(out this.currentCountDownTime, out this.physicalPercent);
            return this.currentCountDownTime = Math.Max(0f, this.currentCountDownTime);
        }
    }

    /// <summary>
    /// Also recalculates on every read, so the progress value tracks the realtime clock rather than
    /// the last update. It is not clamped the way the remaining time is.
    /// </summary>
    public float PhysicalPercent
    {
        get
        {
            this.PhyaicalCountDown(out this.currentCountDownTime, out this.physicalPercent);
            return this.physicalPercent;
        }
    }

    /// <summary>
    /// The target type codes tested here (3 diamonds, 4 coins, 7 energy, 57 honor) are the same
    /// offsets that the matching field handlers add to EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER.
    /// Any other code returns false. Example: TargetType 4 with MoneyCount 500 and CoinCount 800
    /// gives true. The energy case compares against the float PhysicalCount.
    /// </summary>
    public bool GetIsEnough(uint TargetType, uint MoneyCount)
    {
        if (TargetType == 3u && (ulong)MoneyCount <= this.DiamondCount)
        {
            return true;
        }
        if (TargetType == 4u && (ulong)MoneyCount <= this.CoinCount)
        {
            return true;
        }
        if (TargetType == 7u && MoneyCount <= this.PhysicalCount)
        {
            return true;
        }
        if (TargetType == 57u && (ulong)MoneyCount <= (ulong)this.honor)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares against ID, which the character-info snapshot sets. Before a snapshot arrives the
    /// field still holds its initial value.
    /// </summary>
    public bool IsMySelf(uint vUserId)
    {
        return vUserId == this.ID;
    }

    /// <summary>
    /// Only forwards to the base class. The snapshot handler calls it with true once every field
    /// has been loaded.
    /// </summary>
    public override void SetIsInit(bool IsInit)
    {
        base.SetIsInit(IsInit);
    }

    /// <summary>
    /// Each registration here has a matching UnRegistEvent in OnDisable. Adding a handler to one
    /// list means adding it to the other so the pair stays balanced.
    /// </summary>
    private void OnEnable()
    {
        base.RegistEvent(WebEvent.kMSGIDX_CHARACTER_INFO, new RegistFunction(this.OnHandleReceiveUserInfo));
        base.RegistEvent(WebEvent.kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE,new RegistFunction(this.OnHandleCarDecalsFlagUpdate));
        base.RegistEvent(WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION, new RegistFunction(this.OnHandleNotifyCharModification));
        base.RegistEvent(FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, new RegistFunction(this.OnHandleNameInfo));
        base.RegistEvent(WebEvent.kMSGIDX_REP_CLIENT_SETTINGS, new RegistFunction(this.OnHandleClientSetting));
    }

    private void OnDisable()
    {
        base.UnRegistEvent(WebEvent.kMSGIDX_CHARACTER_INFO, new RegistFunction(this.OnHandleReceiveUserInfo));
        base.UnRegistEvent(WebEvent.kMSGIDX_RACE_CAR_DECALS_FLAG_UPDATE,new RegistFunction(this.OnHandleCarDecalsFlagUpdate));
        base.UnRegistEvent(WebEvent.kMSGIDX_NOTIFY_CHAR_MODIFICATION, new RegistFunction(this.OnHandleNotifyCharModification));
        base.UnRegistEvent(FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, new RegistFunction(this.OnHandleNameInfo));
        base.UnRegistEvent(WebEvent.kMSGIDX_REP_CLIENT_SETTINGS, new RegistFunction(this.OnHandleClientSetting));
    }

    /// <summary>
    /// Unity runs Awake before OnEnable. This ensures the dispatch table exists before the
    /// modification-notice listener is registered and can be called.
    /// </summary>
    private void Awake()
    {
        this._typeToFuncHandle = new Dictionary<UnitModType, HandleCharacterInfoFieldChange>();
        this._typeToFuncHandle.Add(UnitModType.Type_Copper, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_Copper));
        this._typeToFuncHandle.Add(UnitModType.Type_Gold, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_Diamond));
        this._typeToFuncHandle.Add(UnitModType.Type_Physical, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_Physical));
        this._typeToFuncHandle.Add(UnitModType.Field_Physical_Recover_Count, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_PhysicalRecoverCount));
        this._typeToFuncHandle.Add(UnitModType.Type_VIP, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_vip_level));
        this._typeToFuncHandle.Add(UnitModType.Type_VIP_Forever_Reward_Flag, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_vip_forever_reward_flag));
        this._typeToFuncHandle.Add(UnitModType.Field_Total_Buy_Diamond, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_total_buy_diamond));
        this._typeToFuncHandle.Add(UnitModType.Field_Cost_Gift_Count, new HandleCharacterInfoFieldChange(this.handleGiftCountFieldChange));
        this._typeToFuncHandle.Add(UnitModType.Type_Morale, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_morale));
        this._typeToFuncHandle.Add(UnitModType.Type_React, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_reaction_level));
        this._typeToFuncHandle.Add(UnitModType.Type_Handle, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_control_level));
        this._typeToFuncHandle.Add(UnitModType.Type_Slide, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_drift_level));
        this._typeToFuncHandle.Add(UnitModType.Type_Two_Jet, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_injection_two_level));
        this._typeToFuncHandle.Add(UnitModType.Type_Ult_Jet, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_injection_ultimate_level));
        this._typeToFuncHandle.Add(UnitModType.Field_Treasure_Step_Count, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_treasure_step_count));
        this._typeToFuncHandle.Add(UnitModType.Field_Treasure_Play_Count, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_treasure_play_count));
        this._typeToFuncHandle.Add(UnitModType.Field_Treasure_Free_Count, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_treasure_free_count));
        this._typeToFuncHandle.Add(UnitModType.Field_Buy_Physical_Count, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_buy_physical_count));
        this._typeToFuncHandle.Add(UnitModType.Type_Cup, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChangeCupCount));
        this._typeToFuncHandle.Add(UnitModType.Field_Car_Team_Idx, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_CarTeamID));
        this._typeToFuncHandle.Add(UnitModType.Field_Treasure_Box_Free_Count, new HandleCharacterInfoFieldChange(this.handleCharacterInfoFieldChange_treasure_box_free_count));
        this._typeToFuncHandle.Add(UnitModType.Field_Hand_Award_Step, new HandleCharacterInfoFieldChange(this.OnHandleNewHandAwardStep));
        this._typeToFuncHandle.Add(UnitModType.Type_Chater_Reward_Flag, new HandleCharacterInfoFieldChange(this.OnHandleChaterRewardFlag));
        this._typeToFuncHandle.Add(UnitModType.Type_Honour, new HandleCharacterInfoFieldChange(this.OnHandleHonor));
        this._typeToFuncHandle.Add(UnitModType.Type_Vip_Card_Lv, new HandleCharacterInfoFieldChange(this.OnHandleVipCardLevel));
        this._typeToFuncHandle.Add(UnitModType.Type_Vip_Card_Has_Reward, new HandleCharacterInfoFieldChange(this.OnHandleVipCardHasReward));
        this._typeToFuncHandle.Add(UnitModType.Type_Noble_Gift_Lv, new HandleCharacterInfoFieldChange(this.OnHandleNobleGiftLevel));
        this._typeToFuncHandle.Add(UnitModType.Field_Last_Enter_Day_Count, new HandleCharacterInfoFieldChange(this.OnHandleLastEnterDayCount));
        this._typeToFuncHandle.Add(UnitModType.Type_Lottery_Free_Count, new HandleCharacterInfoFieldChange(this.OnHandleLotteryFreeCount));
        this._typeToFuncHandle.Add(UnitModType.Type_Lottery_Copper_Count, new HandleCharacterInfoFieldChange(this.OnHandleLotteryCopperCount));
        this._typeToFuncHandle.Add(UnitModType.Type_Lottery_Op_Time, new HandleCharacterInfoFieldChange(this.OnHandleLotteryOpTime));
        this._typeToFuncHandle.Add(UnitModType.Type_Activite_Sum, new HandleCharacterInfoFieldChange(this.OnHandleActiviteSum));
        this._typeToFuncHandle.Add(UnitModType.Type_Code_Key_Flag, new HandleCharacterInfoFieldChange(this.OnHandleCodeKeyFlag));
        this._typeToFuncHandle.Add(UnitModType.Type_Activite_Award_Flag, new HandleCharacterInfoFieldChange(this.OnHandleActiviteRewardFlag));
        this._typeToFuncHandle.Add(UnitModType.Type_ExchangeClassicFlag, new HandleCharacterInfoFieldChange(this.OnHandleExchangeClassicFlag));
        this._typeToFuncHandle.Add(UnitModType.Type_Treasure_Honour_Count, new HandleCharacterInfoFieldChange(this.OnHandleTreasureHonourCount));
        this._typeToFuncHandle.Add(UnitModType.Type_Car_Team_Id, new HandleCharacterInfoFieldChange(this.OnHandleGroupID));
    }

    private void Update()
    {
    }

    /// <summary>
    /// Replaces the whole settings object with the one in the reply, then pushes its guide function
    /// flag to UIGuideManager so that state follows the new settings.
    /// </summary>
    private object OnHandleClientSetting(object pSender)
    {
        RepClientSettings repClientSettings = pSender as RepClientSettings;
        this.bin_client_settings = repClientSettings.bin_client_settings;
        UIGuideManager.GuideFlag = this.bin_client_settings.client_settings.guide_function_flag;
        return null;
    }

    /// <summary>
    /// Each entry toggles one bit in decalsFlagData.flagList. The byte index is decals_idx / 8, and
    /// the mask is 2 raised to decals_idx % 8. opt_type 1 sets the bit only if it is clear, and
    /// opt_type 2 clears it only if it is set. Because the bit state is checked first, adding or
    /// subtracting the mask cannot carry into other bits. Example: decals_idx 13 gives byte 1 and
    /// mask 32; with that byte at 5 and opt_type 1 it becomes 37.
    /// </summary>
    private object OnHandleCarDecalsFlagUpdate(object pSender)
    {
        NotifyRaceCarDecalsFlagUpdate notifyRaceCarDecalsFlagUpdate =  pSender as NotifyRaceCarDecalsFlagUpdate;

        for (int i = 0; i < notifyRaceCarDecalsFlagUpdate.num; i++)
        {
            NotifyRaceCarDecalsFlag notifyRaceCarDecalsFlag = notifyRaceCarDecalsFlagUpdate.infoList[i];
            uint num = (uint)(notifyRaceCarDecalsFlag.decals_idx / 8);
            uint num2 = (uint)(notifyRaceCarDecalsFlag.decals_idx % 8);
            num2 = (uint)Math.Pow(2.0, num2);
            uint num3 = (uint)this.decalsFlagData.flagList[(int)num];
            if ((num3 & num2) > 0u)
            {
                if (notifyRaceCarDecalsFlag.opt_type == 2)
                {
                    this.decalsFlagData.flagList[(int)num] = (byte)(num3 - num2);
                }
            }
            else if (notifyRaceCarDecalsFlag.opt_type == 1)
            {
                this.decalsFlagData.flagList[(int)num] = (byte)(num3 + num2);
            }
        }
        return null;
    }

    private object OnHandleReceiveUserInfo(object pSender)
    {
        zenvodor.protocol.ss2c.CharacterInfo characterInfo =  pSender as zenvodor.protocol.ss2c.CharacterInfo;
        // The recovery cap and interval come from game config before any energy value is read. The
        // countdown block at the end of this method depends on physicalCountDownTime already being
        // set.
        this.physicalMaxRecoveryCount = DataConfigGame.EnergyRecovery;
        this.physicalCountDownTime = DataConfigGame.EnergyRecoveryTime;
        this.ID = ((CharacterBase)characterInfo.char_info).char_id;
        this.UserName = ((CharacterBase)characterInfo.char_info).name;
        this.QQName = "QQName";
        this.Flags = ((CharacterBase)characterInfo.char_info).flags;

        this.Account_id = characterInfo.char_info.account_id;
        this.pic_id = characterInfo.char_info.pic_id;
        this.DiamondCount = characterInfo.char_info.gold;
        this.CoinCount = characterInfo.char_info.copper;
        this.MaxCoin = characterInfo.char_info.max_copper;
        this.Title = characterInfo.char_info.title;
        this.title_max = characterInfo.char_info.title_max;
        this.PhysicalCount = characterInfo.char_info.physical;
        this.VipLevel = characterInfo.char_info.vip_level;
        this.cup = characterInfo.char_info.cup;
        this.car_team_idx = characterInfo.char_info.car_team_idx;
        // Derived from cups rather than sent by the server: one free draw per 10 cups plus one,
        // capped at 10. Example: cup 35 gives 35 / 10 + 1 = 4, and cup 120 gives 13, which is
        // capped to 10. handleCharacterInfoFieldChangeCupCount repeats this formula.
        this.freeLotteryTime = (int)Math.Min((float)(this.cup / 10u + 1u), 10f);
        this.total_star = characterInfo.char_info.total_star;
        this.totalBuyDiamond = characterInfo.char_info.total_buy_diamond;
        this.be_present_energy_count = characterInfo.char_info.be_present_energy_count;
        this.online_record_day = characterInfo.char_info.online_record_day;
        this.last_enter_day_count = characterInfo.char_info.last_enter_day_count;
        this.vip_verify_day = characterInfo.char_info.vip_verify_day;
        this.morale = characterInfo.char_info.morale;
        this.online_awards = characterInfo.char_info.online_awards;
        this.vip_online_awards = characterInfo.char_info.vip_online_awards;
        this.vacation_online_awards = characterInfo.char_info.vacation_online_awards;
        this.vip_forever_reward_flag = characterInfo.char_info.vip_forever_reward_flag;
        this.treasure_box_free_count = characterInfo.char_info.treasure_box_free_count;
        this.reaction_level = characterInfo.char_info.reaction_level;
        this.control_level = characterInfo.char_info.control_level;
        this.drift_level = characterInfo.char_info.drift_level;
        this.injection_two_level = characterInfo.char_info.injection_two_level;
        this.injection_ultimate_level = characterInfo.char_info.injection_ultimate_level;
        this.treasure_step_count = characterInfo.char_info.treasure_step_count;
        this.treasure_play_count = characterInfo.char_info.treasure_play_count;
        this.treasure_free_count = characterInfo.char_info.treasure_free_count;
        this.treasure_honour_count = characterInfo.char_info.treasure_honour_count;
        this.costGiftCount = characterInfo.char_info.cost_gift_count;
        this.instance_backup_id = characterInfo.char_info.instance_backup_id;
        this.last_update_physical_time = characterInfo.char_info.last_update_physical_time;
        // Hands the server clock to TimeUtils. The elapsed-time calculation below uses
        // cur_server_time_sec from the same message.
        TimeUtils.StoreServerTime(characterInfo.char_info.cur_server_time_sec);
        LogManager.Log("last_update_physical_time:" + this.last_update_physical_time);
        this.instance_backup_duration = characterInfo.char_info.instance_backup_duration;
        this.buy_physical_count = characterInfo.char_info.buy_physical_count;
        this.physicalAutoRecoverCount = characterInfo.char_info.physical_auto_recover_count;
        this.select_reaction_level = characterInfo.char_info.select_reaction_level;
        this.select_control_level = characterInfo.char_info.select_control_level;
        this.select_drift_level = characterInfo.char_info.select_drift_level;
        this.select_injection_two_level = characterInfo.char_info.select_injection_two_level;
        this.select_injection_ultimate_level = characterInfo.char_info.select_injection_ultimate_level;
        this.pvp_score = characterInfo.char_info.pvp_score;
        this.pvp_total_times = characterInfo.char_info.pvp_total_times;
        this.pvp_win_times = characterInfo.char_info.pvp_win_times;
        this.newHandAwardStep = characterInfo.char_info.hand_award_step;
        this.chapterRewardFlag = characterInfo.char_info.chater_reward_flag;
        this.car_team_period = characterInfo.char_info.car_team_period;
        this.honor = characterInfo.char_info.honor;
        this.pictureId = characterInfo.char_info.pic_id;
        this.realm_idx = characterInfo.char_info.realm_idx;
        this.classicalTotalScore = characterInfo.char_info.classical_total_score;
        this.vip_card_lv = characterInfo.char_info.vip_card_lv;
        this.vip_card_end_time = characterInfo.char_info.vip_card_end_time;
        this.has_rec_vip_card_reward = characterInfo.char_info.has_rec_vip_card_reward;
        this.code_key_flag = characterInfo.char_info.code_key_flag;
        this.noble_gift_lv = characterInfo.char_info.noble_gift_lv;
        this.create_time = characterInfo.char_info.create_time;
        this.lottery_free_count = characterInfo.char_info.lottery_free_count;
        this.lottery_copper_count = characterInfo.char_info.lottery_copper_count;
        this.lottery_op_time = characterInfo.char_info.lottery_op_time;
        this.active_sum = characterInfo.char_info.active_sum;
        this.active_award_flag = characterInfo.char_info.active_award_flag;
        this.group = characterInfo.char_info.group;
        this.group_gift_flag = characterInfo.char_info.group_gift_flag;
        this.hasExchangeClassicalIntegral = characterInfo.char_info.has_exchange_classical_integral;
        this.sign_name = characterInfo.char_info.sign_name;
        this.bin_client_settings = characterInfo.char_info.bin_client_settings;
        UIGuideManager.GuideFlag = this.bin_client_settings.client_settings.guide_function_flag;
        this.decalsFlagData = characterInfo.char_info.decalsFlagData;
        // Marks the data as initialized after every field has been copied, and before the
        // countdown fields are adjusted.
        this.SetIsInit(true);
        // Starts with the full interval. When energy is 5 or more, this default remains and
        // PhyaicalCountDown reports zero anyway.
        this.thisCountDownTime = this.physicalCountDownTime;
        // Below the cap, the part of the interval the server says has already passed is taken off.
        // Example: interval 600, server time 1000 and last update 700 give 300 seconds elapsed, so
        // 300 seconds remain. When last_update_physical_time is 0, elapsed stays 0 and the full
        // interval is used. An elapsed time longer than the interval is logged and treated as 0.
        if (this.PhysicalCount < 5f)
        {
            uint num = 0u;
            if (this.last_update_physical_time != 0u)
            {
                num = characterInfo.char_info.cur_server_time_sec - this.last_update_physical_time;
                if (num < 0u)
                {
                    num = 0u;
                    Debug.LogError("服务器数据错误！");
                }
                else if (num > this.physicalCountDownTime)
                {
                    num = 0u;
                    Debug.LogError("服务器数据错误！");
                }
            }
            // Pins the remaining time to the local realtime clock. From here on, PhyaicalCountDown
            // counts down from this moment without needing further server messages.
            this.receivedPhysicalTime = Time.realtimeSinceStartup;
            if (this.physicalCountDownTime - num < 0u)
            {
                Debug.LogError(string.Concat(new object[]
                {
                    "体力时间：timeSpan",
                    num,
                    " physicalCountDownTime - timeSpan:",
                    this.physicalCountDownTime - num
                }));
            }
            this.thisCountDownTime = Math.Max(0u, this.physicalCountDownTime - num);
            this.physicalPercent = 0f;
        }
        return null;
    }

    /// <summary>
    /// The buffer holds mod_count records packed back to back. Each record is a ushort type, a
    /// one-byte payload length, then that many payload bytes. The length and payload are read even
    /// when the type has no handler, which keeps the read position aligned for the records that
    /// follow.
    /// </summary>
    public  object OnHandleNotifyCharModification(object pSend)
    {
        NotifyCharModification notifyCharModification = pSend as NotifyCharModification;

        ByteArray byteArray = new ByteArray(notifyCharModification.buffer);
        LogManager.Log("==========char modify start==========");
        for (int i = 0; i < (int)notifyCharModification.mod_count; i++)
        {
            ushort num = 0;
            // Reads the two-byte type, the length byte and the payload in that order. The order
            // must match the record layout, or every later record in the buffer is read from the
            // wrong position.
            byteArray.Get_(out num);
            byte b = 0;
            byteArray.Get_(out b);
            byte[] byteArray_ = byteArray.GetByteArray_((int)b);
            Debug.Log((UnitModType)num);
            HandleCharacterInfoFieldChange handleCharacterInfoFieldChange;
            // Types not found in the table from Awake are only logged. Their payload has already
            // been consumed, so the loop continues correctly with the next record.
            if (this._typeToFuncHandle.TryGetValue((UnitModType)num, out handleCharacterInfoFieldChange))
            {
                handleCharacterInfoFieldChange(byteArray_);
            }
            else
            {
                LogManager.Log("charModification unhandle type:" + (UnitModType)num);
            }
        }
        LogManager.Log("==========char modify end==========");
        return null;
    }

    /// <summary>
    /// Every handler from here down follows one pattern: remember the old value, decode the new one
    /// from the payload, log both, and send EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER plus a
    /// per-field offset with the old value as its argument. Listeners read the new value from this
    /// object. Coins are decoded as 8 bytes with BitConverter in machine byte order.
    /// </summary>
    private void handleCharacterInfoFieldChange_Copper(byte[] raw)
    {
        ulong coinCount = this.CoinCount;
        this.CoinCount = BitConverter.ToUInt64(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "金币 oldValue:",
            coinCount,
            " /newValue:",
            this.CoinCount,
            " /deltaValue:",
            Mathf.Abs((float)((long)(coinCount - this.CoinCount)))
        }));
        // Offset 4 is the coin code that GetIsEnough also checks.
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 4u, coinCount);
    }

    /// <summary>
    /// Decodes the payload as a 4-byte unsigned value. The old value passed with the event is
    /// narrowed to uint before it is stored.
    /// </summary>
    private void handleCharacterInfoFieldChange_Diamond(byte[] raw)
    {
        uint num = (uint)this.DiamondCount;
        this.DiamondCount = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "钻石 oldValue:",
            num,
            " /newValue:",
            this.DiamondCount,
            " /deltaValue:",
            (ulong)(num - this.DiamondCount)
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 3u, num);
    }

    /// <summary>
    /// Energy arrives as a single byte and is stored as a float. The event uses offset 7, the same
    /// code GetIsEnough uses for energy.
    /// </summary>
    private void handleCharacterInfoFieldChange_Physical(byte[] raw)
    {
        byte b = (byte)this.PhysicalCount;
        this.PhysicalCount = (float)raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "体力oldValue:",
            b,
            " /newValue:",
            this.PhysicalCount,
            " /deltaValue:",
            (float)b - this.PhysicalCount,
            " Time:",
            DateTime.Now
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 7u, b);
        // The countdown restarts from now with the full interval in two cases: energy went up, or
        // the old value was at or above the cap of 5. Example: going from 5 to 4 starts a new
        // countdown, while going from 3 to 2 leaves the running countdown unchanged.
        if (this.PhysicalCount - (float)b > 0f || (int)b >= 5)
        {
            this.receivedPhysicalTime = Time.realtimeSinceStartup;
            this.thisCountDownTime = this.physicalCountDownTime;
            this.physicalPercent = 0f;
        }
    }

    /// <summary>
    /// The refill count arrives as one byte. Because PhyaicalCountDown compares it with
    /// physicalMaxRecoveryCount, a change here can stop or resume the countdown on the next read.
    /// </summary>
    private void handleCharacterInfoFieldChange_PhysicalRecoverCount(byte[] raw)
    {
        ushort num = this.physicalAutoRecoverCount;
        this.physicalAutoRecoverCount = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "体力恢复次数oldValue:",
            num,
            " /newValue:",
            this.physicalAutoRecoverCount,
            " /deltaValue:",
            num - this.physicalAutoRecoverCount,
            " Time:",
            DateTime.Now
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 21u, num);
    }

    /// <summary>
    /// The VIP level is a single byte and is sent on offset 9.
    /// </summary>
    private void handleCharacterInfoFieldChange_vip_level(byte[] raw)
    {
        byte result = this.VipLevel;
        this.VipLevel = (byte)raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "VIP oldValue:",
            result,
            " /newValue:",
            this.VipLevel,
            " /deltaValue:",
            result - this.VipLevel
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 9u, result);
    }

    /// <summary>
    /// This reward flag field is a full 8-byte value decoded with BitConverter.ToUInt64, so a
    /// shorter payload would throw.
    /// </summary>
    private void handleCharacterInfoFieldChange_vip_forever_reward_flag(byte[] raw)
    {
        ulong vip_forever_reward_flag = this.vip_forever_reward_flag;
        this.vip_forever_reward_flag = BitConverter.ToUInt64(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "vip领奖记录 oldValue:",
            vip_forever_reward_flag,
            " /newValue:",
            this.vip_forever_reward_flag,
            " /deltaValue:",
            vip_forever_reward_flag - this.vip_forever_reward_flag
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 19u, vip_forever_reward_flag);
    }

    /// <summary>
    /// The total purchased amount is decoded as 4 bytes and sent on offset 20.
    /// </summary>
    private void handleCharacterInfoFieldChange_total_buy_diamond(byte[] raw)
    {
        uint num = this.totalBuyDiamond;
        this.totalBuyDiamond = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "购买钻石总数 oldValue:",
            num,
            " /newValue:",
            this.totalBuyDiamond,
            " /deltaValue:",
            (ulong)(num - this.totalBuyDiamond)
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 20u, num);
    }

    /// <summary>
    /// The cost-gift stage is a single byte. The old value is widened to uint for logging and for
    /// the event argument on offset 43.
    /// </summary>
    private void handleGiftCountFieldChange(byte[] raw)
    {
        uint num = (uint)this.costGiftCount;
        this.costGiftCount = raw[0];
        LogManager.Log("充值礼包领取阶段 oldValue:" + num + " /newValue:" + this.costGiftCount + " /deltaValue:" + (num - this.costGiftCount));
        this.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 43u, num);
    }

    /// <summary>
    /// Morale is decoded as 4 bytes and sent on offset 29.
    /// </summary>
    private void handleCharacterInfoFieldChange_morale(byte[] raw)
    {
        uint num = this.morale;
        this.morale = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "身价 oldValue:",
            num,
            " /newValue:",
            this.morale,
            " /deltaValue:",
            (ulong)(num - this.morale)
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 29u, num);
    }

    /// <summary>
    /// The five skill-level handlers that follow (reaction, control, drift, two-stage and ultimate
    /// injection) each read one byte and use consecutive offsets 32 to 36. They update only the
    /// level fields; the select_ values are set only by the snapshot.
    /// </summary>
    private void handleCharacterInfoFieldChange_reaction_level(byte[] raw)
    {
        byte num = this.reaction_level;
        this.reaction_level = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "反应速度 oldValue:",
            num,
            " /newValue:",
            this.reaction_level,
            " /deltaValue:",
            num - this.reaction_level
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 32u, num);
    }

    private void handleCharacterInfoFieldChange_control_level(byte[] raw)
    {
        byte num = this.control_level;
        this.control_level = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "操控技术 oldValue:",
            num,
            " /newValue:",
            this.control_level,
            " /deltaValue:",
            num - this.control_level
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 33u, num);
    }

    private void handleCharacterInfoFieldChange_drift_level(byte[] raw)
    {
        byte num = this.drift_level;
        this.drift_level = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "飘移技术 oldValue:",
            num,
            " /newValue:",
            this.drift_level,
            " /deltaValue:",
            num - this.drift_level
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 34u, num);
    }

    private void handleCharacterInfoFieldChange_injection_two_level(byte[] raw)
    {
        byte num = this.injection_two_level;
        this.injection_two_level = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "二级喷射技术 oldValue:",
            num,
            " /newValue:",
            this.injection_two_level,
            " /deltaValue:",
            num - this.injection_two_level
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 35u, num);
    }

    private void handleCharacterInfoFieldChange_injection_ultimate_level(byte[] raw)
    {
        byte num = this.injection_ultimate_level;
        this.injection_ultimate_level = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "终极喷射技术 oldValue:",
            num,
            " /newValue:",
            this.injection_ultimate_level,
            " /deltaValue:",
            num - this.injection_ultimate_level
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 36u, num);
    }

    /// <summary>
    /// The treasure step count is decoded as 2 bytes and sent on offset 37.
    /// </summary>
    private void handleCharacterInfoFieldChange_treasure_step_count(byte[] raw)
    {
        ushort num = this.treasure_step_count;
        this.treasure_step_count = BitConverter.ToUInt16(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "夺宝移动步长 oldValue:",
            num,
            " /newValue:",
            this.treasure_step_count,
            " /deltaValue:",
            num - this.treasure_step_count
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 37u, num);
    }

    /// <summary>
    /// The treasure play count is decoded as 4 bytes and sent on offset 38.
    /// </summary>
    private void handleCharacterInfoFieldChange_treasure_play_count(byte[] raw)
    {
        uint num = this.treasure_play_count;
        this.treasure_play_count = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "夺宝次数 oldValue:",
            num,
            " /newValue:",
            this.treasure_play_count,
            " /deltaValue:",
            (int)(num - this.treasure_play_count)
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 38u, num);
    }

    /// <summary>
    /// The field is a ushort decoded from 2 bytes. The old value is held as uint for the event on
    /// offset 39.
    /// </summary>
    private void handleCharacterInfoFieldChange_treasure_free_count(byte[] raw)
    {
        uint num = this.treasure_free_count;
        this.treasure_free_count = BitConverter.ToUInt16(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "免费夺宝使用次数 oldValue:",
            num,
            " /newValue:",
            this.treasure_free_count,
            " /deltaValue:",
            (int)num - this.treasure_free_count
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 39u, num);
    }

    /// <summary>
    /// Decoded as 2 bytes and sent on offset 40. Unlike most handlers, the log here shows no delta.
    /// </summary>
    private void handleCharacterInfoFieldChange_buy_physical_count(byte[] raw)
    {
        ushort num = this.buy_physical_count;
        this.buy_physical_count = BitConverter.ToUInt16(raw, 0);
        LogManager.Log("体力购买次数 oldValue:" + num + " /newValue:" + this.buy_physical_count);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 40u, num);
    }

    /// <summary>
    /// Besides storing the new cup count, this recalculates freeLotteryTime with the same formula
    /// the snapshot uses, so the two stay consistent. The event goes out on offset 15.
    /// </summary>
    private void handleCharacterInfoFieldChangeCupCount(byte[] raw)
    {
        uint num = this.cup;
        this.cup = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "奖杯个数 oldValue:",
            num,
            " /newValue:",
            this.cup
        }));
        this.freeLotteryTime = (int)Math.Min((float)(this.cup / 10u + 1u), 10f);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 15u, num);
    }

    /// <summary>
    /// Updates car_team_idx and uses offset 10. The Type_Car_Team_Id modification is a separate
    /// type, handled by OnHandleGroupID, which writes the group field instead.
    /// </summary>
    private void handleCharacterInfoFieldChange_CarTeamID(byte[] raw)
    {
        uint num = this.car_team_idx;
        this.car_team_idx = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "车队ID oldValue:",
            num,
            " /newValue:",
            this.car_team_idx
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 10u, num);
    }

    /// <summary>
    /// The payload is a single byte, even though the property is an int backed by an Obscured
    /// value. The event goes out on offset 26.
    /// </summary>
    private void handleCharacterInfoFieldChange_treasure_box_free_count(byte[] raw)
    {
        int num = this.treasure_box_free_count;
        this.treasure_box_free_count = (int)raw[0];
        LogManager.Log("免费夺宝使用次数 oldValue:" + num + " /newValue:" + this.treasure_box_free_count);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 26u, num);
    }

    /// <summary>
    /// The new-hand award step is decoded as 2 bytes and sent on offset 55.
    /// </summary>
    private void OnHandleNewHandAwardStep(byte[] raw)
    {
        ushort num = this.newHandAwardStep;
        this.newHandAwardStep = BitConverter.ToUInt16(raw, 0);
        LogManager.Log("玩家新手领奖阶段ID oldValue:" + num + " /newValue:" + this.newHandAwardStep);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 55u, num);
    }

    /// <summary>
    /// The chapter reward flag is decoded as 4 bytes and sent on offset 56.
    /// </summary>
    private void OnHandleChaterRewardFlag(byte[] raw)
    {
        uint num = this.chapterRewardFlag;
        this.chapterRewardFlag = BitConverter.ToUInt32(raw, 0);
        LogManager.Log("章节领奖标志位： oldValue:" + num + " /newValue:" + this.chapterRewardFlag);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 56u, num);
    }

    /// <summary>
    /// Goes through the honor property, so the Obscured backing field is updated. Offset 57 matches
    /// the honor code in GetIsEnough.
    /// </summary>
    private void OnHandleHonor(byte[] raw)
    {
        uint num = this.honor;
        this.honor = BitConverter.ToUInt32(raw, 0);
        LogManager.Log("荣誉值： oldValue:" + num + " /newValue:" + this.honor);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 57u, num);
    }

    private void OnHandleVipCardLevel(byte[] raw)
    {
        byte num = this.vip_card_lv;
        this.vip_card_lv = raw[0];
        LogManager.Log("月卡等级： oldValue:" + num + " /newValue:" + this.vip_card_lv);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 60u, num);
    }

    /// <summary>
    /// Any nonzero payload byte counts as true. The old bool is turned into 0 or 1 so the event on
    /// offset 62 carries a byte, like the other one-byte handlers.
    /// </summary>
    private void OnHandleVipCardHasReward(byte[] raw)
    {
        byte arg = (byte)(this.has_rec_vip_card_reward ? 1 : 0);
        this.has_rec_vip_card_reward = (raw[0] != 0);
        LogManager.Log("月卡奖励已领取： oldValue:" + arg + " /newValue:" + this.has_rec_vip_card_reward);
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 62u, arg);
    }

    /// <summary>
    /// Reads only one byte, although noble_gift_lv is a uint field. The event goes out on offset
    /// 63.
    /// </summary>
    private void OnHandleNobleGiftLevel(byte[] raw)
    {
        uint num = this.noble_gift_lv;
        this.noble_gift_lv = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "豪车礼包等级： oldValue:",
            num,
            " /newValue:",
            this.noble_gift_lv
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 63u, num);
    }

    /// <summary>
    /// The last-enter day count is one byte and is sent on offset 25.
    /// </summary>
    private void OnHandleLastEnterDayCount(byte[] raw)
    {
        byte num = this.last_enter_day_count;
        this.last_enter_day_count = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "连续登录天： oldValue:",
            num,
            " /newValue:",
            this.last_enter_day_count
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 25u, num);
    }

    /// <summary>
    /// The two lottery counters each read one byte and use offsets 65 and 67. The last draw time in
    /// between is 4 bytes on offset 66.
    /// </summary>
    private void OnHandleLotteryFreeCount(byte[] raw)
    {
        byte num = this.lottery_free_count;
        this.lottery_free_count = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "老虎机免费抽奖次数： oldValue:",
            num,
            " /newValue:",
            this.lottery_free_count
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 65u, num);
    }

    private void OnHandleLotteryCopperCount(byte[] raw)
    {
        byte num = this.lottery_copper_count;
        this.lottery_copper_count = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "老虎机金币抽奖次数： oldValue:",
            num,
            " /newValue:",
            this.lottery_copper_count
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 67u, num);
    }

    private void OnHandleLotteryOpTime(byte[] raw)
    {
        uint num = this.lottery_op_time;
        this.lottery_op_time = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "老虎机最后抽奖时间： oldValue:",
            num,
            " /newValue:",
            this.lottery_op_time
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 66u, num);
    }

    /// <summary>
    /// active_sum is decoded as 2 bytes, and the old value is widened to uint for the event on
    /// offset 68.
    /// </summary>
    private void OnHandleActiviteSum(byte[] raw)
    {
        uint num = (uint)this.active_sum;
        this.active_sum = BitConverter.ToUInt16(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "活跃值： oldValue:",
            num,
            " /newValue:",
            this.active_sum
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 68u, num);
    }

    /// <summary>
    /// Decodes only 2 bytes into the uint code_key_flag field. The upper half of the field is
    /// therefore always zero after this update.
    /// </summary>
    private void OnHandleCodeKeyFlag(byte[] raw)
    {
        uint num = this.code_key_flag;
        this.code_key_flag = BitConverter.ToUInt16(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "激活码类型： oldValue:",
            num,
            " /newValue:",
            this.code_key_flag
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 72u, num);
    }

    /// <summary>
    /// active_award_flag is decoded as 2 bytes and sent on offset 69. Note that this offset is
    /// lower than the 72 used by the code-key flag above it.
    /// </summary>
    private void OnHandleActiviteRewardFlag(byte[] raw)
    {
        uint num = (uint)this.active_award_flag;
        this.active_award_flag = BitConverter.ToUInt16(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "活动领取标记： oldValue:",
            num,
            " /newValue:",
            this.active_award_flag
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 69u, num);
    }

    /// <summary>
    /// The classical exchange flag is a single byte and is sent on offset 74.
    /// </summary>
    private void OnHandleExchangeClassicFlag(byte[] raw)
    {
        byte num = this.hasExchangeClassicalIntegral;
        this.hasExchangeClassicalIntegral = raw[0];
        LogManager.Log(string.Concat(new object[]
        {
            "积分赛领取标记： oldValue:",
            num,
            " /newValue:",
            this.hasExchangeClassicalIntegral
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 74u, num);
    }

    /// <summary>
    /// The honour-based treasure count is decoded as 2 bytes and sent on offset 70.
    /// </summary>
    private void OnHandleTreasureHonourCount(byte[] raw)
    {
        uint num = this.treasure_honour_count;
        this.treasure_honour_count = BitConverter.ToUInt16(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "当天用荣誉寻宝次数： oldValue:",
            num,
            " /newValue:",
            this.treasure_honour_count
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 70u, num);
    }

    /// <summary>
    /// Registered for Type_Car_Team_Id, but it writes the group field, decoded as 4 bytes, and
    /// sends offset 73.
    /// </summary>
    private void OnHandleGroupID(byte[] raw)
    {
        uint num = this.group;
        this.group = BitConverter.ToUInt32(raw, 0);
        LogManager.Log(string.Concat(new object[]
        {
            "新车队ID： oldValue:",
            num,
            " /newValue:",
            this.group
        }));
        base.SendEvent(WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 73u, num);
    }
    /// <summary>
    /// Reloads the display name from DataConfigPlayer using the current ID, overwriting the name
    /// taken from the snapshot.
    /// </summary>
    private object OnHandleNameInfo(object pSender)
    {
        this.UserName = DataConfigPlayer.Singleton().GetPlayerName(this.ID);
        return null;
    }

    /// <summary>
    /// Reports zero time and zero progress when energy is at the cap of 5 or when automatic refills
    /// are used up. Otherwise the remaining time comes from TimeUtils.RemainTimeInFloat, using the
    /// stored countdown and its realtime anchor. Progress is 1 minus remaining divided by the full
    /// interval, rounded to three decimals. Example: interval 300 with 120 remaining gives 0.6.
    /// </summary>
    private void PhyaicalCountDown(out float currentTime, out float percent)
    {
        if (this.PhysicalCount >= 5f || (uint)this.physicalAutoRecoverCount >= this.physicalMaxRecoveryCount)
        {
            currentTime = 0f;
            percent = 0f;
            return;
        }
        currentTime = TimeUtils.RemainTimeInFloat((float)this.thisCountDownTime, this.receivedPhysicalTime);
        percent = (float)Math.Round((double)(1f - currentTime / this.physicalCountDownTime), 3);
    }

    /// <summary>
    /// Covers only coins and diamonds. Every other UnitModType returns 0, including energy and
    /// honor, which GetIsEnough does handle.
    /// </summary>
    public ulong GetValueByModeType(UnitModType type)
    {
        switch (type)
        {
            case UnitModType.Type_Copper:
                return this.CoinCount;
            case UnitModType.Type_Gold:
                return this.DiamondCount;
        }
        return 0u;
    }
}
