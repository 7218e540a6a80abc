/*
 * Sets up a chase variant of the classical mode: the player drives a fixed pursuit car against one
 * tank that is tuned from the player's own parameters. Start points come from numbered child
 * transforms of this object. The scene swaps the tagged UI audio listener for one on the main
 * camera and turns it back on when disabled. A car-destroy event with argument 5 counts a
 * destruction and ends the game.
 */
using UnityEngine;
using static zenvodor.protocol.c2ss;

public class GameSceneMainClassicsPursue : GameSceneMainClassics
{
	AudioListener mUIListen;

	protected override void Awake()
	{
		base.Awake();

		// Throws if no object carries the "Audio" tag.
		mUIListen = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioListener>();
	}

	protected override void InitMainCamera()
	{
		base.InitMainCamera();
		// Turns off the UI listener before a second one is added to the camera, so that only the
		// camera's listener stays active.
		if (mUIListen != null)
		{
			mUIListen.enabled = false;
		}
		mMainCamera.gameObject.AddComponent<AudioListener>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, OnListenCarDestroy);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, OnListenCarDestroy);

		if (mUIListen != null)
		{
			mUIListen.enabled = true;
		}
	}

	private object OnListenCarDestroy(object pSender)
	{
		// Only argument 5 counts; the counter rises before SetGameOver, and the inherited
		// game-over handler sends it as destory_sp.
		if ((int)pSender == 5)
		{
			m_GameCarPlayer.mCurrentDestroyCarRob ++;
			m_GameCarPlayer.SetGameOver(true);
		}
		return null;
	}

	protected override void InitLevel()
    {
        // Collects Rob_0 to Rob_19 and stops at the first missing index; Rob_0 must exist because
        // the next step reads slot 0.
        for (int i = 0; i < 20; i++)
        {
            Transform tPos = OtherTool.GetChildWithName("Rob_" + i, this.transform);
            if (tPos == null)
            {
                break;
            }
            StartAIPosList.Add(tPos);
        }

        // The player starts on the same transform as the first AI slot.
        StartPlayerPosList.Add(StartAIPosList[0]);

        //初始化NPC出生位置列表
        for (int i = 0; i < 88888; i++)
        {
            // Same scan for NPC points; a gap stops it, so NPCPos_0, NPCPos_1, NPCPos_3 yields two
            // entries.
            Transform tPos = OtherTool.GetChildWithName("NPCPos_" + i, this.transform);
            if (tPos == null)
            {
                break;
            }
            StartNPCPosList.Add(tPos);
        }
    }

    protected override void InitMainCharacter(int Pos,
    int Number,
    DataLevelCarSendInfo Info,
    uint LapLimit,
    float LapTime,
    bool IsAutoDrive,
    bool IsSupple,
    float FixRotateFactor,
	bool IsOverMove)
    {
		// The pursuit prefab is used whatever Info.CarID is; the null checks come only after
		// instantiation.
		GameCarPlayer tPlayer = ((GameObject)GameObject.Instantiate(ResourcesManager.Singleton().LoadGameCarObj("CarPursue",true))).GetComponent<GameCarPlayer>();
        if (tPlayer == null ||
            Info == null)
        {
            return;
        }

        // Networked cars use AI slot Pos, the rest go through GetPlayerPosWithIndex.
        tPlayer.transform.parent = (Info.ActiveNet != EGameCarNetType.None) ? StartAIPosList[Pos] : GetPlayerPosWithIndex(Pos);
        tPlayer.transform.localPosition = Vector3.zero;
        tPlayer.transform.localEulerAngles = Vector3.zero;
        tPlayer.transform.localScale = Vector3.one;
        // Zeroed under the spawn point then reparented, so the car keeps that point's world
        // position and rotation.
        tPlayer.transform.parent = this.transform;
        tPlayer.name = "Car_" + Pos;
        tPlayer.InitCar(Info.CarID,
            Pos,
            Info.UserID,
            Number,
            Info.UnitInfo,
            Info.ModelID,
            LapLimit,
            LapTime,
            true,
            IsAutoDrive,
            Info.ActiveNet != EGameCarNetType.None ? -1 : 200,
            IsSupple,
            Info.ActiveNet,
			IsOverMove);

        // 在初始化游戏人物后，初始化技能参数
        tPlayer.SetControlLevel(Info.ControlLevel);
        tPlayer.SetDriverLevel(Info.DriveLevel);
        tPlayer.SetDriftLevel(Info.DriftLevel);
        tPlayer.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        tPlayer.SetNo2MaxSpeedLevel_3(Info.No2Level_3);


        tPlayer.mRotateFixFactor = FixRotateFactor;
        m_UserCarList.Add(tPlayer);
        m_UserCarList[m_UserCarList.Count - 1].SetIsEnableThrottle(false);  // 行驶中途不可解锁油门
    }

    // AI 一辆
    protected override void InitEnemy(int EnemyCount, int Pos, int Number, DataLevelEnemySendInfo Info, uint LapLimit, float LapTime, bool IsCouldOverTake)
    {
        // The tank goes to AI slot Pos with no range check, on the Enemy layer.
        GameCarTank tempAP = ((GameObject)GameObject.Instantiate(ResourcesManager.Singleton().LoadGameCarObj("Tank", true))).GetComponent<GameCarTank>();
        tempAP.transform.parent = StartAIPosList[Pos];
        tempAP.transform.localPosition = Vector3.zero;
        tempAP.transform.localEulerAngles = Vector3.zero;
        tempAP.transform.localScale = Vector3.one;
        tempAP.transform.parent = this.transform;
        tempAP.gameObject.layer = LayerMask.NameToLayer("Enemy");
        tempAP.InitCar(m_GameCarPlayer, 3001, Pos, Info.UserID, Info.UserName, Number, null, LapLimit, LapTime, Info.ActiveNet != EGameCarNetType.None ? -1 : 200, true, Info.ActiveNet, 1.0f);
        LogManager.Log("Car Origin Acceleration:" + tempAP.mParameter.mAcceleration);
        // Uses the player's acceleration at the player's max speed plus 10, so the tank keeps up
        // with the player.
        tempAP.mParameter.mAcceleration = m_GameCarPlayer.mParameter.GetAccelerationWithSpeed(m_GameCarPlayer.mParameter.GetMaxSpeed() + 10.0f);
        LogManager.Log("Car Target Acceleration:" + tempAP.mParameter.mAcceleration);
        tempAP.mParameter.mAccelerationFactor = m_GameCarPlayer.mParameter.mAccelerationFactor;
        // Nitro boosts are 1.1 times the player's, e.g. 50 gives 55.
        tempAP.mParameter.mNo2SpeedUp = m_GameCarPlayer.mParameter.mNo2SpeedUp * 1.1f;
        tempAP.mParameter.mNo2MaxSpeedUp = m_GameCarPlayer.mParameter.mNo2MaxSpeedUp * 1.1f;

		// Cracy 特征修改
		tempAP.mParameter.mMaxHP = Info.Hp;
		tempAP.mParameter.mNo2MaxValue = Info.N2O;
		// Runs after the level's HP and N2O are assigned, so those values are in place when it
		// runs.
		tempAP.mParameter.InitParameter();
		LogManager.Log(tempAP.mParameter.mMaxHP);

        // 网络对战时，会把 EGameCarNetType.Received 传给 Info.ActiveNet，所以要先初始化车辆，再初始化技能等级。
        // 在初始化游戏人物后，初始化技能参数
        tempAP.SetControlLevel(Info.ControlLevel);
        tempAP.SetDriverLevel(Info.DriveLevel);
        tempAP.SetDriftLevel(Info.DriftLevel);
        tempAP.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        tempAP.SetNo2MaxSpeedLevel_3(Info.No2Level_3);

        // 设置为主动撞
        tempAP.SetActiveDestroy();

        // 发送 Boss（精英-敏捷/佣兵）初始化事件
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, tempAP);


        // Listed in both the AI list and the all-car list.
        tempAP.name = "AI_" + Pos;
        m_GameCarList.Add(tempAP);
        m_AllGameCarList.Add(tempAP);
    }
}
