/*
 * Turns a roadside obstacle prop into a one-shot collision. A trigger hit plays a destroy
 * animation and effect, and sends an AddCollide event whose slow value depends on the hit angle. A
 * coroutine re-arms the prop after 2.5 seconds, and InitWithFather restores the animator rotation
 * that Awake captured.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePropsCollider : GamePropsBase {
    public int m_AddColliderValue;
    public float m_SlowSpeed;
    public float m_AddNo2;
    float m_UnActiveTimer;

    private EffectCarDestroy mDestroyEffect;

    public Animator m_Animator;
    private Vector3 m_OriginRotate;
    AudioSource m_Audio;
    protected override void Awake() {
        base.Awake();
        // Captured once so InitWithFather can restore the animator's pose after a destroy
        // animation has moved it.
        m_OriginRotate = m_Animator.transform.localEulerAngles;

        GameObject trefer = ResourcesManager.Singleton().LoadGameEffectObj("Game_CarDestroyEffect");
        mDestroyEffect = (Instantiate(trefer) as GameObject).GetComponent<EffectCarDestroy>();
        OtherTool.FixTransformParent(transform, mDestroyEffect.transform);
        mDestroyEffect.name = "Game_CarDestroyEffect";

        m_Audio = this.audio;
        m_Audio.volume = SoundManager.Singleton().m_SoundEffect.GetVolume();
    }

    public override void InitWithFather(GamePropsRefresh Father) {
        base.InitWithFather(Father);
        m_Animator.transform.localPosition = Vector3.zero;
        m_Animator.transform.localEulerAngles = m_OriginRotate;
        m_Animator.enabled = false;
    }

    public void HitTrigger(GamePropsTrigger Target) {
        if (!m_IsActive) {
            return;
        }
        // Cleared first so repeated trigger hits during the 2.5 second reset window return early.
        m_IsActive = false;
        m_Animator.enabled = true;
        m_Animator.SetBool("Destroy", true);

        if (mDestroyEffect != null) {
            mDestroyEffect.ShowDestroyEffect();
        }

        StartCoroutine(WaitResetCar(2.5f, Target.m_CurrentInfo.gameObject.transform));
        StructPropsSendInfo info = new StructPropsSendInfo();
        info.m_Target = Target.m_CurrentInfo.gameObject;
        info.m_PropsType = EPropsType.AddCollide;
        // This is 1 minus the cosine between forward and the direction to the target: 0 when the
        // target is straight ahead, 1 at the side and 2 behind. With m_SlowSpeed 10, a side hit
        // sends 10.
        float Angle = (1 - Vector3.Dot((Target.m_CurrentInfo.gameObject.transform.position - transform.position).normalized, transform.forward));
        info.pSender = Angle * m_SlowSpeed > 0 ? Angle * m_SlowSpeed : 0;
        info.pSubSender = this.m_AddNo2;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, info);
        //如果撞到的是玩家 或者 自己的 才会有音效
        if (Target.m_CurrentInfo.gameObject.layer == LayerMask.NameToLayer("Player") ||
            Target.m_CurrentInfo.gameObject.layer == LayerMask.NameToLayer("NetPlayer")) {
            m_Audio.Play();
        }
    }

    public override void ActiveProps(Transform Target) {
        DestroyProps();
    }

    IEnumerator WaitResetCar(float WaitTime, Transform Target) {
        yield return new WaitForSeconds(WaitTime);
        m_Animator.SetBool("Destroy", false);
        // ActiveProps only hands the prop to DestroyProps, and m_IsActive is set back to true
        // after that call.
        ActiveProps(Target);
        m_IsActive = true;
    }
}
