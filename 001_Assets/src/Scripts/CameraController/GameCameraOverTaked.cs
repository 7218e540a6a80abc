/*
 * Rolls the parent transform back and forth around its local z axis when the overtaked event
 * fires. Each swing is smaller and slower than the last, until the motion stops and the original
 * angle is restored.
 */
using UnityEngine;

using static GameEvent;

public class GameCameraOverTaked : Controller
{
    public float TargetRotate;

    private Transform mCurrentTransform;

    private Vector3 mOriginAngle;

    private float mCurrentRotate;

    private float mTargetRotate;

    private float mCurrentRotateSpeed;

    private float DecayRotate = 0.85f;

    private bool mIsForward;

    private bool mIsStartAct;

    void Awake()
    {
        mCurrentTransform = transform.parent;
        mOriginAngle = mCurrentTransform.localEulerAngles;
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_MAINCHARACTER_OVERTAKED, new RegistFunction(OnHandleCameraOverTaked));
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_MAINCHARACTER_OVERTAKED, new RegistFunction(OnHandleCameraOverTaked));
    }

    private object OnHandleCameraOverTaked(object pSender)
    {
        if (pSender == null)
            return null;
        // pSender must be a boxed float. Dividing by 2 and clamping maps 1.0 to a ratio of 0.5, so
        // a TargetRotate of 10 gives a 5 degree swing.
        float ratio = Mathf.Clamp01((float)pSender / 2f);
        mIsStartAct = true;
        // Range with int arguments excludes 99, so 48 of the 99 possible values count as forward.
        mIsForward = Random.Range(0, 99) > 50;
        float tTargetRotate = TargetRotate * ratio;
        // A weaker event never shrinks a swing that is already running, though the speed below is
        // still reset.
        if (tTargetRotate > Mathf.Abs(mTargetRotate))
        {
            mCurrentRotate = mIsForward ? -TargetRotate * ratio : TargetRotate * ratio;
            mTargetRotate = mIsForward ? TargetRotate * ratio : -TargetRotate * ratio;
        }
        mCurrentRotateSpeed = 35f;
        return null;
    }

    void Update()
    {
        if (!mIsStartAct)
            return;
        if(Mathf.Abs(mTargetRotate - mCurrentRotate) < 1f)
        {
            mCurrentRotate = mTargetRotate;
        }
        else
        mCurrentRotate = Mathf.Lerp(mCurrentRotate,mTargetRotate,Time.deltaTime * mCurrentRotateSpeed);
        mCurrentTransform.localEulerAngles = mOriginAngle + new Vector3(0,0,mCurrentRotate);
        if(Mathf.Abs(mCurrentRotate  - mTargetRotate) < 0.3f)
        {
            mIsForward = !mIsForward;
            mCurrentRotateSpeed *= DecayRotate;
            mTargetRotate *= DecayRotate;
            mTargetRotate = -mTargetRotate;
            // Speed starts at 35 and is multiplied by 0.85 at each reversal, falling to about 8.1
            // after nine and 6.9 after ten, so the roll ends on the tenth reversal.
            if(mCurrentRotateSpeed < 8f)
            {
                mCurrentTransform.localEulerAngles = mOriginAngle;
                mIsStartAct = false;
            }
        }
    }
}
