/*
 * Keeps the chase camera at a local offset behind the player car while IsRefresh is set, moving it
 * farther back as speed rises and farther still while the car uses NO2, and rolling a child
 * transform with the steering. Event handlers set the followed car and toggle IsRefresh.
 * FixedUpdate computes a target offset from the speed and NO2 level and eases toward it.
 * GetNo2Distance, GetNo2Height and GetNo2Factor map NO2 levels 1 to 3 to the tuned A, B and C
 * fields.
 */
using UnityEngine;

public class GameCameraMainGame : Controller
{
    [HideInInspector]
    public GameCarPlayer mCar;

    public float mDistanceToCar;
    public float mDistanceToCarFar;
    public float mNo2DistanceToCarFar_A = 12.60f;
    public float mNo2DistanceToCarFar_B = 14.84f;
    public float mNo2DistanceToCarFar_C = 16.80f;

    public float mNo2HeightToCarFar_A;
    public float mNo2HeightToCarFar_B;
    public float mNo2HeightToCarFar_C = 5;

    public float mTranslateFactor_A = 2;
    public float mTranslateFactor_B = 4;
    public float mTranslateFactor_C = 6;

    protected Transform mCurrentTransform;

    [HideInInspector]
    public bool IsRefresh = true;

    /// <summary>
    /// First child, rolled around Z with the steering; Start needs the camera to have at least one
    /// child.
    /// </summary>
    private Transform mChild;
    private float mCacheEuler_Z;



    void Start()
    {
        mCurrentTransform = transform;
        mChild = transform.GetChild(0);
    }

    private void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnHandleListenGameOver);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnHandleListenGameStart);
    }

    private void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnHandleListenGameOver);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnHandleListenGameStart);
    }
    private object OnHandleListenGameStart(object pSender)
    {
        IsRefresh = true;
        return null;
    }
    private object OnHandleListenGameOver(object pSender)
    {
        IsRefresh = false;
        return null;
    }
    private object OnListenInitMainCharacter(object pSender)
    {
        mCar = (GameCarPlayer)pSender;
        return null;
    }
    private object OnListenSwitchCar(object pSender)
    {
        mCar = (GameCarPlayer)pSender;
        // After a car switch, following stops until the next game-start event sets IsRefresh
        // again.
        IsRefresh = false;
        return null;
    }

    void FixedUpdate()
    {
        if (mCar == null || !IsRefresh)
        {
            return;
        }

        float m_NO2Distance = GetNo2Distance();
        float m_No2Height = GetNo2Height();
        // Distance scales with speed relative to the level-3 NO2 top speed, plus 1. Without NO2:
        // speed 50, top speed 100, far 10 and near 6 give 0.5 × 10 + 1 = 6, clamped to the range 6
        // to 10. With NO2 level 3 at a ratio of 0.8: 0.8 × 16.8 + 1 = 14.44, clamped between the
        // far distance and 16.8.
        float m_No2Distance = mCar.GetIsRunNo2()
                                  ? Mathf.Clamp(
                                                (mCar.mCurrenMoveSpeed / mCar.GetNo2MaxSpeed(3)) * m_NO2Distance + 1
                                                , mDistanceToCarFar
                                                , m_NO2Distance)
                                  : Mathf.Clamp((mCar.mCurrenMoveSpeed / mCar.GetNo2MaxSpeed(3)) * mDistanceToCarFar + 1, mDistanceToCar,
                                                mDistanceToCarFar);
        // Height always comes from the current NO2 level and is 0 outside levels 1 to 3; higher
        // levels also ease faster through GetNo2Factor.
        mCurrentTransform.localPosition = Vector3.Lerp(mCurrentTransform.localPosition, new Vector3(0, m_No2Height, -m_No2Distance), Time.fixedDeltaTime * GetNo2Factor());
        // Roll eases toward one twelfth of the wheel angle at 3 × fixedDeltaTime per tick; for
        // example, a wheel angle of 24 gives 2 degrees.
        mCacheEuler_Z = Mathf.Lerp(mCacheEuler_Z, mCar.mWheelAngle / 12, Time.fixedDeltaTime * 3);
        mChild.localEulerAngles = Vector3.forward * mCacheEuler_Z;
    }

    #region no2

    float GetNo2Distance()
    {
        switch (mCar.GetNo2Level())
        {
            case 1:
                return mNo2DistanceToCarFar_A;
            case 2:
                return mNo2DistanceToCarFar_B;
            case 3:
                return mNo2DistanceToCarFar_C;
        }
        return 0;
    }


    float GetNo2Height()
    {
        switch (mCar.GetNo2Level())
        {
            case 1:
                return mNo2HeightToCarFar_A;
            case 2:
                return mNo2HeightToCarFar_B;
            case 3:
                return mNo2HeightToCarFar_C;
        }
        return 0;
    }

    float GetNo2Factor()
    {
        switch (mCar.GetNo2Level())
        {
            case 1:
                return mTranslateFactor_A;
            case 2:
                return mTranslateFactor_B;
            case 3:
                return mTranslateFactor_C;
        }
        // Levels outside 1 to 3 use the level-1 rate, unlike distance and height, which fall to 0.
        return mTranslateFactor_A;
    }


    #endregion no2

    public float GetCurrentCameraDistance()
    {
        // How far the camera sits beyond the near distance, clamped from 0 to
        // mNo2DistanceToCarFar_C; a local z of -12 with a near distance of 6 gives 6.
        return Mathf.Clamp(-mCurrentTransform.localPosition.z - mDistanceToCar, 0, mNo2DistanceToCarFar_C);
    }
}
