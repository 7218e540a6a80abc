/*
 * Handles contacts for an NPC car. Trigger overlaps with Npc or Enemy objects only set a touch
 * flag, which is held until the hit counter reports the last overlap has ended. A player that
 * touches it while the main character has the crash skill breaks the car. SetBreak turns off the
 * trigger, plays the Destroy animation and effect, notifies the player and the event system, and
 * starts WaitResetCar. ResetCarToCloseNode undoes those changes and restores full HP.
 */
using UnityEngine;


// NPC碰撞逻辑控制
public class GameCarNPCCollider : GameCarCollider 
{
	private int mTriggerCullMask = 0;					// 触发器用来剔除逻辑的层(路障/棉花糖)
	private int mTriggerPlayerMask = 0;					// 玩家层
	private Counter mHitCounter = new Counter();		// 技能顶住计时器

	public override void Start()
	{
		base.Start();
		// Each layer becomes one bit, so a bit test of an object's layer against this mask is
		// nonzero for either layer.
		mTriggerCullMask = 1 << LayerMask.NameToLayer("Npc") | 1 << LayerMask.NameToLayer("Enemy");
		mTriggerPlayerMask = 1 << LayerMask.NameToLayer("Player");
	}

	protected override void OnCollisionEnter(Collision CollisionInfo)
	{
		base.OnCollisionEnter(CollisionInfo);
	}

	protected override void OnTriggerEnter(Collider Info)
	{
		// 不受棉花糖和路障的影响
		if ((1 << Info.gameObject.layer & mTriggerCullMask) != 0) {
			// On exit the flag is cleared only when mHitCounter.Remove() reports true, so overlaps
			// with several such objects are tracked together.
			mHitCounter.Add();
			mIsTouchWithOther = true;
		} else if (mAnimator != null && LayerMask.LayerToName(Info.gameObject.layer) == "PlayerTrigger" 
		           && (GetMainCharacter() as GameCarPlayer).GetIsOwnSkill_Crashed()) {						// 技能时块爆
			// The trigger object may be a child, so the GameCarPlayer is looked up in its parents
			// and its GameObject is passed on.
			SetBreak(((OtherTool.GetComponentInParent("GameCarPlayer", Info.gameObject.transform)) as GameCarPlayer).gameObject);
		}
	}
	protected override void OnTriggerExit(Collider Info)
	{
		if ((1 << Info.gameObject.layer & mTriggerCullMask) != 0 && mHitCounter.Remove()) {
			mIsTouchWithOther = false;
		}
	}

	protected override void OnHandleCarCollisionEnter(Collision CollisionInfo)
	{
		Vector3 tmpNormal = MakeContactNormal(CollisionInfo.contacts);
		Vector3 tmpPointDir = MakeContactPoint(CollisionInfo.contacts) - m_CurrentTransform.position;

		// Example: own speed 200, other velocity perpendicular (dot 0) and a head-on normal (angle
		// 0) give -(200 * 1 + 10) = -210. A grazing 90° contact gives -10 whatever the speed.
		float tmpAngle = -(Mathf.Abs(mCurrenMoveSpeed - Vector3.Dot(CollisionInfo.rigidbody.velocity, mRigidBody.velocity) / Mathf.Max(1.0f, mCurrenMoveSpeed)) 
		                   * (Mathf.Abs(Vector3.Angle(mCarMoveDirector, tmpNormal) - 90f) / 90f) + 10f);
		// A perfect collide also needs the contact normal to point along mCarAngle.
		if (tmpAngle < -150 && Vector3.Dot(tmpNormal, mCarAngle) > 0) {
			SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_PERFECT_COLLIDE, CollisionInfo.gameObject);
		}

		// The car is pushed out along the contact normal by impulse/120 per second, scaled by
		// frame time.
		transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime 
			* (GetCurrentImpulse()) / 120f;
		if (mAnimator != null && GetIsPlayer(CollisionInfo.gameObject) && (GetMainCharacter() as GameCarPlayer).GetIsOwnSkill_Crashed()) {						// 技能时块爆
			SetBreak(CollisionInfo.gameObject);
		}
	}

	public override void SetBreak(GameObject Other)
	{
		// With the trigger off and m_IsDestroy set, trigger contacts no longer break the car again
		// until it is reset.
		mMeshTrigger.enabled = false;
		m_IsDestroy = true;
		mAnimator.enabled = true;
		mAnimator.SetBool("Destroy", true);
		
		if (mDestroyEffect != null) {
			mDestroyEffect.ShowDestroyEffect();
		}
		StartCoroutine(WaitResetCar(2.5f));

		// 给玩家增加技能点数
		Other.SendMessage("SetDestroyCar", m_CarType == ECarType.Rob || m_CarType == ECarType.Pursue, SendMessageOptions.DontRequireReceiver);
		// Before this event, the other object gets SetDestroyCar with true only for Rob or Pursue
		// cars; objects without that method ignore it.
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, m_CarType);
	}

	public override void ResetCarToCloseNode ()
	{
		// This reverses every flag SetBreak changed, and re-zeroes the mesh pivot that the destroy
		// animation may have moved.
		mRigidBody.angularVelocity *= 0;
		mMeshTrigger.enabled = true;
		m_IsDestroy = false;
		mAnimator.enabled = false;
		mHP = mParameter.GetMaxHP();

		m_CarMeshRotate.localPosition = Vector3.zero;
		m_CarMeshRotate.localEulerAngles = Vector3.zero;
	}
}
