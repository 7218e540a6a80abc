/*
 * Builds the race setup for a level when the scene starts, sends it to the fight system as one
 * init event, then opens the in-race UI. Start sets quality, starts loading and always builds a
 * DataLevelSendInfo from the inspector fields. That data holds one player entry per mCarInfo
 * element and AICount enemy entries whose stats scale with grid slot. When IsUseConfigXMLData is
 * set, GetLevelSendInfo's result is sent instead: it takes the player cars from the inspector and
 * everything else from the level table for LevelID.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TmpMainGameCarInfo
{
    /// <summary>
    /// Unit ID lists for one player car. Neither may be null, since their Length is read, and both
    /// must be non-empty for a DataCarInfo to be attached.
    /// </summary>
    public int[] CarMainUnit;
    public int[] CarSubUnit;
    public int CarID = 1015;
}

public class MainGame : Controller
{
    public TmpMainGameCarInfo[] mCarInfo;
    public EGameMainType MainType;
    public EGameRuleType SubType;
    public string MapID;
    public int LevelID;
    public int[] ModelID;
    public int ControlLevel;
    public int DriveLevel;
    public int DriftLevel;
    public int No2MaxSpeedLevel_2;
    public int No2MaxSpeedLevel_3;
    public int AIControlLevel;
    public int AIDriveLevel;
    public int AIDriftLevel;
    public float LimitTime;
    public float LimitBossHP;
    public int LimitLap;
    public bool ActiveAI;
    public bool ActiveNPC;
    public bool AutoDrive;
    public bool AIOverTake;
    public bool PlayerSuppleDrive;
    public int RainLevel;
    public int SnowLevel;
    public bool IsLocal;

    /// <summary>
    /// Base AI acceleration and decay for the car in the last grid slot; Start scales earlier slots
    /// by PosDecay per slot.
    /// </summary>
    public float Acceleration = 15;
    public float AccelerationDecay = 0.32f;
    public float PosDecay = 0.05f;
    /// <summary>
    /// AIHP is the enemy HP when LimitBossHP is negative. AICount is the number of enemy entries
    /// built, but none are kept unless ActiveAI is true.
    /// </summary>
    public int AIHP = 200;
    public int AICount = 5;

    //AI每人的超车几率
    public float OverTakeTimeProbability;
    //AI一次超车最小时间
    public float OverTakeMin;
    //AI一次超车最大时间
    public float OverTakeMax;
    //AI一次最小使用N2时间
    public float MinNo2Time;
    //AI一次最大使用N2时间
    public float MaxNo2Time;
    //AI两次N2间最小等待时间
    public float MinWaitTime;
    //AI两次N2间最大等待时间
    public float MaxWaitTime;
    //AI两次超车的最小间隔
    public float OverTakeProbability;

    //AI 跳过超车行为的最小间隔时间
    public float OverTakeSpaceTime = 15;


    public int GameQualityLevel = 2;
    public bool IsUseConfigXMLData = false;

    private void Start()
    {
        GlobalValueManager.SetGlobalQuality(GameQualityLevel);
        LoadProgressManager.Singleton().StartLoadSyn(IsLocal);

        // This inspector-built data is assembled even when IsUseConfigXMLData is true; in that
        // case the event carries GetLevelSendInfo's result instead.
        DataLevelSendInfo Senddata = new DataLevelSendInfo();
        Senddata.ID = (uint)LevelID;
        Senddata.MainType = (uint)MainType;
        Senddata.SubType = (uint)SubType;
        Senddata.MapPrefab = MapID;
        Senddata.IsActiveAI = ActiveAI;
        Senddata.LimitLap = (uint)LimitLap;
        Senddata.LimitTime = LimitTime;
        Senddata.IsActiveNPC = ActiveNPC;
        Senddata.IsAutoDrive = AutoDrive;
        Senddata.RainLevel = RainLevel;
        Senddata.SnowLevel = SnowLevel;
        Senddata.IsSupple = PlayerSuppleDrive;
        Senddata.IsCouldOverTake = AIOverTake;
        Senddata.mMainCharacterInfo = new List<DataLevelCarSendInfo>();
        // Each player entry is at Pos 0 and shares the same ModelID list and the same control,
        // drive, drift and N2 levels. An empty mCarInfo gives an empty player list.
        for (int i = 0; i < mCarInfo.Length; ++i)
        {
            DataLevelCarSendInfo info = new DataLevelCarSendInfo();
            info.CarID = (uint)mCarInfo[i].CarID;
            List<uint> mainUnit = new List<uint>();
            List<uint> subUnit = new List<uint>();
            for (int j = 0; j < mCarInfo[i].CarMainUnit.Length; ++j)
            {
                mainUnit.Add((uint)mCarInfo[i].CarMainUnit[j]);
            }
            for (int j = 0; j < mCarInfo[i].CarSubUnit.Length; ++j)
            {
                subUnit.Add((uint)mCarInfo[i].CarSubUnit[j]);
            }
            // UnitInfo is attached only when the car has at least one main and one sub unit;
            // otherwise the entry keeps its starting UnitInfo.
            if (mainUnit.Count > 0 && subUnit.Count > 0)
            {
                info.UnitInfo = new DataCarInfo(0, (uint)mCarInfo[i].CarID, 0,
                   mainUnit.ToArray(), subUnit.ToArray());
            }
            List<uint> models = new List<uint>();
            for (int j = 0; j < ModelID.Length; ++j)
            {
                models.Add((uint)ModelID[j]);
            }
            info.ModelID = models.ToArray();
            info.ControlLevel = (uint)ControlLevel;
            info.DriveLevel = (uint)DriveLevel;
            info.DriftLevel = (uint)DriftLevel;
            info.No2Level_2 = (uint)No2MaxSpeedLevel_2;
            info.No2Level_3 = (uint)No2MaxSpeedLevel_3;
            info.Pos = 0;
            Senddata.mMainCharacterInfo.Add(info);
        }
        Senddata.mEnemyInfo = new List<DataLevelEnemySendInfo>();
        // Enemy i sits at grid Pos i + 1 with car ID 1005 + i, so five enemies use IDs 1005 to
        // 1009.
        for (int i = 0; i < AICount; ++i)
        {
            DataLevelEnemySendInfo info = new DataLevelEnemySendInfo();
            info.CarID = (uint)(1005 + i);
            // The exponent AICount - 1 - i gives the last slot the base values and makes each
            // earlier slot weaker. With the defaults and AICount 5, slot 1 (i = 0) gets 15 ×
            // 0.95^4 ≈ 12.22 acceleration and 0.32 × 1.05^4 ≈ 0.389 decay, while slot 5 gets 15
            // and 0.32.
            info.Acceleration = Acceleration * Mathf.Pow(1f - PosDecay, AICount - 1 - i); ;
            info.AccelerationDecay = AccelerationDecay * Mathf.Pow(1f + PosDecay, AICount - 1 - i);
            // A negative LimitBossHP means no override, so AIHP is used; zero or any positive
            // value becomes the HP.
            info.Hp = LimitBossHP < 0.0f ? AIHP : LimitBossHP;
            info.ControlLevel = (uint)AIControlLevel;
            info.DriveLevel = (uint)AIDriveLevel;
            info.DriftLevel = (uint)AIDriftLevel;
            info.OverTakeTimeProbability = OverTakeTimeProbability;
            info.OverTakeMin = OverTakeMin;
            info.OverTakeMax = OverTakeMax;
            info.MinNo2Time = MinNo2Time;
            info.MaxNo2Time = MaxNo2Time;
            info.MaxWaitTime = MaxWaitTime;
            info.MinWaitTime = MinWaitTime;
            info.OverTakeProbability = OverTakeProbability;
            info.OverTakeSpaceTime = OverTakeSpaceTime;
            info.Pos = i + 1;
            // An entry is built for every i, but entries are added only when ActiveAI is set, so
            // with AI off the enemy list is empty.
            if (ActiveAI)
                Senddata.mEnemyInfo.Add(info);
        }
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, IsUseConfigXMLData ? GetLevelSendInfo() : Senddata);
        if (MainType != EGameMainType.GreenHand)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGame_GreenHand", true));
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand_Hint");
        }
        Application.targetFrameRate = 40;
    }

    /// <summary>
    /// Reads the DataConfigLevel entry for LevelID for map, laps, time, NPCs and AI tuning, and
    /// builds player cars from mCarInfo and the inspector levels. IsCouldOverTake is forced false.
    /// Fields not assigned here, such as IsActiveAI, RainLevel or IsAutoDrive, keep their starting
    /// values.
    /// </summary>
    protected DataLevelSendInfo GetLevelSendInfo()
    {
        LevelDataInfo data = DataConfigLevel.Singleton().GetLevelInfoByID((uint)LevelID);
        DataLevelSendInfo Senddata = new DataLevelSendInfo();
        Senddata.ID = data.ID;
        Senddata.MainType = (uint)data.MainType;
        Senddata.SubType = data.ExType;
        Senddata.MapPrefab = data.MapPrefab.ToString();
        // MatchParam_Value is read by position: index 0 is the time limit (600 when absent), index
        // 1 the lap limit (2 when absent), and index 2 an HP override for every NPC.
        Senddata.LimitLap = data.MatchParam_Value.Length >= 2 ? data.MatchParam_Value[1] : 2;
        Senddata.LimitTime = (float)(data.MatchParam_Value.Length >= 1 ? data.MatchParam_Value[0] : 600);
        Senddata.IsCouldOverTake = false;
        Senddata.IsSupple = data.PathDirector;
        Senddata.FixRotateCarFactor = data.PathDirectorFix;
        //主角
        Senddata.mMainCharacterInfo.Add(new DataLevelCarSendInfo());
        Senddata.mMainCharacterInfo = new List<DataLevelCarSendInfo>();
        for (int i = 0; i < mCarInfo.Length; ++i)
        {
            DataLevelCarSendInfo info = new DataLevelCarSendInfo();
            info.CarID = (uint)mCarInfo[i].CarID;
            List<uint> mainUnit = new List<uint>();
            List<uint> subUnit = new List<uint>();
            for (int j = 0; j < mCarInfo[i].CarMainUnit.Length; ++j)
            {
                mainUnit.Add((uint)mCarInfo[i].CarMainUnit[j]);
            }
            for (int j = 0; j < mCarInfo[i].CarSubUnit.Length; ++j)
            {
                subUnit.Add((uint)mCarInfo[i].CarSubUnit[j]);
            }
            if (mainUnit.Count > 0 && subUnit.Count > 0)
            {
                info.UnitInfo = new DataCarInfo(0, (uint)mCarInfo[i].CarID, 0,
                   mainUnit.ToArray(), subUnit.ToArray());
            }
            List<uint> models = new List<uint>();
            for (int j = 0; j < ModelID.Length; ++j)
            {
                models.Add((uint)ModelID[j]);
            }
            info.ModelID = models.ToArray();
            info.ControlLevel = (uint)ControlLevel;
            info.DriveLevel = (uint)DriveLevel;
            info.DriftLevel = (uint)DriftLevel;
            info.No2Level_2 = (uint)No2MaxSpeedLevel_2;
            info.No2Level_3 = (uint)No2MaxSpeedLevel_3;
            info.Pos = 0;
            Senddata.mMainCharacterInfo.Add(info);
        }

        Senddata.mEnemyInfo = new List<DataLevelEnemySendInfo>();
        // NPC_Count sets the enemy count. When it is above zero, NPC_Model must be non-empty and
        // NPC_AI needs at least nine entries.
        for (int i = 0; i < data.NPC_Count; ++i)
        {
            DataLevelEnemySendInfo info = new DataLevelEnemySendInfo();
            info.CarID = data.NPC_Model[UnityEngine.Random.Range(0, data.NPC_Model.Length)];
            GameCarParameter localPlayerCarParameter = new GameCarParameter();
            // Takes its stats from the first player car, so mCarInfo needs at least one entry; it
            // is rebuilt for every NPC from the same inputs.
            localPlayerCarParameter.InitWithConfig(Senddata.mMainCharacterInfo[0].CarID, Senddata.mMainCharacterInfo[0].UnitInfo, 1);
            // Table stats are used unless AI_Mode is 1 and the player's max speed reaches
            // AI_Mode_Value[2]. In that case the NPC copies the player's stats, scaled by slot,
            // and takes factor bounds from AI_Mode_Value[0], [1] and [3], so AI_Mode 1 needs four
            // values.
            if (data.AI_Mode != 1 || localPlayerCarParameter.GetMaxSpeed() < data.AI_Mode_Value[2])
            {
                // Uses the same slot scaling as Start but with NPC_Decay: acceleration and the N2
                // speed bonus shrink by (1 − NPC_Decay) per slot before the last, while decay
                // grows by (1 + NPC_Decay).
                info.Acceleration = data.NPC_Acceleration * Mathf.Pow(1f - data.NPC_Decay, data.NPC_Count - 1 - i); ;
                info.AccelerationDecay = data.NPC_AccelerationDecay * Mathf.Pow(1f + data.NPC_Decay, data.NPC_Count - 1 - i);
                // An HP in MatchParam_Value[2] applies unscaled to every NPC; only the table's
                // NPC_Hp is scaled by slot.
                info.Hp = (data.MatchParam_Value.Length >= 3 ? data.MatchParam_Value[2] : data.NPC_Hp * Mathf.Pow(1f - data.NPC_Decay, data.NPC_Count - 1 - i));
                info.N2OMaxSpeedUp = data.NPC_N2OMaxSpeedUp * Mathf.Pow(1f - data.NPC_Decay, data.NPC_Count - 1 - i);
                info.N2O = data.NPC_N2O;
                info.N2OAccelerationUp = data.NPC_N2OAccelerationUp;
            }
            else
            {
                info.Acceleration = localPlayerCarParameter.GetAcceleration() * Mathf.Pow(1f - data.NPC_Decay, data.NPC_Count - 1 - i); ;
                info.AccelerationDecay = localPlayerCarParameter.GetAccelerationFactor() * Mathf.Pow(1f + data.NPC_Decay, data.NPC_Count - 1 - i);
                info.Hp = (data.MatchParam_Value.Length >= 3 ? data.MatchParam_Value[2] : localPlayerCarParameter.GetMaxHP());
                info.N2OMaxSpeedUp = localPlayerCarParameter.GetNo2MaxSpeedUp() * Mathf.Pow(1f - data.NPC_Decay, data.NPC_Count - 1 - i);
                info.N2O = localPlayerCarParameter.GetNo2MaxValue();
                info.N2OAccelerationUp = localPlayerCarParameter.GetNo2SpeedUp() * Mathf.Pow(1f - data.NPC_Decay, data.NPC_Count - 1 - i);
                info.PropertyFactorMin = data.AI_Mode_Value[0];
                info.PropertyFactorMax = data.AI_Mode_Value[1];
                info.PropertyFactorTime = data.AI_Mode_Value[3];
            }

            info.ControlLevel = data.NPC_React;
            info.DriveLevel = data.NPC_DriveTec;
            info.DriftLevel = data.NPC_DriftTec;
            //AI每人的超车几率
            info.OverTakeTimeProbability = data.NPC_AI[0];
            //AI一次超车最小时间
            info.OverTakeMin = data.NPC_AI[1];
            //AI一次超车最大时间
            info.OverTakeMax = data.NPC_AI[2];
            //AI一次最小使用N2时间
            info.MinNo2Time = data.NPC_AI[3];
            //AI一次最大使用N2时间
            info.MaxNo2Time = data.NPC_AI[4];
            //AI两次N2间最小等待时间
            info.MinWaitTime = data.NPC_AI[5];
            //AI两次N2间最大等待时间
            info.MaxWaitTime = data.NPC_AI[6];
            //AI两次超车的最小间隔
            info.OverTakeProbability = data.NPC_AI[7];
            //AI 跳过超车行为的最小间隔时间
            info.OverTakeSpaceTime = data.NPC_AI[8];
            //位置
            info.Pos = i + 1;
            //难度模式
            info.AI_Mode = data.AI_Mode;
            Senddata.mEnemyInfo.Add(info);
        }

        return Senddata;
    }
}
