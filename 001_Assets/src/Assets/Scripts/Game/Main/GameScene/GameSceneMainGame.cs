/*
 * Plain data holders describing a level to start: DataLevelSendInfo carries the level's mode, map,
 * limits and weather, plus one DataLevelCarSendInfo per player car and an optional list of
 * DataLevelEnemySendInfo records for opponents. The scene classes read these records when they
 * spawn cars. For example, relay spawning falls back to stats averaged over the player cars when
 * an enemy record has no UnitInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class DataLevelCarSendInfo
{
    public uint CarID;
    public uint[] ModelID;
    public DataCarInfo UnitInfo;
    public uint ControlLevel;
    public uint DriveLevel;
    public uint DriftLevel;
    public uint No2Level_2;
    public uint No2Level_3;
    public int Pos;
    public uint UserID;
    public EGameCarNetType ActiveNet;
    public byte PictureId;

    //属性
    public float Acceleration;			//加速度
    public float AccelerationDecay;		//加速衰减
    public float N2OAccelerationUp;		//氮气加速
    public float N2OMaxSpeedUp;			//氮气速度提升
    public float Hp;					//blood
    public float N2O;					//氮气
}

public class DataLevelEnemySendInfo
{
    public byte PictureId;
    public uint CarID;
    public uint ControlLevel;
    public uint DriveLevel;
    public uint DriftLevel;
    public uint No2Level_2;
    public uint No2Level_3;
    public DataCarInfo UnitInfo;
    /// <summary>
    /// Passed as the last argument of SetOverTakeInfo when a relay enemy is spawned, and stays 15
    /// unless the sender overrides it.
    /// </summary>
    public float OverTakeSpaceTime = 15;//AI主动超车的平均时间（参考值）
    public float Acceleration;			//加速度
    public float AccelerationDecay;		//加速衰减
    public float N2OAccelerationUp;		//氮气加速
    public float N2OMaxSpeedUp;			//氮气速度提升
    public float Hp;					//blood
    public float N2O;					//氮气
    public uint color;
    public int Pos;
    public uint[] ModelID;
    public uint UserID;
    public uint ControlID;
    public string UserName;
    /// <summary>
    /// Cast to int at spawn: 0 makes InitCar receive 200, and any other value gives -1.
    /// </summary>
    public EGameCarNetType ActiveNet;
    public float OverTakeTimeProbability;//AI有角度时主动超车概率
    public float OverTakeMin;			//氮气主动作用最小值
    public float OverTakeMax;			//氮气主动作用最大值
    public float MinNo2Time;
    public float MaxNo2Time;
    public float MinWaitTime;
    public float MaxWaitTime;
    public float OverTakeProbability;	//AI主动超车概率

    public float PropertyFactorTime = 0;	//属性波动影响系数持续时间
    public float PropertyFactorMin = 1;		//属性波动影响系数最小值
    public float PropertyFactorMax = 1;		//属性波动影响系数最大值

    public int AI_Mode;					//AI类型
}

public class DataLevelSendInfo
{
    public uint ID;
    public int levelIndex;
    public uint SceneType;

    public uint MainType;
    public uint SubType;
    /// <summary>
    /// Holds a boxed int by default. The shop scene unboxes it with an (int) cast, so there it must
    /// hold an int or the cast throws InvalidCastException.
    /// </summary>
    public object Parm = 0;

    public ulong SceneID;

    public bool IsAutoDrive;
    public bool IsActiveAI = true;
    public bool IsActiveNPC = true;
    public bool IsSupple;
    public bool IsCouldOverTake;
    public float FixRotateCarFactor;

    /// <summary>
    /// Created empty so callers can add to it directly, unlike mEnemyInfo, which stays null until
    /// assigned.
    /// </summary>
    public List<DataLevelCarSendInfo> mMainCharacterInfo = new List<DataLevelCarSendInfo>();
    public string MapPrefab;

    public float LimitTime;
    public uint LimitLap;
    public int RainLevel;
    public int SnowLevel;

    public int level;
    public float maxDistance;

    public bool IsStartSupple;
    public List<DataLevelEnemySendInfo> mEnemyInfo;
    public LevelRankInfo rankInfo;
}
