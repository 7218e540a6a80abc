/*
 * Places time-bonus props along the road path and activates them one at a time, in order. On Start
 * it checks that the current level's main and sub type are allowed. It then reads each reward
 * config row's distance, added time and reward, and walks the path from the node nearest this
 * object to place one prop per row. ActiveTimerWithPos advances m_CurrentPos and switches on only
 * the following prop. The distance helpers measure a car against the current or next prop.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneTimerManager : MonoBehaviour
{
    static GameSceneTimerManager m_pInterface;

    public float[] m_RefreshPos;
    public float[] m_TimerValue;
    public EGameMainType[] m_GameMainType;
    public EGameRuleType[] m_GameRuleType;

    public GameObject m_TimerPrefab;

    /// <summary>
    /// Index of the prop last passed; set to -1 once props are placed, before the first is reached.
    /// </summary>
    private int m_CurrentPos;

    private GameSceneCenterPathManager m_PathCenter;

    private List<GamePropsAddTime> m_TimerList = new List<GamePropsAddTime>();

    public static GameSceneTimerManager Singleton()
    {
        return m_pInterface;
    }

    void Awake()
    {
        m_pInterface = this;
    }

    void Start()
    {
        // An empty type array allows every type; otherwise the current level's type must appear in
        // it.
        bool TestMain = m_GameMainType.Length > 0 ? false : true;
        for (int i = 0; i < m_GameMainType.Length; i++)
        {
            if ((int)m_GameMainType[i] == GameSceneManager.Singleton().mCurrentLevel.m_MainType)
            {
                TestMain = true;
                break;
            }
        }
        bool TestRule = m_GameRuleType.Length > 0 ? false : true;
        for (int i = 0; i < m_GameRuleType.Length; i++)
        {
            if ((int)m_GameRuleType[i] == GameSceneManager.Singleton().mCurrentLevel.m_SubType)
            {
                TestRule = true;
                break;
            }
        }
        if (!TestMain || !TestRule)
        {
            return;
        }
        m_PathCenter = GameSceneCenterPathManager.Singleton();
        List<float> tmp_DistanceList = new List<float>();
        List<float> tmp_TimeList = new List<float>();
        List<int> tmp_RewardList = new List<int>();
        for (int i = 0; i < DataConfigClassicsReward.Singleton().infoList.Count; i++)
        {
            tmp_DistanceList.Add(DataConfigClassicsReward.Singleton().infoList[i].Rang);
            tmp_TimeList.Add(DataConfigClassicsReward.Singleton().infoList[i].AddTime);
            tmp_RewardList.Add((int)DataConfigClassicsReward.Singleton().infoList[i].Reward);
        }
        if (m_PathCenter != null)
        {
            RefreshPropsTimer(m_PathCenter.GetRoadPath(), m_PathCenter.GetClosetNodeIndex(transform.position, 0, 0), tmp_DistanceList.ToArray(), tmp_TimeList.ToArray(), tmp_RewardList.ToArray());
        }
    }
	
    /// <summary>
    /// Null while m_CurrentPos is negative, before the first prop is passed.
    /// </summary>
    public GamePropsAddTime GetCurrentActiveProps()
    {
        if (m_CurrentPos < 0)
        {
            return null;
        }
        return m_TimerList[m_CurrentPos];
    }

    /// <summary>
    /// Null when the current prop is the last in the list.
    /// </summary>
    public GamePropsAddTime GetNextActiveProps()
    {
        if (m_CurrentPos + 1 >= m_TimerList.Count)
        {
            return null;
        }
        return m_TimerList[m_CurrentPos + 1];
    }

    /// <summary>
    /// 获取指定车辆有没有超过最近道具点
    /// </summary>
    private float GetCarToCurrentPropsDistance(GameCarPlayer TargetCar)
    {
        // Path distance from the current prop's node to the car's nearest node; needs a current
        // prop.
        return m_PathCenter.GetDistanceWithTwoIndex(GetCurrentActiveProps().m_PathNodeIndex, TargetCar.mCurrentClosetIndex);
    }

    /// <summary>
    /// 获取指定车辆与下一个道具的距离
    /// </summary>
    public float GetNextPropsToCarDistance(GameCarPlayer TargetCar)
    {
        // Needs a next prop to exist.
        return m_PathCenter.GetDistanceWithTwoIndex(TargetCar.mCurrentClosetIndex, GetNextActiveProps().m_PathNodeIndex);
    }

    private void RefreshPropsTimer(List<Vector3> CenterPosList, int StartIndex, float[] DistanceList, float[] TimeList, int[] RewardList)
    {
        float tmp_TestDistance = 0;
        // The running total carries over between rows and the search resumes at the previous
        // prop's node, so row distances count from the start node; with 10-unit segments and
        // distances 25 then 50, the first prop lands two nodes past the start (total 30) and the
        // second four past it (total 60).
        for (int i = 0; i < DistanceList.Length; i++)
        {
            //计算距离
            for (int k = StartIndex; k < 99999; k++)
            {
                tmp_TestDistance += m_PathCenter.GetDistanceWithTwoIndex(k, k + 1);
                if (tmp_TestDistance > DistanceList[i])
                {
                    StartIndex = k;
                        InitPropsWithPos(k, m_PathCenter.GetNodePosWithIndex(k),
                                         m_PathCenter.GetNodePosWithIndex(k + 1), i, DistanceList[i], TimeList[i],
                                         RewardList[i]);
                    break;
                }
            }
        }
        // Position -1 makes prop 0 the one that can be activated first.
        ActiveTimerWithPos(-1);
    }

    void InitPropsWithPos(int Index, Vector3 Pos, Vector3 LookPos, int ID, float CurrentDistance, float CurrentTime, int CurrentReward)
    {
        // Each prop starts inactive and faces the next path node, and its list index equals its
        // config row index.
        GamePropsAddTime tmp_NewObj = ((GameObject)Instantiate(this.m_TimerPrefab)).GetComponent<GamePropsAddTime>();
        OtherTool.FixTransformParent(this.transform, tmp_NewObj.transform);
        tmp_NewObj.transform.position = Pos;
        tmp_NewObj.transform.LookAt(LookPos);
        tmp_NewObj.InitWithFather(this, Index, CurrentDistance, CurrentTime, CurrentReward, ID);
        tmp_NewObj.name = "Props_Timer_" + ID;
        tmp_NewObj.SetIsActiveTime(false);
        OtherTool.SetLayer(tmp_NewObj.gameObject, LayerMask.NameToLayer("Props"));
        m_TimerList.Add(tmp_NewObj);
    }

    /// <summary>
    /// 判断指定位置能不能激活
    /// </summary>
    public bool GetIsCouldActiveWithPos(int Pos)
    {
        // Requires the current level to be a GameSceneMainGame; only the prop right after the
        // current one, inside the list, qualifies, and only while the player car, if any, is not
        // over.
        GameCarPlayer tmp_CurrentController = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
        return Pos == this.m_CurrentPos + 1 && Pos < m_TimerList.Count && (tmp_CurrentController == null ? true : !((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.m_IsOver);
    }

    /// <summary>
    /// E.g. ActiveTimerWithPos(2) makes prop 2 current and switches on prop 3 if it exists and the
    /// car is not over.
    /// </summary>
    public void ActiveTimerWithPos(int Pos)
    {
        m_CurrentPos = Pos;

        //判断后面的道具点能否激活
        if (GetIsCouldActiveWithPos(Pos + 1))
        {
            m_TimerList[Pos + 1].SetIsActiveTime(true);
        }

    }
}
