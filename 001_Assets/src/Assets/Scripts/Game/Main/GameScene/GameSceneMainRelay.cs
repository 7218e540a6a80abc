/*
 * Builds a relay race scene by collecting its named spawn points and spawning AI opponents onto
 * them. InitLevel must run first: it fills StartAIPosList, StartPlayerPosList and StartNPCPosList,
 * and InitEnemy indexes StartAIPosList by grid position. Each spawned car is placed on its start
 * point and configured either from its own UnitInfo or from stats averaged over the player cars.
 * It is then announced through EVENT_FIGHT_INIT_ENEMY and added to both car lists.
 */
using UnityEngine;

public class GameSceneMainRelay : GameSceneMainGame
{
    public GameSceneMainRelay()
    {
    }

    protected override void InitLevel()
    {
        // Collects StartPos_0 upward and stops at the first missing index, so there are at most 20
        // start points and a gap cuts the list short. StartPos_0 must exist, or the step after the
        // loop throws.
        for (int i = 0; i < 20; i++)
        {
            Transform aiPosition = OtherTool.GetChildWithName("StartPos_" + i, this.transform);
            if (null == aiPosition)
            {
                break;
            }

            StartAIPosList.Add(aiPosition);
        }

        // Players start at StartPos_0 itself and then at each direct child of it, in child order.
        StartPlayerPosList.Add(StartAIPosList[0]);

        for (int k = 0; k < StartAIPosList[0].childCount; k++)
        {
            StartPlayerPosList.Add(StartAIPosList[0].GetChild(k));
        }

        // The bound only caps the search; the loop ends at the first missing NPCPos_ name, so
        // NPCPos_0, 1 and 3 yield just two points.
        for (int j = 0; j < 88888; j++)
        {
            Transform aiPosition = OtherTool.GetChildWithName("NPCPos_" + j, this.transform);
            if (null == aiPosition)
            {
                break;
            }

            StartNPCPosList.Add(aiPosition);
        }
    }

    protected override void InitEnemy(
        int EnemyCount,
        int Pos,
        int Number,
        DataLevelEnemySendInfo Info,
        uint LapLimit,
        float LapTime,
        bool IsCouldOverTake)
    {
        GameObject Obj = GameObject.Instantiate(ResourcesManager.Singleton().LoadGameCarObj("AI", true)) as GameObject;
        GameCarAI car = Obj.GetComponent<GameCarAI>();
        // Parenting to the start point and zeroing the local pose puts the car exactly on it.
        // Reparenting to the scene afterwards keeps that world pose, because Unity's parent setter
        // preserves world position.
        car.transform.parent = StartAIPosList[Pos];
        car.transform.localPosition = Vector3.zero;
        car.transform.localEulerAngles = Vector3.zero;
        car.transform.localScale = Vector3.one;
        car.transform.parent = this.transform;

        car.gameObject.layer = LayerMask.NameToLayer("Enemy");
        // A supplied UnitInfo drives the car's stats; otherwise InitCar gets null and the stats
        // are computed below.
        if (null != Info.UnitInfo)
        {
            car.InitCar(
                    m_GameCarPlayer,
                    Info.CarID,
                    Pos,
                    Info.UserID,
                    Info.UserName,
                    Number,
                    Info.UnitInfo,
                    LapLimit,
                    LapTime,
            (int)Info.ActiveNet == 0 ? 200 : -1,
                    IsCouldOverTake,
                    Info.ActiveNet,
                    1);
        }
        else
        {
            car.InitCar(
                    m_GameCarPlayer,
                    Info.CarID,
                    Pos,
                    Info.UserID,
                    Info.UserName,
                    Number,
                    null,
                    LapLimit,
                    LapTime,
            (int)Info.ActiveNet == 0 ? 200 : -1,
                    IsCouldOverTake,
                    Info.ActiveNet,
                    1);

            // Sums each player car's acceleration and decay factor for averaging, which needs at
            // least one entry in m_UserCarList.
            float totalAccelerate = 0;
            float totalAccelerateDecay = 0;
            for (int i = 0; i < m_UserCarList.Count; i++)
            {
                totalAccelerate += m_UserCarList[i].mParameter.GetAcceleration();
                totalAccelerateDecay += m_UserCarList[i].mParameter.GetAccelerationFactor();
            }

            // The rear grid slot gets the average unchanged and earlier slots are weakened. With
            // EnemyCount 4, Pos 3 gives exponent 0, while Pos 0 gives exponent 3, so acceleration
            // becomes ×0.95³ ≈ 0.857 and decay ×1.05³ ≈ 1.158.
            car.mParameter.mAcceleration = totalAccelerate / m_UserCarList.Count * Mathf.Pow(0.95f, EnemyCount - 1 - Pos);
            car.mParameter.mAccelerationFactor = totalAccelerateDecay / m_UserCarList.Count * Mathf.Pow(1.05f, EnemyCount - 1 - Pos);
            car.mParameter.mNo2SpeedUp = Info.N2OAccelerationUp;
            car.mParameter.mNo2MaxSpeedUp = Info.N2OMaxSpeedUp;
            car.mParameter.mNo2MaxValue = Info.N2O;

            // Runs after all parameter fields are assigned, so it sees the computed values.
            car.mParameter.InitParameter();
        }

        // Levels are applied in both branches, after InitCar.
        car.SetControlLevel(Info.ControlLevel);
        car.SetDriverLevel(Info.DriveLevel);
        car.SetDriftLevel(Info.DriftLevel);
        car.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        car.SetNo2MaxSpeedLevel_3(Info.No2Level_3);

        car.SetOverTakeInfo(Info.OverTakeTimeProbability, Info.OverTakeMin, Info.OverTakeMax, Info.MinNo2Time, Info.MaxNo2Time, Info.MinWaitTime, Info.MaxWaitTime, Info.OverTakeProbability, Info.OverTakeSpaceTime);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ENEMY, car);

        // Named by grid slot, so two enemies sharing a Pos get the same name.
        Obj.name = "AI_" + Pos;
        m_GameCarList.Add(car);
        m_AllGameCarList.Add(car);
    }
}
