/*
 * Holds the race result data and the classic-mode result screen. ShowUI takes a
 * ClassicResult_info, looks up its level config by resultInfo.m_ID, runs the base ShowUI, then
 * broadcasts the init phase to this object and its children. Awake sets up an array of phase
 * method names. The left phase sends the timing settings and the result to child handlers such as
 * UIResultClassicLeftMgr.
 */
using UnityEngine;
using System.Collections.Generic;

using zenvodor.protocol;
using static zenvodor.protocol.ss2c;

public class StructResult_Car_MainPlayer
{
    public float m_MoveDistance;		//行车距离
	public int m_DestroyCar;			//毁车次数
	public uint m_OvertakingCount;		//超车次数
	public int m_CostTime;				//消耗时间
    public int m_Number;                //玩家数量结算时的名次
    public string Name;                 //昵称
    public int m_CollideTimes;          //碰撞次数
    public int m_CurrentNo2Times;       //记录连续过弯次数
    public int m_CurrentMaxSpeed;       //记录最大速度
}

public class StructResult_Car_AI
{
    public int m_CostTime;              //消耗时间
    public int m_Number;                //玩家数量结算时的名次
    public float m_MoveDistance;
    public string Name;                 //昵称
    public uint m_UserId;               //玩家ID
    public uint m_picId;                //头像的图片id
}

public class StructResult_Info
{
    /// <summary>
    /// Both members are created with the object, so a new StructResult_Info never has a null player
    /// entry or AI list.
    /// </summary>
    public StructResult_Car_MainPlayer m_PlayerInfo = new StructResult_Car_MainPlayer();        //玩家
    public List<StructResult_Car_AI> m_AIInfo = new List<StructResult_Car_AI>();                //AI
    public uint m_MainType;         //关卡主类型
	public uint m_SubType;          //关卡子类型
	
	public uint m_CupCount;			//奖杯数量
	public int m_LevelIndex;        //段位内排名
	public int m_Level;             //段位等级
	public int m_MaxDistance;		//距离最远

    public InsResultEle[] m_StarDetail; //星星详情

    //-----------------------------------
    public uint m_ID;               //副本ID
    public uint m_GoldCount;		//当前等级获得的塞隆币
    public uint m_Honor;             //名望

    public LevelRankInfo rankInfo = new LevelRankInfo();    //段位排名
}
public class GoldenResult_info
{
    public StructResult_Info resultInfo;
    public GameCarPlayer carPlayerInfo;
    public GameCarProps m_FirstCar;
    public RepInstanceResult m_repResult;
}

public class ClassicResult_info
{
    public StructResult_Info resultInfo;
    public GameCarPlayer carPlayerInfo;
    /// <summary>
    /// Classic-mode reply list; the ladder result is kept separately in m_repInstanceResult.
    /// </summary>
    public RepClassicalInstnaceResultList m_repResult;          //网络协议
    public RepInstanceResult m_repInstanceResult;              //天梯结果网络协议
    public int m_old_rank;      // 重新进入游戏时的排名
}

public class UIResultClassicItemInfo : PhaseInfomation
{
    public ClassicResult_info m_ClassicResultInfo;
}

public class UIResultClassic : UIResultBase
{
    public UILabel m_1stTitleLabel;
    public UILabel m_2ndTitleLabel;

    public ClassicResult_info m_Info;

    private LevelDataInfo m_CurrentLevelInfo;

    void Awake()
    {
        // One method name per phase slot, looked up by string: slot 0 runs the left column, slot 4
        // runs the right column, and the empty slots run nothing.
        m_PhaseFuncStringArray = new string[] {
            "PhaseLeftShow",
            string.Empty,
            string.Empty,
            string.Empty,
            "PhaseRightShow",
        };
    }

	// Use this for initialization
	void Start () 
    {
	
	}

    public override void ShowUI(object pSender)
    {
        // The as cast yields null for any sender that is not a ClassicResult_info.
        m_Info = pSender as ClassicResult_info;
        if (m_Info == null)
        {
            Debug.LogError("m_Info == null, pSender:" + pSender);
        }
        if (m_Info.resultInfo == null)
        {
            Debug.LogError("m_Info.resultInfo == null, pSender:" + pSender);
        }
        // The level config has to be resolved here because the rest of the screen uses it.
        m_CurrentLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_Info.resultInfo.m_ID);
        base.ShowUI(pSender);
        PhaseInitShow();    
    }

    void PhaseInitShow()
    {
        // BroadcastMessage reaches this object and all its children, and DontRequireReceiver keeps
        // objects without the handler from raising an error.
        BroadcastMessage("OnHandlePhaseInitShow", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Phases the left show.
    /// </summary>
    void PhaseLeftShow()
    {
        // Packs the base phase timing together with the result so each receiver can stagger its
        // animation and read the race data.
        UIResultClassicItemInfo info = new UIResultClassicItemInfo();
        info.m_DurationPerPhase = m_DurationPerPhase;
        info.m_PhaseSpeed = m_PhaseSpeed;
        info.m_ClassicResultInfo = m_Info;
        BroadcastMessage("OnHandlePhaseLeftShow", info, SendMessageOptions.DontRequireReceiver);
        LogManager.Log("左边显示");
    }

    void PhaseRightShow()
    {
    }
}
