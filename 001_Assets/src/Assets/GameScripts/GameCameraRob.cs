/*
 * Plays a scripted camera intro when the level-finished event carries EViewType.GrandPrix. The
 * camera follows each configured path step, then faces the GameCarAI sent with the rob event and
 * zooms in. It then zooms back out and eases home. The handler starts the first step, and
 * LateUpdate runs the move, look, focus and resume stages in that order. The stages hand off
 * through shared flags and send the stop, continue and ready events along the way. Each path step
 * is timed from cacheTime, which the debug logger resets.
 */
using UnityEngine;
using static GameEvent;

/// <summary>
/// Î²Ëæ×·¾¯
/// </summary>
public class GameCameraRob : Controller
{
    /// <summary>
    /// ×·¾¯³µÏà»ú¶¯»­
    /// </summary>
    public StructCameraFeaturePos[] mRobPos;

    /// <summary>
    /// ÊÓ½Ç±ä»¯×óÓÒ×ª¶¯½Úµã
    /// </summary>
    private Transform m_CurrentTransform;

    /// <summary>
    /// ±íÉíÏà»ú²½½Ú
    /// </summary>
    private int mCurrentStep;

    /// <summary>
    /// ´øÀ´µÄÏà»úÊÓ½Ç×óÓÒç]×ªº¯Êý
    /// </summary>
    private Transform mOriginRotateTransform;

    /// <summary>
    /// ÊÓ½Ç±ä»¯×óÓÒ×ª¶¯ÆðÊ¼½Ç¶È
    /// </summary>
    private Vector3 mOriginRotate;

    /// <summary>
    /// »º´æÖ¡Êý
    /// </summary>
    private int cacheFrame = 0;

    /// <summary>
    /// »º´æÍ£ÁôÊ±¼ä
    /// </summary>
    private float cacheTime = 0;

    /// <summary>
    /// »º´æ×·¾¯³µµÄ¿±ê
    /// </summary>
    private Transform mCacheRobTarget;

    /// <summary>
    /// ÒÆ¶¯¿ªÊ¼
    /// </summary>
    private bool IsMove = false;

    /// <summary>
    /// ×îºó»Ö¸´Ï²»
    /// </summary>
    private bool IsResume = false;

    /// <summary>
    /// ×·¾¯º¯ÊýÊÇ·ñ¿ªÊ¼
    /// </summary>
    private bool IsFocus = false;

    /// <summary>
    /// Bossº°»°Íæ¼ÒÍ£ÁôÊ±¼ä
    /// </summary>
    public float LookTime;

    /// <summary>
    /// The field of view zoomed into first. AnimationEnd sets it as UpdateFocus's target.
    /// </summary>
    public float TargetFocusCameraMinFiled = 30f;

    /// <summary>
    /// Ä¿±êÊÓ½Ç
    /// </summary>
    private float TargetFocusCameraFiled;

    /// <summary>
    /// The field of view returned to after the zoom-in is within 0.3 degrees of the minimum.
    /// </summary>
    private float TargetFocusCameraMaxFiled = 59f;

    /// <summary>
    /// ÊÇ·ñÒÑ¾­¼¤»îÄ§Ê¼UI
    /// </summary>
    private bool IsActiveStartUI = false;

    /// <summary>
    /// Ï²»Óë×·¾¯³µµÄ¶Ë²ìÊ±¼ä
    /// </summary>
    private float mLookTimer = 0;

    /// <summary>
    /// ×·¾¯³µÊÇ·ñ¿ªÊ¼¶Ë²ìÄ¿±ê
    /// </summary>
    private bool IsLookAt = false;

    /// <summary>
    /// ÊÇ·ñÍ£ÖÇÓÎÏ·
    /// </summary>
    private bool IsStopGame = false;

    /// <summary>
    /// ×¢ÊÓÄ¿±êµã
    /// </summary>
    public Transform TargetLookAt = null;

    void Awake()
    {
        // The child must exist: its angles are read next and restored during the resume stage.
        mOriginRotateTransform = transform.FindChild("MainCameraRotate");
        mOriginRotate = mOriginRotateTransform.localEulerAngles;
        m_CurrentTransform = transform;
    }

    void OnEnable()
    {
        RegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitFinish);
        RegistListen(FightingEvent.EVENT_FIGHT_INIT_ROB, OnListenInitRob);
    }

    void OnDisable()
    {
        UnRegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitFinish);
        UnRegistListen(FightingEvent.EVENT_FIGHT_INIT_ROB, OnListenInitRob);
    }

    private void DebugSpaceTime()
    {
        LogManager.Log((Time.frameCount - cacheFrame) + " " + (RealTime.time - cacheTime));
        cacheFrame = Time.frameCount;
        // Resetting cacheTime here starts the clock for step 0.
        cacheTime = RealTime.time;
    }

    object OnHandleListenInitFinish(object pSender)
    {
        // The sender is unboxed as EViewType; any view other than GrandPrix is ignored.
        if ((EViewType)pSender != EViewType.GrandPrix)
        {
            return null;
        }
        mCurrentStep = 0;
        DebugSpaceTime();
        // mCacheRobTarget is only set by OnListenInitRob, so that event must arrive first.
        mOriginRotateTransform.LookAt(mCacheRobTarget);
        AnimationEnd();
        return null;
    }

    object OnListenInitRob(object pSender)
    {
        // The direct cast throws if the sender is not a GameCarAI.
        GameCarAI tempObj = (GameCarAI)pSender;
        mCacheRobTarget = tempObj.transform;
        return null;
    }

    /// <summary>
    /// ¿ªÆô×ÔÃ÷»´
    /// </summary>
    private void StartNextStep()
    {
        IsMove = true;
        // Running the move at once places the camera on the new path this frame.
        UpdateMove();
    }

    private void AnimationEnd()
    {
        IsMove = false;
        // With every step done, or an empty mRobPos, the look stage starts, the zoom aims at the
        // minimum and the ready event is armed.
        if (mCurrentStep >= mRobPos.Length)
        {
            m_CurrentTransform.localEulerAngles = Vector3.zero;
            IsLookAt = true;
            TargetFocusCameraFiled = TargetFocusCameraMinFiled;
            IsActiveStartUI = true;
        }
        else
        {
            StartNextStep();
        }
    }

    private void UpdateMove()
    {
        if (!IsMove)
        {
            return;
        }
        // Once WaitTime real seconds have passed, the step index advances and the next step starts
        // within this same call.
        if ((RealTime.time - cacheTime) > mRobPos[mCurrentStep].WaitTime)
        {
            mCurrentStep++;
            cacheTime = RealTime.time;
            AnimationEnd();
            return;
        }
        // WaitTimer is passed unclamped as the path fraction. It rises by deltaTime/WaitTime per
        // frame, for example 0.01 per 0.02 s frame with WaitTime 2.
        m_CurrentTransform.position = iTween.PointOnPath(mRobPos[mCurrentStep].CameraPos, mRobPos[mCurrentStep].WaitTimer);
        mOriginRotateTransform.LookAt(mRobPos[mCurrentStep].LookPos);
        mRobPos[mCurrentStep].WaitTimer += RealTime.deltaTime / mRobPos[mCurrentStep].WaitTime;
    }

    private void LateUpdate()
    {
        UpdateMove();
        UpdateLook();
        UpdateFocus();
        UpdateResume();
    }

    private void UpdateLook()
    {
        if (!IsLookAt)
        {
            return;
        }
        // Here the camera snaps to the target each frame rather than turning gradually.
        mOriginRotateTransform.LookAt(mCacheRobTarget);
        mLookTimer += RealTime.deltaTime;
        if (mLookTimer > LookTime && !IsFocus)
        {
            IsFocus = true;
        }
    }

    private void UpdateFocus()
    {
        if (!IsFocus)
        {
            return;
        }
        if (!IsStopGame && !IsResume)
        {
            SendEvent(FightingEvent.EVENT_FIGHT_GAME_STOP, null);
            IsStopGame = true;
        }
        // At 0.02 s frames, 10% of the gap closes per frame, so going from 60 to within 0.3 of 30
        // takes about 44 frames.
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, TargetFocusCameraFiled, RealTime.deltaTime * 5f);
        if (!IsResume && Mathf.Approximately(TargetFocusCameraFiled, TargetFocusCameraMinFiled) && Mathf.Abs(Camera.main.fieldOfView - TargetFocusCameraFiled) < 0.3f)
        {
            TargetFocusCameraFiled = TargetFocusCameraMaxFiled;
            IsResume = true;
            SendEvent(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
            // Clearing IsStopGame allows a later focus stage to send the stop event again.
            IsStopGame = false;
            IsLookAt = false;
        }
        else if (IsFocus && Mathf.Approximately(TargetFocusCameraFiled, TargetFocusCameraMaxFiled) && Mathf.Abs(Camera.main.fieldOfView - TargetFocusCameraMaxFiled) < 0.3f)
        {
            // Near the maximum the field of view snaps to it and the focus stage ends.
            Camera.main.fieldOfView = TargetFocusCameraFiled;
            IsFocus = false;
        }
    }

    private void UpdateResume()
    {
        if (!IsResume)
        {
            return;
        }
        // The camera closes deltaTime*3 of its distance to the origin per frame.
        m_CurrentTransform.localPosition = Vector3.Lerp(m_CurrentTransform.localPosition, Vector3.zero, RealTime.deltaTime * 3f);
        mOriginRotateTransform.localEulerAngles = mOriginRotate;
        // The ready event is sent within 2 units of the origin (squared length under 4), once per
        // arming.
        if (m_CurrentTransform.localPosition.sqrMagnitude < 4f && IsActiveStartUI)
        {
            IsActiveStartUI = false;
            SendEvent(FightingEvent.EVENT_FIGHT_GAME_READY, null);
        }
        // Within 0.1 units the camera snaps to the origin and the stage ends.
        if (m_CurrentTransform.localPosition.sqrMagnitude < 0.01f)
        {
            IsResume = false;
            m_CurrentTransform.localPosition = Vector3.zero;
        }
    }

    void OnDrawGizmos()
    {
        for (int i = 0; i < mRobPos.Length; i++)
        {
            iTween.DrawPath(mRobPos[i].CameraPos);
        }
    }
}
