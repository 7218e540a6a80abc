/*
 * Missile prop that flies in two phases. InitWithPos starts it on an iTween path, UpdateTween
 * advances it over m_MoveTime seconds, and UpdateAuto then homes straight on m_MoveTarget. Arrival
 * (SetAttack) or a trigger hit (HitTrigger) shows the explosion, hides the mesh and sends the
 * damage event. WaitDestroy then calls DestroySelf, which resets the state and returns the missile
 * to the pool, while m_IsDestroy blocks Update and further hits in between.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GamePropsMissile : GamePropsBase {
    public float m_MoveSpeed = 400;
    protected List<Transform> m_TweenPath = new List<Transform>();
    protected EffectCarDestroy m_Effect;
    protected Transform m_Mesh;
    protected bool m_TweenMove;
    protected bool m_AutoMove;
    protected float m_TweenMovePercent;
    protected Transform m_MoveTarget;
    protected float m_MoveTime;
    public float m_AttackValue;
    public AudioSource m_AudioShoot;
    public AudioSource m_AudioBomb;
    protected GameObject m_AttackTarget;
    protected override void Awake() {
        m_Effect = gameObject.GetComponentInChildren<EffectCarDestroy>();
        m_Mesh = transform.FindChild("Mesh");
        m_PropsType = EPropsType.Mission;
    }

    void Start() {
    }
    protected PlayerAttackPos m_Owner;
    public void InitWithPos(PlayerAttackPos Owner, GameObject AttackTarget, Transform Target, List<Transform> TweenPos, float MoveTime) {
        m_MoveTime = MoveTime;
        m_TweenPath = TweenPos;
        m_Owner = Owner;
        m_TweenMove = true;
        m_MoveTarget = Target;
        m_AttackTarget = AttackTarget;
        m_AudioShoot.Play();
        transform.position = iTween.PointOnPath(m_TweenPath.ToArray(), 0);
        // Aims at a point 1% further along the path so the missile faces its direction of travel.
        transform.LookAt(iTween.PointOnPath(m_TweenPath.ToArray(), 0.01f));
    }
    protected override void Update() {
        if (m_IsDestroy) {
            return;
        }
        UpdateTween();
        UpdateAuto();
    }
    protected virtual void UpdateTween() {
        if (!m_TweenMove || m_IsDestroy) {
            return;
        }
        // With m_MoveTime 2 at 60 frames per second the percent grows about 0.0083 per frame, so
        // the switch comes after about 1.98 seconds.
        m_TweenMovePercent += Time.deltaTime / m_MoveTime;
        if (m_TweenMovePercent > 0.99f) {
            m_TweenMove = false;
            m_AutoMove = true;
            // Moved under the current level before homing starts, and the owner is told the path
            // phase is over.
            transform.parent = GameSceneManager.Singleton().mCurrentLevel.transform;
            m_Owner.ActiveAutoMove();
            return;
        }
        transform.position = iTween.PointOnPath(m_TweenPath.ToArray(), m_TweenMovePercent);
        transform.LookAt(iTween.PointOnPath(m_TweenPath.ToArray(), m_TweenMovePercent + 0.01f));
    }

    Vector3 Pos = Vector3.zero;
    private void UpdateAuto() {
        if (!m_AutoMove || m_IsDestroy) {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, m_MoveTarget.position, m_MoveSpeed * Time.deltaTime);
        transform.LookAt(m_MoveTarget);
        // Impact counts once within 1 unit of the target, since a sqrMagnitude below 1 means a
        // distance below 1.
        if ((transform.position - m_MoveTarget.position).sqrMagnitude < 1) {
            SetAttack();
        }
    }

    protected virtual void SetAttack() {
        m_Effect.ShowDestroyEffect();
        m_Mesh.gameObject.SetActive(false);
        m_IsDestroy = true;
        // Setting m_IsDestroy stops Update, so the missile sits hidden for the 3 second wait
        // before DestroySelf.
        StartCoroutine(WaitDestroy());
        m_AudioBomb.Play();
        m_CacheSendInfo.m_Target = m_AttackTarget;
        m_CacheSendInfo.m_PropsType = m_PropsType;
        m_CacheSendInfo.pSender = m_AttackValue;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    protected virtual System.Collections.IEnumerator WaitDestroy() {
        yield return new WaitForSeconds(3);
        DestroySelf();
    }
    protected bool m_IsDestroy;
    /// <summary>
    /// Unlike SetAttack, the event goes to the object that touched the trigger and no bomb sound
    /// plays.
    /// </summary>
    public virtual void HitTrigger(GamePropsTrigger Target) {
        if (m_IsDestroy) {
            return;
        }
        m_Effect.ShowDestroyEffect();
        m_Mesh.gameObject.SetActive(false);
        m_IsDestroy = true;
        StartCoroutine(WaitDestroy());
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = m_PropsType;
        m_CacheSendInfo.pSender = m_AttackValue;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    protected virtual void DestroySelf() {
        // Resets every flag and the path percent so a pooled instance can be reused by a later
        // InitWithPos.
        m_IsDestroy = false;
        m_Mesh.gameObject.SetActive(true);
        m_TweenMove = false;
        m_AutoMove = false;
        m_TweenMovePercent = 0;
        if(GamePropsManager.Singleton() != null) {
            GamePropsManager.Singleton().DestroyProps(this);
        }
    }

    private void OnDrawGizmos() {
        Gizmos.DrawLine(transform.position, Pos);
    }
}
