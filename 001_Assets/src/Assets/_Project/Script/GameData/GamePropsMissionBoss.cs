/*
 * Boss variant of GamePropsMissile. It joins the Props layer, parents itself to the target when
 * homing starts, and on arrival reports through two callbacks instead of the damage event. The
 * hide callback fires at impact or on a trigger hit, and the other fires after the 2 second wait,
 * once the missile is back in the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 

public class GamePropsMissionBoss : GamePropsMissile {
    private RegistFunction m_CallBack;
    private RegistFunction m_HideCallBack;
    protected override void Awake() {
        base.Awake();
        m_PropsType = EPropsType.MissionBoss;
    }

    public void InitWithPos(PlayerAttackPos Owner, GameObject AttackTarget, Transform Target, List<Transform> TweenPos, float MoveTime, RegistFunction CallBack, RegistFunction HideCallBack) {
        InitWithPos(Owner, AttackTarget, Target, TweenPos, MoveTime);
        m_CallBack = CallBack;
        // Both callbacks are invoked unconditionally later, so this overload must be used to start
        // a boss missile.
        m_HideCallBack = HideCallBack;
        OtherTool.SetLayer(this.gameObject, LayerMask.NameToLayer("Props"));
    }

    protected override void UpdateTween() {
        if (!m_TweenMove || m_IsDestroy) {
            return;
        }
        m_TweenMovePercent += Time.deltaTime / m_MoveTime;
        if (m_TweenMovePercent > 0.99f) {
            m_TweenMove = false;
            m_AutoMove = true;
            // Parented to the target so it follows the target's movement while UpdateAuto homes
            // in.
            transform.parent = m_MoveTarget;
            m_Owner.ActiveAutoMove();
            return;
        }
        transform.position = iTween.PointOnPath(m_TweenPath.ToArray(), m_TweenMovePercent);
        transform.LookAt(iTween.PointOnPath(m_TweenPath.ToArray(), m_TweenMovePercent + 0.01f));
    }

    protected override void SetAttack() {
        m_Effect.ShowDestroyEffect();
        m_Mesh.gameObject.SetActive(false);
        m_IsDestroy = true;
        StartCoroutine(WaitDestroy());
        m_HideCallBack(null);
        m_AudioBomb.Play();
    }

    public override void HitTrigger(GamePropsTrigger Target) {
        if (m_IsDestroy) {
            return;
        }
        base.HitTrigger(Target);
        m_HideCallBack(null);
    }


    protected override System.Collections.IEnumerator WaitDestroy() {
        yield return new WaitForSeconds(2);
        DestroySelf();
    }

    protected override void DestroySelf() {
        base.DestroySelf();
        m_CallBack(null);
    }
}
