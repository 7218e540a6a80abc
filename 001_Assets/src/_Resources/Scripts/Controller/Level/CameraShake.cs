/*
 * Shakes, pushes and rolls a camera in response to fight events. Collide events carry a
 * ShackSendInfo, boost-start events carry an int level, and each one picks a shake profile that it
 * passes to Shack. Every frame, Update runs three steps in order. It eases the grandparent
 * transform toward a push offset and back. It lerps the camera's local position toward a decaying
 * target whose signs flip. It rolls this transform about Z between opposite angles. A shake ends
 * when its time runs out or its amplitude falls below a threshold, and that end also stops the
 * roll and zeroes the angles.
 */
using System;
using UnityEngine;

/// <summary>
/// Payload of the collide event. Power scales the shake amplitude, and MoveCamera triggers a camera
/// push if it is long enough.
/// </summary>
public class ShackSendInfo
{
    public ECollideShackType m_ShackType;
    public Vector3 m_ShackTranslate;
    public float m_Power;
    public GameObject m_Target;

    public ShackSendInfo(GameObject Target, ECollideShackType ShackType,float Power, Vector3 MoveCamera)
    {
        m_Target = Target;
        m_ShackType = ShackType;
        m_Power = Power;
        m_ShackTranslate = MoveCamera;

    }
}

public class CameraShake : Controller
{
    private Camera m_CurrentCamera;
    private float m_ShakeTime=0;
    private float m_ShakeSpeed=0;
    private float m_ShakeDecay = 0;
    /// <summary>
    /// Lerp rate for UpdateTranslate: 12 while moving out to the push, 4 while easing back to zero,
    /// then reset to 12.
    /// </summary>
    private float m_Factor = 12;

    /// <summary>
    /// Current shake target in camera local space. Each time the camera reaches it, RevertDirector
    /// shrinks it and changes its signs.
    /// </summary>
    private Vector3 m_ShakeAmount;
    private Vector3 m_TargetSkakeAmount;
    public bool m_IsShack=false;

    private bool m_IsTranslate = false;
    private Vector3 m_TargetPos;


    private static CameraShake m_Interface;
    private bool mIsLookAtTarget;
    private Transform mLookTarget;

    /// <summary>
    /// 抖动方向
    /// </summary>
    private EShackDirector m_ShackDirector;

    /// <summary>
    /// Returns the instance stored by the most recent Awake; it is null before any has run.
    /// </summary>
    public static CameraShake Singleton()
    {
        return m_Interface;
    }

    private void Awake()
    {
        m_Interface = this;

        // Cached for the roll code and for UpdateShack's reset of the angles.
        mCurrentTransform = transform;

        if (camera != null)
        {
            m_CurrentCamera = camera;
        }
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE, OnHandleCameraShack);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_START, OnListenNo2Start);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_END, OnListenNo2End);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitPlayer);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitPlayer);
    }
    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE, OnHandleCameraShack);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_START, OnListenNo2Start);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_END, OnListenNo2End);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitPlayer);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitPlayer);
    }
    
    
    private object OnListenInitPlayer(object pSender)
    {
        mLookTarget = ((GameCarPlayer)pSender).transform;
        return null;
    }


    private object OnListenNo2Start(object pSender)
    {
        if(m_IsShack)
        {
            return null;
        }
        // The sender is the boost level boxed as an int. Level 2 and above shakes hardest, then 1,
        // then 0; negative levels get no shake.
        if ((int)pSender>=2)
        {
            Shack(EShackDirector.X, .5f, new Vector3(0.22f, 0.15f, 0.05f)*.5f, 30, 0.05f);
        }
        else if ((int)pSender >= 1)
        {
            Shack(EShackDirector.X, .5f, new Vector3(0.16f, 0.11f, 0.04f)* .5f, 25, 0.05f);
        }
        else if ((int)pSender >= 0)
        {
            Shack(EShackDirector.X, .5f, new Vector3(0.1f, 0.07f, 0.03f) * .5f, 20, 0.05f);
        }
        return null;
    }
    private object OnListenNo2End(object pSender)
    {
        mIsLookAtTarget = false;
        return null;
    }
    private object OnListenGameOver(object pSender)
    {
        enabled = false;
        return null;
    }

    private object OnHandleCameraShack(object pSender)
    {
        ShackSendInfo shackSendInfo = (ShackSendInfo)pSender;

        // Only collisions on the object tagged MainCharacter shake the camera.
        if (shackSendInfo.m_Target.tag != "MainCharacter")
        {
            return null;
        }
        mIsLookAtTarget = false;

        switch (shackSendInfo.m_ShackType)
        {
            case ECollideShackType.ECollideSaid:
                // Example: Power 80 gives (1.2, 0.2, 0.1) * 0.5 = (0.6, 0.1, 0.05) for one second.
                // Unlike the other cases, this one is tried even mid-shake, and Shack then keeps
                // whichever amplitude is larger.
                Shack(EShackDirector.X, 1f, new Vector3(1.2f, 0.2f, 0.1f) * .5f * shackSendInfo.m_Power / 80, 40, 0.2f);
                break;
            case ECollideShackType.ECollideFrction:
                if (!GetIsShack())
                {
                    // Friction also rolls the camera, with power Power/250 clamped to 0..1. For
                    // example, Power 125 gives 0.5, which is a roll target of 0.25 degrees.
                    Shack(EShackDirector.X, 0.3f, new Vector3(1f, 0.1f, 0.05f) * 0.2f * shackSendInfo.m_Power / 150, 40, 0.1f, Mathf.Clamp01(shackSendInfo.m_Power / 250));
                }
                break;
            case ECollideShackType.ECollideCar:
                if (!GetIsShack())
                {
                    Shack(EShackDirector.Y, 0.5f, new Vector3(0.7f, 0.5f, 0.3f) * 0.3f * shackSendInfo.m_Power / 130, 25, 0.1f);
                }
                break;
        }


        // The push only happens when the squared length exceeds 0.05 (length about 0.22), and it
        // uses three times the sent vector.
        if (shackSendInfo.m_ShackTranslate.sqrMagnitude > 0.05f)
        {
            SetCameraTranslate(shackSendInfo.m_ShackTranslate * 3);
        }
        return null;
    }

    public bool GetIsShack()
    {
        return m_IsShack;
    }
    public void Shack(EShackDirector TargetDirector,float ShakeTime, Vector3 ShakeAmount, float ShakeSpeed,float ShakeDecay,float ShackRotatePower = -1)
    {
        // A weaker request than the current amplitude is dropped entirely, including its roll.
        if (m_ShakeAmount.sqrMagnitude > ShakeAmount.sqrMagnitude)
        {
            return;
        }
        m_IsShack = true;
        m_ShackDirector=TargetDirector;
        m_ShakeTime = ShakeTime;
        m_ShakeAmount = ShakeAmount;
        m_ShakeSpeed = ShakeSpeed;
        m_ShakeDecay = ShakeDecay;
        // Applies one flip-and-decay at once, so the first target is already scaled by (1 -
        // ShakeDecay).
        RevertDirector();
        if (ShackRotatePower > 0)
        {
            StartCameraRotate(ShackRotatePower);
        }
    }
    private void SetCameraTranslate(Vector3 TranslatePos)
    {
        m_IsTranslate = true;

        // Expresses the world offset in this transform's local axes; UpdateTranslate then uses it
        // as the grandparent's local position.
        m_TargetPos = transform.InverseTransformPoint(transform.position + TranslatePos);

        // Zeroing y keeps the push horizontal.
        m_TargetPos.y = 0;
    }

    private void Update()
    {
        UpdateTranslate();

        UpdateShack();

        UpdateRotate();

        // Runs after UpdateRotate, so when enabled, LookAt overrides the roll angle written this
        // frame.
        if (mIsLookAtTarget)
        {
            transform.LookAt(mLookTarget);
        }
    }

    private void UpdateTranslate()
    {
        if (!m_IsTranslate)
        {
            return;
        }

        // Each frame covers deltaTime * m_Factor of the remaining gap. At 60 fps with factor 12,
        // that is a fifth of the gap.
        transform.parent.parent.localPosition = Vector3.Lerp(transform.parent.parent.localPosition, m_TargetPos, Time.deltaTime * m_Factor);

        // Works in two phases. Once within 0.02 squared distance of the push target, the target
        // becomes zero at the slower factor 4; reaching zero ends the translation.
        if ((m_TargetPos - transform.parent.parent.localPosition).sqrMagnitude<0.02f)
        {
            if (m_TargetPos.Equals(Vector3.zero))
            {
                m_IsTranslate = false;

                m_Factor = 12;

                return;
            }
            else
            {
                m_TargetPos = Vector3.zero;

                m_Factor = 4f;
            }
     

        }

    }

    private void UpdateShack()
    {
        if (!m_IsShack)
            return;
        
        // On arrival within 0.005 squared distance, RevertDirector picks a smaller target with new
        // signs, and this produces the oscillation.
        m_CurrentCamera.transform.localPosition = Vector3.Lerp(m_CurrentCamera.transform.localPosition, m_ShakeAmount, Time.deltaTime * m_ShakeSpeed);

        if ((m_CurrentCamera.transform.localPosition - m_ShakeAmount).sqrMagnitude < 0.005)
        {
            RevertDirector();
        }


        m_ShakeTime -= Time.deltaTime;

        // A timeout resets the position and stops the roll. The amplitude check below ends shakes
        // that decay away first; for example, decay 0.05 shrinks the amplitude by 5% per swing.
        if (m_ShakeTime <= 0)
        {
            m_ShakeAmount = Vector3.zero;
            m_CurrentCamera.transform.localPosition = Vector3.zero;
            m_IsShack = false;
            mIsStartRotate = false;
            mCurrentTransform.localEulerAngles = Vector3.zero;
        }

        if (m_ShakeAmount.sqrMagnitude < 0.0001)
        {
            m_CurrentCamera.transform.localPosition = Vector3.zero;
            m_IsShack = false;
            mIsStartRotate = false;
            mCurrentTransform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// 抖动回退方向
    /// </summary>
    private void RevertDirector()
    {
        switch (m_ShackDirector)
        {
            case EShackDirector.X:
                RevertDirector_X();
                break;
            case EShackDirector.Y:
                RevertDirector_Y();
                break;
            case EShackDirector.Z:
                // Z is handled the same way as X.
                RevertDirector_X();
                break;
        }

    }

    bool mSkakeDirector = true;
    private void RevertDirector_X()
    {
        // The flag toggles on each call, so x is negated on every second call.
        mSkakeDirector = !mSkakeDirector;
        // y and z get random signs, and every component is scaled by (1 - m_ShakeDecay). For
        // example, x = 0.6 with decay 0.2 becomes ±0.48.
        m_ShakeAmount = new Vector3(mSkakeDirector ? m_ShakeAmount.x * (1 - m_ShakeDecay) : -m_ShakeAmount.x * (1 - m_ShakeDecay), UnityEngine.Random.Range(0, 2) == 0 ? m_ShakeAmount.y * (1 - m_ShakeDecay) : -m_ShakeAmount.y * (1 - m_ShakeDecay), UnityEngine.Random.Range(0, 2) == 0 ? m_ShakeAmount.z * (1 - m_ShakeDecay) : -m_ShakeAmount.z * (1 - m_ShakeDecay));
    }

    private void RevertDirector_Y()
    {
        mSkakeDirector = !mSkakeDirector;
        // Mirrors the X version: y takes the toggled sign, while x and z are random.
        m_ShakeAmount = new Vector3(UnityEngine.Random.Range(0, 2) == 0 ? m_ShakeAmount.x * (1 - m_ShakeDecay) : -m_ShakeAmount.x * (1 - m_ShakeDecay), mSkakeDirector ? m_ShakeAmount.y * (1 - m_ShakeDecay) : -m_ShakeAmount.y * (1 - m_ShakeDecay), UnityEngine.Random.Range(0, 2) == 0 ? m_ShakeAmount.z * (1 - m_ShakeDecay) : -m_ShakeAmount.z * (1 - m_ShakeDecay));
    }

    //////////////////////////////////////////////////////////////////////////镜头左右摇晃
    float DecayRotate = 0.85f;
    /// <summary>
    /// Base roll angle in degrees, multiplied by Power.
    /// </summary>
    float TargetRotate = 0.5f;

    private float mCurrentRotate;
    private float mTargetRotate;
    private float mCurrentRotateSpeed;
    private Transform mCurrentTransform;
    private bool mIsForward;
    private bool mIsStartRotate;

    private void StartCameraRotate(float Power)
    {
        mIsStartRotate = true;

        // Range(0, 99) returns 0..98, so forward is chosen for 51..98, which is 48 of 99 values.
        mIsForward = UnityEngine.Random.Range(0, 99) > 50;

        float ChangeRotate = TargetRotate * Power;

        // The swing restarts only if it is wider than the current target. The speed is reset to 55
        // either way.
        if (ChangeRotate>  Mathf.Abs(mTargetRotate))
        {
            mCurrentRotate = mIsForward ? -TargetRotate * Power : (TargetRotate * Power);

            mTargetRotate = mIsForward ? (TargetRotate * Power) : -(TargetRotate * Power);


        }
        mCurrentRotateSpeed = 55;
    }

    private void UpdateRotate()
    {
        if (!mIsStartRotate)
            return;
        // Within 1 degree the angle snaps to the target; otherwise it eases there at deltaTime *
        // mCurrentRotateSpeed.
        if (Mathf.Abs(mTargetRotate - mCurrentRotate) < 1f)
        {
            mCurrentRotate = mTargetRotate;
        }
        else
        {
            mCurrentRotate = Mathf.Lerp(mCurrentRotate, mTargetRotate, Time.deltaTime * mCurrentRotateSpeed);
        }

        mCurrentTransform.localEulerAngles = new Vector3(0, 0, mCurrentRotate);


        // Flipping the target at each end makes the roll swing back and forth without decaying
        // until UpdateShack stops it.
        if (Mathf.Abs(mCurrentRotate - mTargetRotate) < 0.3f)
        {
            mIsForward = !mIsForward;
            mTargetRotate = -mTargetRotate;
        }
    }
}
