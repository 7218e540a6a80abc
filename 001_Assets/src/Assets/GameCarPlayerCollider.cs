/*
 * Handles the trigger and collision callbacks passed down by the base car class. Triggers from
 * objects on the Npc, Enemy or NetPlayer layers are counted and mark the car as touching another
 * object. Hits on side walls and on other cars each have enter, stay and exit handlers. These take
 * HP through SetHP, scale the rigidbody velocity, steer mCarMoveDirector, push the car out along
 * the contact normal, and start sounds, effects and shake events. The exit handlers stop the
 * friction sound and effect that the stay handlers start. Start must run first, so that the layer
 * mask exists before any trigger arrives.
 */
using UnityEngine;
/// <summary>
/// 挂载在轮胎的管理脚本
/// 专门接受碰撞
/// </summary>
public class GameCarPlayerCollider : GameCarNetWork {
    //trigger的遮罩层
    private int mTriggerCullMask;
    //记录碰撞的物体数量
    private Counter mHitCounter = new Counter();



    public GameCarPlayerCollider():base() {
    }

    public override void Start() {
        base.Start();

        mTriggerCullMask = (1 << LayerMask.NameToLayer("Npc")) | (1 << LayerMask.NameToLayer("Enemy")) |(1 << LayerMask.NameToLayer("NetPlayer"));
    }

    /// <summary>
    /// 进入的时候
    /// </summary>
    /// <param name="Info"></param>
    protected override void OnTriggerEnter(Collider Info) {
        // Each layer is one bit in the mask; an object on layer 9 gives 512, and it is counted
        // only if bit 9 is set in the mask.
        if ((1 << Info.gameObject.layer & mTriggerCullMask) == 0) {
            return;
        }

        mHitCounter.Add();
		mIsTouchWithOther = true;
	}

	protected override void OnHandleSaidCollisionEnter (Collision CollisionInfo)
	{
		//角度
		float _Angle = Vector3.Angle(mCarMoveDirector, -MakeContactNormal(CollisionInfo.contacts));

		if(90 - _Angle > 20 && GetCurrentImpulse() > mCollisionImpulse)
		{
            //墙壁撞击
            if (mAudio != null && CollisionInfo.gameObject.tag != "RigidCollider")
            {
                mAudio.PlayCollisionEffect();
            }
            else if (mAudio != null)
            {
                mAudio.PlayRigidColliderEffect();
            }

			//震动发送事件
			base.SendEvent (GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE,
				new ShackSendInfo(gameObject,ECollideShackType.ECollideSaid,GetCurrentImpulse(),m_CurrentTransform.forward * GetCurrentImpulse() / 130.0f));
		}

        if (CollisionInfo.gameObject.tag != "WoodRigid")
        {
            // Damage is |90 - angle| * impulse * 0.05 / mCollisionHpFactor. With an angle of 30,
            // an impulse of 10 and a factor of 1, the loss is 30 HP. The no-hurt skill makes it 0.
            SetHP(mHP - (GetIsOwnSkill_NoHurt() ? 0 : Mathf.Abs(90 - _Angle) * GetCurrentImpulse() * 0.05f / mCollisionHpFactor));
        }
        else if (CollisionInfo.gameObject.tag != "RigidCollider")
        {
            // WoodRigid objects use a rate of 0.3, six times the normal rate, so the same hit
            // costs 180 HP.
            SetHP(mHP - (GetIsOwnSkill_NoHurt() ? 0 : Mathf.Abs(90 - _Angle) * GetCurrentImpulse() * 0.3f / mCollisionHpFactor));
        }
		
        // Head-on hits push the car back harder: an angle of 0 at a delta time of 0.02 moves it
        // 0.18 units along the normal.
        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime * 0.1f * Mathf.Abs(90 - _Angle);
    }

    protected override void OnHandleSaidCollisionStay(Collision CollisionInfo) {
        Vector3 _ContactNormal = MakeContactNormal(CollisionInfo.contacts);
        //角度
        float _Angle = Vector3.Angle(mCarMoveDirector, -_ContactNormal);

        // An angle above mCollisionAngle counts as a scrape, which slows the car, bends its
        // direction and causes friction damage. Otherwise the hit is near head-on: the car gets
        // the stop-speed factor and turns three times faster.
        if (_Angle > mCollisionAngle) {
            mRigidBody.velocity *= mCollisionSaidSlowSpeed;
            //得到反弹矢量
            Vector3 _ReboundVector = Vector3.RotateTowards(mCarMoveDirector, _ContactNormal, 110, 0);

            mCarMoveDirector = Vector3.RotateTowards(
                mCarMoveDirector, _ReboundVector, mCollisionSaidResumeAngle, 0);

            //撞白边并且摩擦，不减血
            if (CollisionInfo.gameObject.tag != "RigidCollider") {
                // Friction damage accrues each frame through Time.deltaTime. At an angle of 80,
                // the factor is (10/20 + 0.5) = 1, so the car loses one impulse per second when
                // mCollisionHpFactor is 1.
                SetHP(mHP - (GetIsOwnSkill_NoHurt() ? 0.0f : ((Mathf.Abs(90 - _Angle) / 20.0f + 0.5f) * GetCurrentImpulse() / mCollisionHpFactor * Time.deltaTime)));
            }

            if (mColliderEffect != null) {
                mColliderEffect.ShowFrictionEffect(mCurrenMoveSpeed, MakeContactPoint(CollisionInfo.contacts), _ContactNormal);
            }

            if (mAudio != null)
            {
                // Friction intensity grows with the angle and is clamped to the range 0 to 1.
                mAudio.StartFrcition(Mathf.Clamp01(_Angle / 90.0f));
            }

            base.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE,
                            new ShackSendInfo(gameObject, ECollideShackType.ECollideFrction, GetCurrentImpulse(), Vector3.zero));
        }
        else {
            if (mColliderEffect != null) {
                mColliderEffect.ShowColliderEffect(MakeContactPoint(CollisionInfo.contacts));
            }

			mRigidBody.velocity *= mCollisionSaidStopSpeed;

			mCarMoveDirector = Vector3.RotateTowards(mCarMoveDirector, GetSpeedDirector(-_ContactNormal,mCarMoveDirector), mCollisionSaidResumeAngle * 3, 0);
        }

        if (mAudio != null) {
            mAudio.PlayCollideEffect();
        }

        // While the contact lasts, the car is pushed out along the normal at one unit per second.
        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime;
    }

    protected override void OnHandleSaidCollisionExit(Collision CollisionInfo) {
        if (mAudio != null) {
            mAudio.EndFrcition();
        }

        if (mColliderEffect != null) {
            mColliderEffect.StopFrictionEffect();
        }
    }

    protected override void OnHandleCarCollisionEnter(Collision CollisionInfo) {
        //碰撞法线
        Vector3 _ContactNormal = MakeContactNormal(CollisionInfo.contacts);

        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime * GetCurrentImpulse() / 120.0f;

        // With the crash skill, hitting an NPC only plays a sound; there is no damage or velocity
        // change.
        if ((GetIsOwnSkill_Crashed() && GetIsNPC(CollisionInfo.gameObject)))  
        {
            mAudio.PlayColliderEffect();
            
            return;
        }

        float _ScapeHp = 0.0f;

        // Damage applies only if the other body is moving; the loss is always at least 10 HP. For
        // example, at speed 20 with a velocity dot product of 200: |20 - 200/20| = 10, times 1 at
        // an angle of 0, plus 10, gives -20 HP.
        if (CollisionInfo.rigidbody.velocity.magnitude > 0.01f) {
            _ScapeHp = -(Mathf.Abs(mCurrenMoveSpeed - Vector3.Dot(CollisionInfo.rigidbody.velocity, mRigidBody.velocity) / Mathf.Max(1.0f, mCurrenMoveSpeed))
                * (Mathf.Abs(Vector3.Angle(mCarMoveDirector, _ContactNormal) - 90) / 90.0f) + 10.0f);
        }

        _ScapeHp = (GetIsOwnSkill_NoHurt()) ? 0.0f : _ScapeHp;
        SetHP(mHP + _ScapeHp);

		// If the normal points along mCarAngle and this car is faster, it keeps its speed.
		// Otherwise the velocity is scaled by 1 + 0.2 * dot, so a dot of -1 gives 0.8.
		if(Vector3.Dot(_ContactNormal,mCarAngle) > 0.0f && mRigidBody.velocity.sqrMagnitude > CollisionInfo.rigidbody.velocity.sqrMagnitude)
		{
			//设置速度不变
		}
		else
		{
			mRigidBody.velocity = (1 + Vector3.Dot(_ContactNormal, mCarAngle) / 1.0f * 0.2f) * mRigidBody.velocity;
		}

        base.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_COLLIDE,
                        new ShackSendInfo(mCurrentGameObject, ECollideShackType.ECollideCar, GetCurrentImpulse(), _ContactNormal * (Vector3.Dot(_ContactNormal, mCarAngle) * GetCurrentImpulse() / 130.0f)));
        //摩擦
        float _Angle = Vector3.Angle(mCarMoveDirector, -_ContactNormal);

        if (_Angle < mCollisionAngle && mColliderEffect != null) {
            mColliderEffect.ShowColliderEffect(MakeContactPoint(CollisionInfo.contacts));
        }

        // The collider sound plays only when the normal opposes mCarAngle; the collision sound
        // plays on every hit.
        if (mAudio != null && Vector3.Dot(_ContactNormal, mCarAngle) < 0) {
            mAudio.PlayColliderEffect();
        }

        if (mAudio != null) {
            mAudio.PlayCollisionEffect();
        }
    }

    protected override void OnHandleCarCollisionStay(Collision CollisionInfo) {
        // Only the player's own car shows the friction effect.
        if (!GetIsPlayer(gameObject)) {
            return;
        }

        Vector3 _ContactNormal = MakeContactNormal(CollisionInfo.contacts);
        float _Angle = Vector3.Angle(mCarMoveDirector, -_ContactNormal);

        if (_Angle > mCollisionAngle && mColliderEffect != null) {
            mColliderEffect.ShowFrictionEffect(mCurrenMoveSpeed, MakeContactPoint(CollisionInfo.contacts), _ContactNormal);
        }
    }

    protected override void OnHandleCarCollisionExit(Collision CollisionInfo) {
        if (mColliderEffect != null) {
            mColliderEffect.StopFrictionEffect();
        }

        if (mAudio != null) {
            mAudio.EndFrcition();
        }
    }
}
