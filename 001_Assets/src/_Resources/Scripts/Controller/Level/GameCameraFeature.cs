/*
 * Runs an intro camera flyover made of segments, each sliding the camera along an iTween path
 * while it looks at a fixed point, and then eases the camera back to its local origin. The
 * level-init event places the camera at the start of a segment and turns movement on. FixedUpdate
 * then advances the active segment each physics tick through UpdateMove, and AnimationEnd chains
 * to the next segment or, after the last one, switches to the return phase. During that return the
 * game-ready event is sent once, before the camera snaps home.
 */
using System;
using UnityEngine;

[Serializable]
public class StructCameraFeaturePos
{
    /// <summary>
    /// Waypoints of one segment's path, sampled by iTween.PointOnPath with a parameter from 0 to 1.
    /// </summary>
    public Transform[] CameraPos;
    public Transform LookPos;
    /// <summary>
    /// Seconds a segment takes: WaitTimer grows by fixedDeltaTime / WaitTime per tick, so 0.02 s
    /// ticks and a WaitTime of 2 give 0.01 per tick, or about 100 ticks.
    /// </summary>
    public float WaitTime;
    [HideInInspector]
    public float WaitTimer;
}

public class GameCameraFeature : Controller
{
    public StructCameraFeaturePos[] mFeaturePos;

    private Transform m_CurrentTransform;

    int mCurrentStep = 0;
    bool IsMove = false;
    bool IsResume = false;
    bool IsActiveStartUI = false;

    public Transform TargetLookAt;
    void Awake()
    {
        m_CurrentTransform = transform;
    }

    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitFinish);
    }
    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitFinish);
    }
    private object OnHandleListenInitFinish(object pSender)
    {
        // The sender is unboxed as uint, so it must be a boxed uint; for the listed values and
        // level types the flyover is skipped and the camera stays where it is.
        if ((uint)pSender == 5 || (uint)pSender == 7 || (GameSceneManager.Singleton().mCurrentLevel.m_MainType == 3 && GameSceneManager.Singleton().mCurrentLevel.m_SubType == 13))
        {
            return null;
        }
        // The flyover starts at segment index 2, so mFeaturePos needs at least three entries.
        mCurrentStep = 2;
        IsMove = true;

        m_CurrentTransform.position = iTween.PointOnPath(mFeaturePos[mCurrentStep].CameraPos, 0);
        m_CurrentTransform.LookAt(mFeaturePos[mCurrentStep].LookPos);



        return null;
    }
    void StartNextStep()
    {
        IsMove = true;

        // Runs the first tick of the new segment in the same FixedUpdate that finished the
        // previous one.
        UpdateMove(); 
    }
    void AnimationEnd()
    {
        IsMove = false;
        // Moving past the last segment hands over to the return phase in FixedUpdate; IsMove stays
        // false, so UpdateMove returns before indexing beyond the array.
        if (mCurrentStep >= mFeaturePos.Length)
        {
            IsResume = true;
            IsActiveStartUI = true;
        }
        else
        {
            StartNextStep();
        }
    }

    void UpdateMove()
    {
        if (!IsMove)
            return;

        if (mFeaturePos[mCurrentStep].WaitTimer > 1)
        {
            mCurrentStep++;
            AnimationEnd();
            return;
        }

        // The path parameter is pulled slightly ahead of WaitTimer toward 1: at a WaitTimer of 0.5
        // with 0.02 s ticks it is 0.5 + 0.5 × 0.06 = 0.53.
        m_CurrentTransform.position = iTween.PointOnPath(mFeaturePos[mCurrentStep].CameraPos, Mathf.Lerp(mFeaturePos[mCurrentStep].WaitTimer, 1, Time.fixedDeltaTime * 3));
        m_CurrentTransform.LookAt(mFeaturePos[mCurrentStep].LookPos);

        mFeaturePos[mCurrentStep].WaitTimer += Time.fixedDeltaTime / mFeaturePos[mCurrentStep].WaitTime;
    }

    private void FixedUpdate()
    {
        UpdateMove();

        if (!IsResume)
            return;

        m_CurrentTransform.localPosition = Vector3.Lerp(m_CurrentTransform.localPosition, Vector3.zero, Time.fixedDeltaTime * 2);
        m_CurrentTransform.localRotation = Quaternion.Lerp(m_CurrentTransform.localRotation, Quaternion.LookRotation(Vector3.forward), Time.fixedDeltaTime * 4);

        // A sqrMagnitude below 4 means the camera is within 2 units of the origin; clearing
        // IsActiveStartUI makes the ready event fire only once.
        if (m_CurrentTransform.localPosition.sqrMagnitude < 4 && IsActiveStartUI)
        {
            IsActiveStartUI = false;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_READY);
        }

        // Within 0.1 units the lerp is cut short and the position snapped to zero, which ends the
        // return phase.
        if (m_CurrentTransform.localPosition.sqrMagnitude < 0.01)
        {
            IsResume = false;
            m_CurrentTransform.localPosition = Vector3.zero;
        }
    }

    private void OnDrawGizmos()
    {
        // Editor helper: turns the camera toward TargetLookAt and draws every segment path.
        if (TargetLookAt != null)
        {
            transform.LookAt(TargetLookAt);
        }

        for (int i = 0; i < mFeaturePos.Length; ++i)
        {
            iTween.DrawPath(mFeaturePos[i].CameraPos);
        }
    }
}
