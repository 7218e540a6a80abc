/*
 * Handles collisions for AI-driven cars. The base class sends car-to-car contacts and side
 * (barrier) contacts to these overrides. They turn the contact normal and point into HP loss,
 * velocity scaling, heading changes and a small push along the normal. The reset method puts the
 * car back beside its current path segment with full HP and zero velocity.
 */
using System;
using AnimationOrTween;
using UnityEngine;
using static GameEvent;

public class GameCarAICollider : GameCarNetWork {

    protected override void OnHandleCarCollisionEnter(Collision CollisionInfo) {
        Vector3 ContactNormal = MakeContactNormal(CollisionInfo.contacts);
        Vector3 ContactPoint = MakeContactPoint(CollisionInfo.contacts) - m_CurrentTransform.position;
        // Damage is always negative, with a floor of 10. The speed difference is scaled by how
        // head-on the hit is: the factor is |angle − 90| / 90, so 1 at 0° or 180° and 0 at 90°.
        // Example: speed 100 and velocity dot 2000 give |100 − 20| = 80; a head-on hit gives −(80
        // × 1 + 10) = −90, while a glancing 90° hit gives only −10.
        float DamagePoint = -(Mathf.Abs(mCurrenMoveSpeed - Vector3.Dot(CollisionInfo.rigidbody.velocity, mRigidBody.velocity) / Mathf.Max(1.0f, mCurrenMoveSpeed)) 
                                * (Mathf.Abs(Vector3.Angle(mCarMoveDirector, ContactNormal) - 90) / 90) + 10f);
        SetHP(mHP + DamagePoint);

        // A "perfect" collide needs both a hit worse than −150 and a contact normal that points
        // along this car's heading.
        if (DamagePoint < -150.0f && Vector3.Dot(ContactNormal, mCarAngle) > 0.0f) {
            SendEvent(FightingEvent.EVENT_FIGHT_CAR_PERFECT_COLLIDE, CollisionInfo.gameObject);
        }
        // When the normal points along the heading and this car is faster than the other, its
        // velocity is kept. Otherwise it is scaled by 1 + 0.2 × dot, which is 0.8 to 1.2 for unit
        // vectors.
        if (Vector3.Dot(ContactNormal, mCarAngle) > 0.0f && mRigidBody.velocity.sqrMagnitude > CollisionInfo.rigidbody.velocity.sqrMagnitude) {

        } else {
            mRigidBody.velocity = (1 + Vector3.Dot(ContactNormal, mCarAngle) / 1.0f * 0.2f) * mRigidBody.velocity;    
        }

        // Push the car out along the contact normal, scaled by the current impulse and the frame
        // time.
        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime * GetCurrentImpulse() / 120;
        // Break handling only runs for cars that can be destroyed, are not already destroyed and
        // have an animator.
        if (!m_IsActiveDestroy || m_IsDestroy || mAnimator == null) {
            return;
        }
        // The car breaks at HP 0.2 or below, when the other body moves toward the contact point
        // (negative dot) and that body is the player; the main character is credited.
        if (mHP <= 0.2f && Vector3.Dot(ContactPoint, CollisionInfo.rigidbody.velocity) < 0.0f && GetIsPlayer(CollisionInfo.gameObject)) {
            SetBreak(GetMainCharacter().gameObject);
        }
    }

    
    protected override void OnHandleSaidCollisionEnter(Collision CollisionInfo) {
        // The angle is measured against the inward normal. A head-on hit (0°) pushes out by 9 ×
        // deltaTime; sliding along the barrier (90°) pushes by nothing.
        float AngleTemp = Vector3.Angle(mCarMoveDirector, -MakeContactNormal(CollisionInfo.contacts));
        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime * 0.1f * Mathf.Abs(90f - AngleTemp);
    }

    protected override void OnHandleSaidCollisionStay(Collision CollisionInfo) {
        Vector3 ContactNormal = MakeContactNormal(CollisionInfo.contacts);
        float AngleTemp = Vector3.Angle(mCarMoveDirector, -ContactNormal);
        // Above mCollisionAngle the car is mostly sliding along the barrier: it is slowed mildly
        // and its heading eases toward the normal. Otherwise it is slowed harder and turned three
        // times faster.
        if (AngleTemp > mCollisionAngle) {
            mRigidBody.velocity *= mCollisionSaidSlowSpeed;
            // A 110-radian step is more than π, so TempRotate lands fully on the normal's
            // direction; the next line limits the actual turn.
            Vector3 TempRotate = Vector3.RotateTowards(mCarMoveDirector, ContactNormal, 110, 0);
            mCarMoveDirector = Vector3.RotateTowards(mCarMoveDirector, TempRotate, mCollisionSaidResumeAngle, 0);
        } else {
            mRigidBody.velocity *= mCollisionSaidStopSpeed;
            mCarMoveDirector = Vector3.RotateTowards(mCarMoveDirector, GetSpeedDirector(-ContactNormal, mCarMoveDirector), mCollisionSaidResumeAngle * 3, 0);
        }
        // A constant outward push each frame keeps the car from sinking into the barrier while
        // contact lasts.
        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime;
    }

    public override void ResetCarToCloseNode() {
        SetIsStop(false);
        mRigidBody.velocity *= 0;
        mMeshTrigger.enabled = true;
        m_IsDestroy = false;
        mHP = mParameter.GetMaxHP();
        // Pick a random point along the close-to-next segment, then offset it on X and Z by sine
        // and cosine of two separately drawn values times 13, so each axis moves at most ±13.
        m_CarMeshRotate.position = Vector3.Lerp(m_ClosePathNode.transform.position, m_NextPathNode.transform.position, UnityEngine.Random.Range(0f, 1f)) + new Vector3(Mathf.Sin(UnityEngine.Random.Range(0, 360)) * 13, 0, Mathf.Cos(UnityEngine.Random.Range(0, 360)) * 13);
        m_CarMeshRotate.LookAt(m_NextPathNode.transform);
    }
}
