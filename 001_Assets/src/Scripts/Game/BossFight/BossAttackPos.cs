/*
 * Drives a two-sided pursuit attack around the player car. Two markers slide along the scene's
 * centre path on either side of the parent GameCarPlayer, then trigger a missile pair.
 * SetInitAttack starts the cycle, and LateUpdate runs the steps in order: 1 drifts for
 * mRandomMoveTime, 2 waits mAttackWaitTime, then SetAttack fires and the step drops to 0, after
 * which the markers are eased toward their path offsets. SetAttack broadcasts the fire event with
 * two callbacks and bumps two counters, which decide when the markers are hidden. A repeating
 * sound speeds up while waiting to fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BossAttackPos : Controller
{
    public float mRandomMoveTime = 4.0f;
    public float mAttackWaitTime = 2.0f;

    float CurrentDistance = 0;
    float TargetDistance = 0;

    Counter MineCount = new Counter();
    Counter ShowCount = new Counter();

    GameCarPlayer m_Father;

    public GameObject mMinePrefab;
    public Transform mLeftPos;
    public Transform mRightPos;

    Transform mLeftShowPos;
    Transform mRightShowPos;

    Transform mLeftAttackPos;
    Transform mRightAttackPos;

    int mAttackStep = 0;
    float mTimer = 0.0f;

    AudioSource m_Audio;
    float mAudioTimer;
    float mAudioSpeed;

    void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }

    object OnListenGameOver(object pSender)
    {
        SetGameObjectActive(false);
        return null;
    }

    void Start()
    {
        InitTargetDistance();

        m_Father = transform.parent.GetComponent<GameCarPlayer>();
        // Deactivating here stops LateUpdate until SetInitAttack runs, and OnDisable also
        // unregisters the game-over listener.
        SetGameObjectActive(false);

        // Reparenting makes the markers siblings of this object, so their position no longer
        // follows it and SetGameObjectActive has to toggle them explicitly.
        mLeftPos.parent = transform.parent;
        mRightPos.parent = transform.parent;

        mLeftShowPos = mLeftPos.GetChild(0);
        mRightShowPos = mRightPos.GetChild(0);

        // These transforms are created at scene root rather than as children, which is why
        // OnDestroy destroys them by hand; they copy the marker positions each frame and are
        // handed to the missiles.
        mLeftAttackPos = new GameObject().transform;
        mLeftAttackPos.name = "Pursue_LeftAckPos";
        mRightAttackPos = new GameObject().transform;
        mRightAttackPos.name = "Pursue_RightAckPos";

        m_Audio = audio;
    }

    void OnDestroy()
    {
        if (mLeftAttackPos != null)
        {
            GameObject.Destroy(mLeftAttackPos.gameObject);
        }

        if (mRightAttackPos != null)
        {
            GameObject.Destroy(mRightAttackPos.gameObject);
        }
    }

    void SetGameObjectActive(bool IsActive)
    {
        gameObject.SetActive(IsActive);

        mLeftPos.gameObject.SetActive(IsActive);
        mRightPos.gameObject.SetActive(IsActive);
    }

    void SetGameObjectShow(bool IsActive)
    {
        mLeftShowPos.gameObject.SetActive(IsActive);
        mRightShowPos.gameObject.SetActive(IsActive);
    }


    public void SetInitAttack()
    {
        mAttackStep = 1;

        SetGameObjectActive(true);
        SetGameObjectShow(true);
        InitTargetDistance();

        m_Audio.Play();

        // Snap both markers to ±TargetDistance at once so the first LateUpdate lerp starts beside
        // the car rather than wherever the markers were left.
        mLeftPos.position = GameSceneCenterPathManager.Singleton().GetAroundPosWithDistance(m_Father.mCurrentClosetIndex, m_Father.mCurrentClosetIndex + 1, m_Father.transform.position, TargetDistance, 10);
        mRightPos.position = GameSceneCenterPathManager.Singleton().GetAroundPosWithDistance(m_Father.mCurrentClosetIndex, m_Father.mCurrentClosetIndex + 1, m_Father.transform.position, -TargetDistance, 10);
    }

    void LateUpdate()
    {
        UpdateRandomMove();
        UpdateWaitAttack();
        UpdateAttack();
        UpdateAudio();

        // Each frame covers 10×deltaTime of the gap (about a sixth at 60 fps), so the markers
        // trail the car smoothly; left uses +CurrentDistance and right the negated value.
        mLeftPos.position = Vector3.Lerp(mLeftPos.position, GameSceneCenterPathManager.Singleton().GetAroundPosWithDistance(m_Father.mCurrentClosetIndex, m_Father.mCurrentClosetIndex + 1, m_Father.transform.position, CurrentDistance, 10), Time.deltaTime * 10);
        mRightPos.position = Vector3.Lerp(mRightPos.position, GameSceneCenterPathManager.Singleton().GetAroundPosWithDistance(m_Father.mCurrentClosetIndex, m_Father.mCurrentClosetIndex + 1, m_Father.transform.position, -CurrentDistance, 10), Time.deltaTime * 10);

        mLeftAttackPos.position = mLeftPos.position;
        mRightAttackPos.position = mRightPos.position;
    }


    void UpdateRandomMove()
    {
        if (mAttackStep != 1)
            return;

        // Moves 20 units per second toward the target, so getting within 2 units of a target 30
        // away takes about 1.4 s, and then a new target is drawn.
        CurrentDistance += (TargetDistance - CurrentDistance > 0 ? Time.deltaTime : -Time.deltaTime) * 20;

        if (Mathf.Abs(TargetDistance - CurrentDistance) < 2)
        {
            InitTargetDistance();
        }

        mAudioSpeed = 1.0f;

        mTimer += Time.deltaTime;
        if (mTimer > mRandomMoveTime)
        {
            mTimer = 0;
            mAttackStep = 2;
        }
    }

    void UpdateWaitAttack()
    {
        if (mAttackStep != 2)
            return;

        mAudioSpeed = 3;

        mTimer += Time.deltaTime;
        if (mTimer > mAttackWaitTime)
        {
            mAttackStep = 0;
            mTimer = 0;

            // The step is set to 0 before firing, so the cycle stays idle until SetInitAttack is
            // called again.
            SetAttack();
        }
    }

    void UpdateAttack()
    {
        if (mAttackStep != 3)
            return;

        mTimer += Time.deltaTime;
        if (mTimer > mAttackWaitTime)
        {
            mAttackStep = 0;
        }
    }

    void InitTargetDistance()
    {
        // Integer Random.Range excludes the upper bound, giving -40..39.
        TargetDistance = UnityEngine.Random.Range(0, 80) - 40;
    }

    void SetAttack()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_BOSS_ATK_MISSILE, new BossAttackSendInfo(OnCallbackDestroy, OnCallbackBomb, m_Father.gameObject, mLeftAttackPos, mRightAttackPos));
        // Each counter gets two increments, one per missile of the left/right pair.
        MineCount.Add();
        MineCount.Add();
        ShowCount.Add();
        ShowCount.Add();
    }

    object OnCallbackBomb(object pSender)
    {
        // The show markers hide only when ShowCount.Remove returns true, while the sound is
        // silenced on every call.
        if (ShowCount.Remove())
        {
            SetGameObjectShow(false);
        }

        mAudioSpeed = 0;

        return null;
    }

    object OnCallbackDestroy(object pSender)
    {
        if (MineCount.Remove())
        {
            mAttackStep = 0;
            SetGameObjectActive(false);
        }

        return null;
    }

    void UpdateAudio()
    {
        // mAudioSpeed is plays per second: 1 while drifting, about 3 while waiting, and none once
        // a hide callback sets it to 0.
        mAudioTimer += Time.deltaTime*mAudioSpeed;
        if (mAudioTimer > 1)
        {
            mAudioTimer = 0;
            m_Audio.Play();
        }
    }
}
