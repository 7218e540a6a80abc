/*
 * Starts the novice level. On scene start it begins loading, then either opens the control-choice
 * screen with background music or, when IsStartFirst is false, builds the level at once.
 * StartGreenHandLevel fills a DataLevelSendInfo from inspector fields with a fixed five-entry
 * enemy list, raises the level-init event and opens three novice UIs. OnGUI draws a frame-rate
 * readout in the top-right corner.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainGreenHand : Controller
{
	public TmpMainGameCarInfo[] mCarInfo;
	public int[] CarMainUnit;
	public int[] CarSubUnit;
	public EGameMainType MainType;
	public EGameRuleType SubType;
	public string MapID;
	public int LevelID;
	public int[] ModelID;
	public int ControlLevel;
	public int DriveLevel;
	public int DriftLevel;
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

	public float Acceleration = 15;
	public float AccelerationDecay = 0.32f;
	public float PosDecay = 0.05f;

	/// <summary>
	/// Chooses the Start path. StartGreenHandLevelAni only shows UI and sets
	/// GlobalValueManager.IsStartGreenHand, so level data is sent only when StartGreenHandLevel is
	/// called.
	/// </summary>
	public bool IsStartFirst = true;
	// Use this for initialization
	void Start()
    {
        LoadProgressManager.Singleton().StartLoadSyn(false);
        if(IsStartFirst)
		    StartGreenHandLevelAni();
        else
            StartGreenHandLevel();
	}

	public void StartGreenHandLevelAni()
	{
        GlobalValueManager.IsStartGreenHand = true;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIChooseControl");
        SoundManager.Singleton().m_SoundBackground.PlaySoundBackground(1000);
	}

	public void StartGreenHandLevel()
    {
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
        // Player entries get UnitInfo only when both unit lists are non-empty; all share the
        // ModelID list and Pos 0. N2 levels are not set here.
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
			info.Pos = 0;
			Senddata.mMainCharacterInfo.Add(info);
		}
		Senddata.mEnemyInfo = new List<DataLevelEnemySendInfo>();
		// There are always five enemies, each using car 1001 with HP 200, and none are added
		// unless ActiveAI is set. The exponent 4 - i gives slot 5 the base values; with the
		// defaults, slot 1 gets 15 × 0.95^4 ≈ 12.22 acceleration and 0.32 × 1.05^4 ≈ 0.389 decay.
		for (int i = 0; i < 5; ++i)
		{
			DataLevelEnemySendInfo info = new DataLevelEnemySendInfo();
			info.CarID = 1001;
            info.Acceleration = Acceleration * Mathf.Pow(1f - PosDecay, 4 - i);
            info.AccelerationDecay = AccelerationDecay * Mathf.Pow(1f + PosDecay, 4 - i);
            info.Hp = 200;
            info.ControlLevel = (uint)AIControlLevel;
			info.DriveLevel = (uint)AIDriveLevel;
			info.DriftLevel = (uint)AIDriftLevel;
			info.Pos = i + 1;
            if (ActiveAI)
                Senddata.mEnemyInfo.Add(info);
		}
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, Senddata);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand_Hint");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand_Gril_Hint");
        Application.targetFrameRate = 40;
	}

	void OnGUI()
	{
		// Shows whole frames per second from the last frame's time; for example, a deltaTime of
		// 0.025 gives 40.
		GUI.Label(new Rect(Screen.width - 100, 10, 100, 60), ((int)(1 / Time.deltaTime)).ToString());
	}
}
