/*
 * Spawns a prop at a random offset above its parent and glides it toward the parent's origin. It
 * detonates on arrival, or when a trigger hits it while it is active, which also sends a fight
 * event carrying the hurt value. Detonation hides the mesh and plays the destroy effect; 0.8
 * seconds later the prop is destroyed and the Init callback receives null.
 */
using UnityEngine;
using System;

public class GamePropsMine : GamePropsBase {
    public float m_HurtValue;
    public EffectCarDestroy m_EffectNode;
    public GameObject m_MeshNode;
    private RegistFunction m_Callback;
    private bool mIsActiveBomb;
    private float mDestroyTimer;
    protected override void Awake() {
        m_PropsType = EPropsType.OilDrum;
    }

    public void Init(RegistFunction Callback) {
        // Integer Range excludes the maximum, so x and z are whole numbers from -4 to 3, and the
        // prop starts 20 units up.
        transform.localPosition = new Vector3(UnityEngine.Random.Range(-4, 4), 20, UnityEngine.Random.Range(-4, 4));
        m_Callback = Callback;
        mIsActiveBomb = false;
        mDestroyTimer = 0.0f;
        OtherTool.SetLayer(this.gameObject, LayerMask.NameToLayer("Props"));
    }
    public void HitTrigger(GamePropsTrigger Target) {
        if (!m_IsActive) {
            return;
        }
        ActiveProps(Target.m_CurrentInfo.gameObject.transform);

        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = m_PropsType;
        m_CacheSendInfo.pSender = m_HurtValue;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    public override void ActiveProps(Transform Target) {
        SetBomb();
    }
    private void SetBomb() {
        mIsActiveBomb = true;
        m_MeshNode.SetActive(false);
        m_EffectNode.ShowDestroyEffect();
    }
    protected override void Update() {
        UpdateMove();
        UpdateDestroy();
    }
    private void UpdateMove() {
        if (mIsActiveBomb) {
            return;
        }
        // Moving a deltaTime*4 fraction of the remaining distance each frame never quite reaches
        // zero, so the squared-distance check of 0.7 (about 0.84 units) ends the approach.
        transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * 4.0f);
        if (transform.localPosition.sqrMagnitude < 0.7f) {
            SetBomb();
        }
    }
    private void UpdateDestroy() {
        if (mIsActiveBomb) {
            // The timer only counts after detonation, and Init resets it to zero for reuse.
            mDestroyTimer += Time.deltaTime;
            if (mDestroyTimer > 0.8f) {
                DestroyProps();
                m_Callback(null);
            }
        }
    }
}
