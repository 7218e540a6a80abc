/*
 * Runs a chase mode in which the player starts with throttle disabled and opponents spawn as Rob
 * cars at Rob_ spawn points. While enabled, it listens for car-destroy events and ends the
 * player's game when car 4 is destroyed. InitLevel must run before InitEnemy, which indexes
 * StartAIPosList by position and takes every stat straight from the enemy record, including Hp.
 */
using UnityEngine;

public class GameSceneMainRob : GameSceneMainGame
{
    public GameSceneMainRob()
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so a disabled scene stops reacting to destroyed
        // cars.
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, OnListenCarDestroy);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, OnListenCarDestroy);
    }

    //车辆被摧毁
    object OnListenCarDestroy(object pSender)
    {
        // The sender must be a boxed int; any other type makes this unboxing throw.
        int CarID = (int)pSender;
        // Only the car with ID 4 ends the game; other destroyed cars are ignored here.
        if (4 == CarID)
        {
            m_GameCarPlayer.SetGameOver(true);
        }
        return null;
    }

    protected override void InitLevel()
    {
        for (int i = 0; i < 20; i++)
        {
            Transform aiPosition = OtherTool.GetChildWithName("Rob_" + i, this.transform);
            if (null == aiPosition)
            {
                break;
            }

            StartAIPosList.Add(aiPosition);
        }

        // Unlike relay, the player gets only Rob_0, with no child positions.
        StartPlayerPosList.Add(StartAIPosList[0]);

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

    protected override void InitMainCharacter(
        int Pos,
        int Number,
        DataLevelCarSendInfo Info,
        uint LapLimit,
        float LapTime,
        bool IsAutoDrive,
        bool IsSupple,
        float FixRotateFactor,
        bool IsOverMove)
    {
        base.InitMainCharacter(Pos, Number, Info, LapLimit, LapTime, IsAutoDrive, IsSupple, FixRotateFactor, IsOverMove);

        // Disables throttle on the newest entry of m_UserCarList, after the base setup has run.
        m_UserCarList[m_UserCarList.Count - 1].SetIsEnableThrottle(false);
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
        GameObject Obj = GameObject.Instantiate(ResourcesManager.Singleton().LoadGameCarObj("Rob", true)) as GameObject;
        GameCarRob car = Obj.GetComponent<GameCarRob>();
        LogManager.Log(StartAIPosList[Pos]);
        // Same place-then-reparent step as relay: the car lands on its Rob_ point in world space
        // but ends up a child of the scene.
        car.transform.parent = StartAIPosList[Pos];
        car.transform.localPosition = Vector3.zero;
        car.transform.localEulerAngles = Vector3.zero;
        car.transform.localScale = Vector3.one;
        car.transform.parent = this.transform;

        car.gameObject.layer = LayerMask.NameToLayer("Enemy");

        // UnitInfo is always null here; the stats come from the fields set next.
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

        car.mParameter.mAcceleration = Info.Acceleration;
        car.mParameter.mAccelerationFactor = Info.AccelerationDecay;
        car.mParameter.mNo2SpeedUp = Info.N2OAccelerationUp;
        car.mParameter.mNo2MaxSpeedUp = Info.N2OMaxSpeedUp;
        car.mParameter.mMaxHP = Info.Hp;
        car.mParameter.mNo2MaxValue = Info.N2O;

        // Must follow the field assignments above so it sees Hp and the other stats.
        car.mParameter.InitParameter();

        car.SetControlLevel(Info.ControlLevel);
        car.SetDriverLevel(Info.DriveLevel);
        car.SetDriftLevel(Info.DriftLevel);
        car.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        car.SetNo2MaxSpeedLevel_3(Info.No2Level_3);

        // Called only for Rob cars; relay enemies never get it.
        car.SetActiveDestroy();
        // Announced with EVENT_FIGHT_INIT_ROB rather than EVENT_FIGHT_INIT_ENEMY, so listeners can
        // tell the modes apart.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ROB, car);

        Obj.name = "AI_" + Pos;
        m_GameCarList.Add(car);
        m_AllGameCarList.Add(car);
    }
}
