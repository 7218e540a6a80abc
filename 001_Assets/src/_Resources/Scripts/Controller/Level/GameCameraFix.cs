/*
 * Turns the camera slightly against the player car's steering, yawing it toward minus the wheel
 * angle divided by mCameraFixFactor, but only between the game-start and game-over events.
 */
using UnityEngine;

public class GameCameraFix : Controller
{
    private GameCarPlayer mCar;
    private float mCurrentAngle_Y;
    [HideInInspector]
    public bool IsFixRotate = false;

    public float mCameraFixFactor = 3;
    void Start()
    {
        // The parent must carry a GameCarPlayer; without one FixedUpdate does nothing.
        mCar = transform.parent.GetComponent<GameCarPlayer>();
        mCurrentAngle_Y = transform.localEulerAngles.y;
    }

    private void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnHandleListenGameOver);
    }

    private void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartGame);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnHandleListenGameOver);
    }

    private object OnHandleListenGameOver(object pSender)
    {
        IsFixRotate = false;
        return null;
    }
    private object OnListenStartGame(object pSender)
    {
        IsFixRotate = true;
        return null;
    }

    void FixedUpdate()
    {

        if (!IsFixRotate || mCar == null)
        {
            return;
        }

        // Eases at 7 × fixedDeltaTime per tick; a wheel angle of 30 with a factor of 3 gives a
        // target of -10 degrees. Pitch and roll are forced to 0.
        mCurrentAngle_Y = Mathf.Lerp(mCurrentAngle_Y, -mCar.mWheelAngle / mCameraFixFactor, Time.fixedDeltaTime * 7);
        transform.localEulerAngles = new Vector3(0, mCurrentAngle_Y, 0);
    }
}
