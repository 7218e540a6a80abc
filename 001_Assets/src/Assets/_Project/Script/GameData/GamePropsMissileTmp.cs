/*
 * Wall-following missile. InitWithPos places and aims it and records its sideways distance to a
 * Collider-layer surface. Each Update moves it forward, turns it, pulls it back to that distance
 * and sets it at m_MoveHeight above the Road surface. It returns to the pool after m_FlyDistance
 * units of travel, or 3 seconds after a trigger hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePropsMissileTmp : GamePropsBase {
    public float m_MoveSpeed;
    public float m_MoveHeight;
    public float m_FlyDistance = 500;
    private Transform m_CurrentTransform;
    private float m_DistanceToSaid;
    private EDirector m_Director;
    private EffectCarDestroy m_Effect;
    private MeshFilter m_Mesh;
    private bool m_IsDestroy;
    private GameObject m_Owner;
    private float m_FlyCount = 0;
    protected override void Awake() {
        m_CurrentTransform = transform;
        m_Effect = gameObject.GetComponentInChildren<EffectCarDestroy>();
        m_Mesh = gameObject.GetComponentInChildren<MeshFilter>();
        m_PropsType = EPropsType.Fix;
    }

    void Start() {
    }
    public void InitWithPos(GameObject Owner, Vector3 Pos, Vector3 Rotate, EDirector Director) {
        transform.position = Pos + Vector3.up * m_MoveHeight;
        transform.LookAt(Rotate);
        m_Owner = Owner;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, (Director == EDirector.Left) ? -transform.right : transform.right, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Collider"))) {
            // If the ray hits nothing the previous distance is kept, which is 0 on a fresh
            // instance.
            m_DistanceToSaid = (m_CurrentTransform.position - hit.point).magnitude;
        }
        m_Director = Director;
    }

    private Vector3 Pos = Vector3.zero;
    protected override void Update() {
        if (m_IsDestroy) {
            return;
        }
        m_CurrentTransform.position += m_CurrentTransform.forward * m_MoveSpeed * Time.deltaTime;
        {
            RaycastHit hit;
            if (Physics.Raycast(m_CurrentTransform.position, (m_Director == EDirector.Left) ? -transform.right : transform.right, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Collider"))) {
                // By the vector triple product, the second vector equals minus the part of forward
                // lying in the wall plane. The angle passed to OtherTool.GetAngle therefore
                // compares the heading with that wall direction.
                float Angle = OtherTool.GetAngle(-m_CurrentTransform.forward, Vector3.Cross(Vector3.Cross(m_CurrentTransform.forward, hit.normal), hit.normal));
                transform.RotateAround(m_CurrentTransform.position, Vector3.up, Angle);
                // Keeps the missile exactly m_DistanceToSaid from the wall hit point, along the
                // line from that point.
                m_CurrentTransform.position = hit.point + (transform.position - hit.point).normalized * m_DistanceToSaid;
                Pos = hit.point;
            }
            // Starting 100 units up lets the downward ray find the Road surface even when the
            // missile is slightly below it.
            if (Physics.Raycast(m_CurrentTransform.position + Vector3.up * 100, Vector3.down, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Road"))) {
                transform.position = new Vector3(transform.position.x, hit.point.y + m_MoveHeight, transform.position.z);
            }
        }
        // Counts distance from speed rather than actual displacement: with the default 500 and
        // speed 100, the flight lasts 5 seconds.
        m_FlyCount += m_MoveSpeed * Time.deltaTime;
        if (m_FlyDistance <= m_FlyCount) {
            DestroySelf();
        }
    }

    public void HitTrigger(GamePropsTrigger Target) {
        if (m_IsDestroy) {
            return;
        }
        m_Effect.ShowDestroyEffect();
        m_Mesh.gameObject.SetActive(false);
        m_IsDestroy = true;
        StartCoroutine(WaitDestroy());
        // The touched object must have three ancestors; the third one receives SetBreak with the
        // owner.
        Target.m_CurrentInfo.gameObject.transform.parent.parent.parent.SendMessage("SetBreak", m_Owner);
    }

    IEnumerator WaitDestroy() {
        yield return new WaitForSeconds(3);
        DestroySelf();
    }

    private void DestroySelf() {
        m_FlyCount = 0;
        m_IsDestroy = false;
        m_Mesh.gameObject.SetActive(true);
        GamePropsManager.Singleton().DestroyProps(this);
    }

    void OnDrawGizmos() {
        Gizmos.DrawLine(transform.position, Pos);
    }
}
