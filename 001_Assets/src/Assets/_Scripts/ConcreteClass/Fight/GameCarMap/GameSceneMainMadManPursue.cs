/*
 * Sets up the pursuit-mode scene. The player drives a "CarPursue" car and the single enemy is a
 * "Tank" car. The tank's acceleration and nitro figures are derived from the player car's
 * parameters, and its HP and nitro capacity come from level data. A car-destroy event for SELF
 * adds to the player's destroy count and ends the game with success. A successful game over then
 * sends an instance result carrying gold and that count. Audio is moved to the main camera: the
 * tagged UI listener is disabled while the scene runs and re-enabled on disable.
 */
using UnityEngine;
using System;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;
using Object = UnityEngine.Object;

public class GameSceneMainMadManPursue : GameSceneMainGame
{
    private AudioListener mUIListen = null;

    protected override void Awake()
    {
        base.Awake();

        // The listener is cached here so that InitMainCamera can switch it off and OnDisable can
        // switch it back on.
        mUIListen = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioListener>();
    }

    protected override void InitMainCamera()
    {
        base.InitMainCamera();

        // Unity expects a single active AudioListener, so the UI one is turned off before the
        // camera gets its own.
        if (null != mUIListen)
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

        if (null != mUIListen)
        {
            mUIListen.enabled = true;
        }
    }


    private object OnListenCarDestroy(object pSender)
    {
        // pSender is unboxed as an ActorState. Only SELF counts as a destroy by the player.
        if ((ActorState) pSender == ActorState.SELF)
        {
            m_GameCarPlayer.mCurrentDestroyCarRob++;
            m_GameCarPlayer.SetGameOver(true);
        }
        return null;
    }

    protected override void InitLevel()
    {
        // This collects "Rob_0", "Rob_1", and so on until the first missing name or 20 entries.
        // The player shares the first point, so at least "Rob_0" must exist, or the index 0 read
        // below throws.
        for (int i = 0; i < 20; i++)
        {
            Transform PathPos = OtherTool.GetChildWithName("Rob_" + i, transform);
            if (PathPos == null)
            {
                break;
            }
            StartAIPosList.Add(PathPos);
        }
        StartPlayerPosList.Add(StartAIPosList[0]);

        // The scan stops at the first gap. With NPCPos_0..3 present and NPCPos_4 missing, four
        // points are taken even if NPCPos_5 exists.
        for (int i = 0; i < 88888; i++)
        {
            Transform mPos = OtherTool.GetChildWithName("NPCPos_" + i, transform);
            if (mPos == null)
            {
                break;
            }
            StartNPCPosList.Add(mPos);
        }
    }
    
    protected override void InitMainCharacter(int Pos, int Number, DataLevelCarSendInfo Info,
        uint LapLimit, float LapTime, bool IsAutoDrive, bool IsSupple, float FixRotateFactor,bool IsOverMove)
    {
        // The base InitMainCharacter is not called. The car is built here from the "CarPursue"
        // prefab.
        Object _Object = ResourcesManager.Singleton().LoadGameCarObj("CarPursue");
        GameObject _Car = Object.Instantiate(_Object) as GameObject;
        GameCarPlayer mGameCar = _Car.GetComponent<GameCarPlayer>();
        // Without a GameCarPlayer component or level info, the car is neither set up nor added to
        // m_UserCarList.
        if (mGameCar == null || Info == null)
        {
            return;
        }

        // Parenting to a start point and zeroing the local pose copies that point's position and
        // rotation. Reparenting to the scene then keeps that world pose. Networked cars (ActiveNet
        // nonzero) take an AI start point and pass -1 instead of 200.
        _Car.transform.parent = Info.ActiveNet != 0 ? StartAIPosList[Pos] : GetPlayerPosWithIndex(Pos);
        _Car.transform.localPosition = Vector3.zero;
        _Car.transform.localEulerAngles = Vector3.zero;
        _Car.transform.localScale = Vector3.one;
        _Car.transform.parent = transform;
        _Car.name = "Car_" + Pos;

        mGameCar.InitCar(Info.CarID, Pos, Info.UserID,Number,Info.UnitInfo, Info.ModelID, LapLimit, LapTime,
            true, IsAutoDrive, Info.ActiveNet != 0 ? -1 : 200, IsSupple, Info.ActiveNet,IsOverMove);
        mGameCar.SetControlLevel(Info.ControlLevel);
        mGameCar.SetDriverLevel(Info.DriveLevel);
        mGameCar.SetDriftLevel(Info.DriftLevel);
        mGameCar.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        mGameCar.SetNo2MaxSpeedLevel_3(Info.No2Level_3);

        mGameCar.mRotateFixFactor = FixRotateFactor;

        m_UserCarList.Add(mGameCar);

        // The new car starts with its throttle disabled.
        m_UserCarList[m_UserCarList.Count - 1].SetIsEnableThrottle(false);
    }

    protected override void InitEnemy(int EnemyCount, int Pos, int Number, DataLevelEnemySendInfo Info, uint LapLimit, float LapTime,bool IsCouldOverTake)
    {
        Object _Object = ResourcesManager.Singleton().LoadGameCarObj("Tank");
        GameObject _Car = Object.Instantiate(_Object) as GameObject;
        GameCarTank mGameCar = _Car.GetComponent<GameCarTank>();

        _Car.transform.parent = StartAIPosList[Pos];
        _Car.transform.localPosition = Vector3.zero;
        _Car.transform.localEulerAngles = Vector3.zero;
        _Car.transform.localScale = Vector3.one;
        _Car.transform.parent = transform;
        _Car.gameObject.layer = LayerMask.NameToLayer("Enemy");

        mGameCar.InitCar(m_GameCarPlayer, 3001, Pos, Info.UserID, Info.UserName, Number, null, LapLimit, LapTime, Info.ActiveNet != 0 ? -1 : 200, true,
            Info.ActiveNet, 1.0f);
        
        LogManager.Log("Car Origin Acceleration:" + mGameCar.mParameter.mAcceleration);
        // The tank's acceleration is the player's acceleration at 10 above the player's max speed.
        // For example, with a max speed of 200 it uses the value at 210. Its nitro boosts below
        // are 10% above the player's.
        mGameCar.mParameter.mAcceleration = m_GameCarPlayer.mParameter.GetAccelerationWithSpeed(m_GameCarPlayer.mParameter.GetMaxSpeed() + 10);
        LogManager.Log("Car Target Acceleration:" + mGameCar.mParameter.mAcceleration);
        mGameCar.mParameter.mAccelerationFactor = m_GameCarPlayer.mParameter.mAccelerationFactor;
        mGameCar.mParameter.mNo2SpeedUp = m_GameCarPlayer.mParameter.mNo2SpeedUp * 1.1f;
        mGameCar.mParameter.mNo2MaxSpeedUp = m_GameCarPlayer.mParameter.mNo2MaxSpeedUp * 1.1f;
        mGameCar.mParameter.mMaxHP = Info.Hp;
        mGameCar.mParameter.mNo2MaxValue = Info.N2O;

        // InitParameter runs after the overrides so the new values take effect.
        mGameCar.mParameter.InitParameter();

        LogManager.Log(mGameCar.mParameter.mMaxHP);

        mGameCar.SetControlLevel(Info.ControlLevel);
        mGameCar.SetDriverLevel(Info.DriveLevel);
        mGameCar.SetDriftLevel(Info.DriftLevel);
        mGameCar.SetNo2MaxSpeedLevel_2(Info.No2Level_2);
        mGameCar.SetNo2MaxSpeedLevel_3(Info.No2Level_3);

        mGameCar.SetActiveDestroy();

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, mGameCar);
        _Car.name = "AI_" + Pos;

        m_GameCarList.Add(mGameCar);
        m_AllGameCarList.Add(mGameCar);
    }

    protected override object OnListenGameOver(object pSender)
    {
        // Only a true (success) game over sends a result. False sends nothing and leaves
        // mIsSuccess unchanged.
        mIsRefreshRank = false;
        if ((bool)pSender == true)
        {
            mCacheIsSendResultToServer = true;
            mIsSuccess = ((bool)pSender);

            ReqCalcInstanceResult _WebSendStruct = GetSendResultStruct();
            _WebSendStruct.result.unionClassiacal = new InstanceResult.UnionClassiacal();
            _WebSendStruct.result.unionClassiacal.pickup_copper = (uint)m_GameCarPlayer.mCurrentGold;
            // The destroy count is narrowed to a byte, so counts above 255 wrap (256 becomes 0).
            _WebSendStruct.result.unionClassiacal.destory_sp = (byte)m_GameCarPlayer.mCurrentDestroyCarRob;
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, _WebSendStruct);
        }

        return null;
    }
}
