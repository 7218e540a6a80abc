/*
 * An editor-side holder for one race result entered in the inspector. GetResult writes those
 * values onto the given GameCarPlayer, overwriting its rank, time, distance, gold, HP, collision,
 * N2, speed, drift and destroy counters.
 */
using UnityEngine;
/// <summary>
/// 编辑器下使用
/// </summary>
public class MainGameResult : MonoBehaviour {

    public int ranking;
    public float move_distance;
    public float cost_time;
    public int pickup_copper;
    public float max_speed;
    public int certain_time_destory_car;
    public int crash_count;
    public float left_hp;
    public int trigger_N2_times;
    public float drift_distance;
    public int destroy_sp;

    public void GetResult(GameCarPlayer Target)
    {
        Target.mCurrentRankNumber = ranking;
        Target.mCurrentMoveTime = cost_time;
        Target.mCurrentMoveDistance = move_distance;
        Target.mCurrentGold = pickup_copper;
        Target.mHP = left_hp;
        Target.mCollideTimes = crash_count;
        // The single trigger_N2_times value feeds both N2 counters on the player.
        Target.mCurrentNo2Times_1 = trigger_N2_times;
        Target.mCurrentNo2Times = trigger_N2_times;
        Target.mCurrentDestroyCarRob = certain_time_destory_car;
        Target.mCurrentMaxSpeed = max_speed;
        Target.mCurrentDriftDistance = drift_distance;
        Target.mCurrentDestroyCarRob = destroy_sp;
    }

}
