/*
 * An oil drum prop that flies along a thrown path and explodes when a car's trigger hits it.
 * InitWithCenterPathIndex must run first to set the path and reset the timers. Update then moves
 * the drum along the path over ActionTime seconds and, after an explosion, hands it to
 * GamePropsManager once 0.8 seconds have passed. A hit sends the hurt value in a props event, with
 * the hit car as target. mIsMove and mIsActiveBomb keep the flight and the destroy countdown
 * separate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Boss 扔出的油桶：沿抛出路径飞到路上，被车撞到时爆炸并扣血（m_HurtValue 为负值）。
/// </summary>
public class GamePropsOilDrum : GamePropsBase
{
    /// <summary>
    /// Sent as the event payload when a car hits the drum.
    /// </summary>
    public float m_HurtValue;
    public EffectCarDestroy m_EffectNode;
    public GameObject m_MeshNode;

    private List<Transform> m_Path;
    private float m_ActionTime;
    private float m_MoveTimer;
    private bool mIsMove;
    private bool mIsActiveBomb;
    /// <summary>
    /// Seconds since the explosion; the drum is removed once this passes 0.8.
    /// </summary>
    private float mDestroyTimer;

    protected override void Awake()
    {
        m_PropsType = EPropsType.OilDrum;
    }

    /// <summary>
    /// 从第 Index 条抛出路径开始飞，ActionTime 秒落到路径终点
    /// </summary>
    public void InitWithCenterPathIndex(int Index, List<Transform> Path, float ActionTime)
    {
        m_Path = Path;
        m_ActionTime = ActionTime;
        m_MoveTimer = 0.0f;
        mIsMove = true;
        mIsActiveBomb = false;
        mDestroyTimer = 0.0f;
        // Every flag and timer is reset, so calling this again restarts the throw from the first
        // path point.
        m_IsActive = true;
        m_MeshNode.SetActive(true);
        // The path must have at least one point.
        transform.position = m_Path[0].position;
        OtherTool.SetLayer(this.gameObject, LayerMask.NameToLayer("Props"));
    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        // After the first hit m_IsActive is false, so each throw sends at most one hurt event.
        if (!m_IsActive || mIsActiveBomb)
        {
            return;
        }
        ActiveProps(Target.m_CurrentInfo.gameObject.transform);

        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = m_PropsType;
        m_CacheSendInfo.pSender = m_HurtValue;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    public override void ActiveProps(Transform Target)
    {
        // Stops the flight and starts the destroy countdown; hiding the mesh leaves only the
        // explosion effect visible.
        mIsMove = false;
        mIsActiveBomb = true;
        m_IsActive = false;
        m_MeshNode.SetActive(false);
        m_EffectNode.ShowDestroyEffect();
    }

    protected override void Update()
    {
        UpdateMove();
        UpdateDestroy();
    }

    private void UpdateMove()
    {
        if (!mIsMove)
        {
            return;
        }
        m_MoveTimer += Time.deltaTime;
        // Progress along the flight, from 0 to 1. For example, with ActionTime 2 and 0.5 s gone,
        // the drum is a quarter of the way along the path.
        float tPercent = Mathf.Clamp01(m_MoveTimer / m_ActionTime);
        // A single-point path has no curve to follow, so the drum stays at its start point.
        if (m_Path.Count > 1)
        {
            transform.position = iTween.PointOnPath(m_Path.ToArray(), tPercent);
        }
        if (tPercent >= 1.0f)
        {
            // Once landed, the drum stays at the path end and is still active until a car hits it.
            mIsMove = false;
        }
    }

    private void UpdateDestroy()
    {
        if (!mIsActiveBomb)
        {
            return;
        }
        mDestroyTimer += Time.deltaTime;
        if (mDestroyTimer > 0.8f)
        {
            // The flag is cleared before handing the drum back, so DestroyProps runs once.
            mIsActiveBomb = false;
            GamePropsManager.Singleton().DestroyProps(this);
        }
    }
}
