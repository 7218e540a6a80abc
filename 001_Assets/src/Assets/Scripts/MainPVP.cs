/*
 * Builds a race setup from fields set in the inspector and starts a debug PVP race with it. On
 * Start it begins loading, converts the configured user IDs to uint and calls StartGame. StartGame
 * fills one DataLevelSendInfo with a main-character entry for each configured car and AI enemy
 * entries for the other grid positions. It then sends that data through SendEvent, shows two UI
 * screens and caps the frame rate, while OnGUI draws a frame-rate readout each GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainPVP : Controller
{
	public List<int> UserIDList;
	public int StartPos;

	public TmpMainGameCarInfo[] mCarInfo;
	public EGameMainType MainType;
	public EGameRuleType SubType;
	public string MapID;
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
	public int LimitLap;
	public bool ActiveAI;
	public bool ActiveNPC;
	public bool AutoDrive;
	public bool AIOverTake;
	public bool PlayerSuppleDrive;
	public int RainLevel;
	public int SnowLevel;
	public bool IsLocal;

	public float Acceleration = 15;
	public float AccelerationDecay = 0.32f;
	public float PosDecay = 0.05f;
	public int AICount = 5;

    // Use this for initialization
    void Start ()
	{
		LoadProgressManager.Singleton().StartLoadSyn(IsLocal);
		List<uint> UserList = new List<uint>();
		// UserIDList needs more than StartPos entries, because StartGame reads UserList[Pos] for
		// every car.
		for (int i = 0; i < UserIDList.Count; ++i)
		{
			UserList.Add((uint)UserIDList[i]);
		}
		StartGame(UserList, StartPos);
	}

	public void StartGame(List<uint> UserList, int Pos)
	{
		// Sets a shared global flag that marks the session as a debug PVP match.
		GlobalConst.IsDebugPVP = true;
		DataLevelSendInfo Senddata = new DataLevelSendInfo();
		Senddata.ID = 10001;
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
		Senddata.Parm = 100000;
        Senddata.IsCouldOverTake = AIOverTake;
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
			// UnitInfo is set only when both unit arrays are non-empty; otherwise it keeps its
			// default value.
			if (mainUnit.Count > 0 && subUnit.Count > 0)
			{
				info.UnitInfo = new DataCarInfo(0, (uint)mCarInfo[i].CarID, 0,
				   mainUnit.ToArray(), subUnit.ToArray());
			}
			// Every car gets the same model list copied from ModelID.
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
			info.Pos = Pos;
			// All main-character entries share the grid slot Pos and that slot's user, and a Pos
			// past the list's end throws.
			info.UserID = UserList[Pos];
			info.ActiveNet = EGameCarNetType.MainCharacter;
			Senddata.mMainCharacterInfo.Add(info);
		}
		Senddata.mEnemyInfo = new List<DataLevelEnemySendInfo>();
		// AI cars take slots 0 to AICount-1, skipping the player's slot. For example, AICount 5
		// and Pos 2 give AI cars at 0, 1, 3 and 4, with UserID 0 where the user list is shorter.
		for (int i = 0; i < AICount; ++i)
		{
			if (i == Pos)
			{
				continue;
			}
			DataLevelEnemySendInfo info = new DataLevelEnemySendInfo();
            info.CarID = 1001;
            info.ControlLevel = (uint)AIControlLevel;
			info.DriveLevel = (uint)AIDriveLevel;
			info.DriftLevel = (uint)AIDriftLevel;
			info.Pos = i;
			info.UserID = (UserList.Count > i ? UserList[i] : 0);
            info.ActiveNet = EGameCarNetType.AI;
            // Entries are built even when ActiveAI is false, but they are added only when it is
            // true, so mEnemyInfo then stays empty.
            if (ActiveAI)
                Senddata.mEnemyInfo.Add(info);
		}
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, Senddata);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_Pre_Start");
        Application.targetFrameRate = 30;
    }

    void OnGUI()
	{
		// Shows 1/deltaTime truncated to an int; for example, a deltaTime of 0.04 shows 25.
		GUI.Label(new Rect(Screen.width - 100, 10, 100, 60), ((int)(1 / Time.deltaTime)).ToString());
	}
}
