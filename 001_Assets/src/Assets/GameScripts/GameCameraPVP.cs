/*
 * Plays an intro camera fly-through for PVP fights, then eases the camera back to its rest pose
 * and signals that the game is ready. The init-finish event starts playback at entry 0. UpdateMove
 * moves the camera along each entry's path until that entry's timer passes 1. AnimationEnd then
 * moves on to the next entry or, after the last one, sets IsResume so that Update eases the camera
 * back and sends the ready event once.
 */
using System.Collections.Generic;
using static GameEvent;
using UnityEngine;

/// <summary>
/// Ãé¶·Ïà»ú
/// </summary>
public class GameCameraPVP : Controller
{
    private Transform m_CurrentTransform;

    /// <summary>
    /// ±íÉíÏà»ú²½½Ú
    /// </summary>
    private int mCurrentStep;

    /// <summary>
    /// ÒÆ¶¯¿ªÊ¼
    /// </summary>
    private bool IsMove;

    /// <summary>
    /// ×îºó»Ö¸´Ï²»
    /// </summary>
    private bool IsResume;

    /// <summary>
    /// ÊÇ·ñÒÑ¾­¼¤»îÄ§Ê¼UI
    /// </summary>
    private bool IsActiveStartUI;

    /// <summary>
    /// ×¢ÊÓÄ¿±êµã
    /// </summary>
    public Transform TargetLookAt;

    /// <summary>
    /// ½²Ê¦Ïà»ú²Ù×÷
    /// </summary>
    public List<StructCameraFeaturePos> mFeaturePos = new List<StructCameraFeaturePos>();

    private void Awake()
    {
        m_CurrentTransform = transform;
    }

    void OnEnable()
    {
        RegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitFinish);
        GameObject obj = GameObject.Find("PVP_Camera_Pos");
        if (obj == null)
        {
            return;
        }
        StructCameraFeaturePos tempObj = new StructCameraFeaturePos();
        // The built entry takes about 3 seconds, because UpdateMove adds smoothDeltaTime /
        // WaitTime to its timer each frame until the timer passes 1.
        tempObj.WaitTime = 3f;
        tempObj.LookPos = obj.transform.FindChild("PVP_Camera_LookPos");
        if (tempObj.LookPos == null)
        {
            return;
        }
        List<Transform> tempTramsform = new List<Transform>();
        // Path points must be named with consecutive suffixes starting at 0, since the first
        // missing index ends the search and any later points are left out.
        for (int i = 0; i < 99; i++)
        {
            Transform camera_pos = obj.transform.FindChild("PVP_Camera_Pos_" + i);
            if (camera_pos == null)
            {
                break;
            }
            tempTramsform.Add(camera_pos);
        }
        if (tempTramsform.Count <= 0)
        {
            return;
        }
        tempObj.CameraPos = tempTramsform.ToArray();
        // Inserted at index 0 so the scene path plays before any entries set in the inspector.
        mFeaturePos.Insert(0, tempObj);
    }

    void OnDisable()
    {
        UnRegistListen(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitFinish);
    }

    object OnHandleListenInitFinish(object pSender)
    {
        if ((EViewType)pSender != EViewType.PVPFighting)
        {
            return null;
        }
        mCurrentStep = 0;
        IsMove = true;
        return null;
    }

    private void StartNextStep()
    {
        IsMove = true;
        UpdateMove();
    }

    private void AnimationEnd()
    {
        IsMove = false;
        // Once the step index passes the last entry, control hands over to the resume easing in
        // Update, and one ready event is allowed.
        if (mCurrentStep >= mFeaturePos.Count)
        {
            IsResume = true;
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
        if (mFeaturePos[mCurrentStep].WaitTimer > 1f)
        {
            mCurrentStep++;
            AnimationEnd();
            return;
        }
        // Samples slightly ahead of the timer: at 60 fps the lerp factor is about 0.05, so a timer
        // of 0.5 gives a path position of 0.525.
        m_CurrentTransform.position = iTween.PointOnPath(mFeaturePos[mCurrentStep].CameraPos, Mathf.Lerp(mFeaturePos[mCurrentStep].WaitTimer, 1f, Time.smoothDeltaTime * 3f));
        m_CurrentTransform.LookAt(mFeaturePos[mCurrentStep].LookPos);
        mFeaturePos[mCurrentStep].WaitTimer += Time.smoothDeltaTime / mFeaturePos[mCurrentStep].WaitTime;
    }

    private void Update()
    {
        UpdateMove();
        if (!IsResume)
        {
            return;
        }
        // Eases the camera toward the parent's origin and identity facing. The ready event fires
        // once the camera is within 2 units (squared 4), and the camera snaps to zero within 0.1
        // units.
        m_CurrentTransform.localPosition = Vector3.Lerp(m_CurrentTransform.localPosition, Vector3.zero, Time.deltaTime * 2f);
        m_CurrentTransform.localRotation = Quaternion.Lerp(m_CurrentTransform.localRotation, Quaternion.LookRotation(Vector3.forward), Time.deltaTime * 4f);
        if (m_CurrentTransform.localPosition.sqrMagnitude < 4f && IsActiveStartUI)
        {
            IsActiveStartUI = false;
            SendEvent(FightingEvent.EVENT_FIGHT_GAME_READY, null);
        }
        if (m_CurrentTransform.localPosition.sqrMagnitude < 0.01f)
        {
            IsResume = false;
            m_CurrentTransform.localPosition = Vector3.zero;
        }
    }

    void OnDrawGizmos()
    {
        if (TargetLookAt != null)
            transform.LookAt(TargetLookAt);

        for (int i = 0; i < mFeaturePos.Count; i++)
        {
            iTween.DrawPath(mFeaturePos[i].CameraPos);
        }
    }
}
