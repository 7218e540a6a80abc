/*
 * Moves the camera from one car to another when the controlled character switches, then settles it
 * onto the new car and starts the game. Init parents the camera under the car's camera mount. On a
 * switch the camera detaches into the level and watches the new car from a fixed offset of the old
 * car until the distance stops shrinking. After 0.1 seconds it reparents to the new car, where
 * UpdateStep_3 eases it onto the mount and sends the start event.
 */
using System.Collections;
using static GameEvent;
using UnityEngine;
/// <summary>
/// ÇÐ»»½ÇÉ«Ê±Ï²»Ïà»ú²Ù×÷
/// </summary>
public class GameCameraSwitchCar : Controller
{
    /// <summary>
    /// Ë«³µÅÜ¶¯×ø±ê
    /// </summary>
    public Transform mCarMove;

    /// <summary>
    /// ÊÇ·ñ¿ªÊ¼²¥·ÅÇÐ»»ÑÜÉúËÀ¶¯»­
    /// </summary>
    private bool IsPlaySwitchAnimation;

    /// <summary>
    /// ÊÇ·ñ¿ªÊ¼¼ÌÐø×·Öð
    /// </summary>
    private bool IsLookAtTarget;

    /// <summary>
    /// ÊÇ·ñ»¹Ô­³åÏ´×ø±ê
    /// </summary>
    private bool IsResume;

    /// <summary>
    /// »ñÈ¡µ±Ç°³öÀ´³µ×ø±ê
    /// </summary>
    private GameCarPlayer mCar;

    /// <summary>
    /// ´¦ÀíÇÐ»»³µ×ø±ê
    /// </summary>
    public Vector3 m_GameOverOffectPos = new Vector3();

    /// <summary>
    /// ×îÐ¡¾àÀë
    /// </summary>
    private float MinDistance;

    void OnEnable()
    {
        RegistListen(FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        RegistListen(FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
    }

    void OnDisable()
    {
        UnRegistListen(FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenSwitchCar);
        UnRegistListen(FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
    }

    private object OnListenInitMainCharacter(object pSender)
    {
        mCar = (GameCarPlayer)pSender;
        transform.parent = mCar.CameraPos;
        OtherTool.FixTransformParent( mCar.transform, mCarMove);
        return null;
    }

    private object OnListenSwitchCar(object pSender)
    {
        IsPlaySwitchAnimation = true;
        IsLookAtTarget = true;
        transform.parent = GameSceneManager.Singleton().mCurrentLevel.transform;
        // The offset is read in the old car's local space, so this line must run before mCar is
        // replaced.
        transform.position = mCar.transform.TransformPoint(m_GameOverOffectPos);
        mCar = (GameCarPlayer)pSender;
        transform.LookAt(mCar.transform);
        OtherTool.FixTransformParent( mCar.transform, mCarMove);
        // Starts 200 above the first frame's test value, which is the squared distance minus 100,
        // so the first frame nearly always counts as approaching.
        MinDistance = (mCar.transform.position - transform.position).sqrMagnitude + 100f;
        LogManager.Log(MinDistance);
        return null;
    }

    void Update()
    {
        UpdateStep_1();
        UpdateStep_2();
        UpdateStep_3();
    }

    private void UpdateStep_1()
    {
        if (!IsPlaySwitchAnimation)
        {
            return;
        }
        // Tracks the smallest squared distance seen. For example, a steady squared distance of 400
        // gives 300, which passes once against 500 and then fails against 300, ending the chase
        // when the car stops getting closer.
        float temp = (mCar.transform.position - transform.position).sqrMagnitude - 100;
        if (temp < MinDistance)
        {
            MinDistance = temp;
        }
        else
        {
            IsPlaySwitchAnimation = false;
            StartCoroutine(WaitEndLookAt());
        }
    }

    IEnumerator WaitEndLookAt()
    {
        yield return new WaitForSeconds(0.1f);
        IsLookAtTarget = false;
        transform.parent = mCar.CameraPos;
        OtherTool.FixTransformParent(mCar.transform, mCarMove);
        IsResume = true;
    }

    private void UpdateStep_2()
    {
        if (!IsLookAtTarget)
        {
            return;
        }
        transform.LookAt(mCar.transform);
    }

    private void UpdateStep_3()
    {
        if (!IsResume)
        {
            return;
        }
        transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * 8f);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(Vector3.zero), Time.deltaTime * 8f);
        // Snaps and finishes once within about 0.63 units (squared 0.4).
        if (transform.localPosition.sqrMagnitude < 0.4f)
        {
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            IsResume = false;
            SendEvent(FightingEvent.EVENT_FIGHT_GAME_START, null);
        }
    }
}
