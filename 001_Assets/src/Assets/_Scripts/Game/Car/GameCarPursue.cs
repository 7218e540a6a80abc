using UnityEngine;

public class GameCarPursue : GameCarAI
{

    protected override void Awake()
    {
        base.Awake();
        m_CarType = ECarType.Pursue;
    }

    public override void InitCar(GameCarPlayer TargetPlayer, uint ID, int StartPos, uint UserID, string UserName, int Number, DataCarInfo Info, uint LimitLap, float LimitTime, float LimitSpeed, bool IsCouldOverTake, EGameCarNetType IsActiveNet,float PropertyFactor)
    {
        base.InitCar(TargetPlayer, ID, StartPos, UserID, UserName, Number, Info, LimitLap, LimitTime, LimitSpeed, IsCouldOverTake, IsActiveNet, PropertyFactor);
        mIsCouldOverTake = true;
    }

    protected override void InitCarMesh(string[] CarMeshID, string ColorIndex)
    {
        base.InitCarMesh(CarMeshID, ColorIndex);
        mHurtEffect = (Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Car_Damage")) as GameObject).GetComponent<EffectCarDestroy>();
        OtherTool.FixTransformParent(transform, mHurtEffect.transform);
        mHurtEffect.name = "Car_DamageEffect";
    }

    protected override void OnCollisionEnter(Collision CollisionInfo)
    {

#if true

        if (mCurrentTransform.tag == CollisionInfo.gameObject.tag)
        {
            return;
        }

        if (CollisionInfo.gameObject.tag != "Road" && Time.timeScale >= 0.05f && !m_IsOver)
        {
            switch (LayerMask.LayerToName(CollisionInfo.gameObject.layer))
            {
                case "Player":
                    OnHandleCarCollisionEnter(CollisionInfo);
                    break;
                default:
                    break;
            }
        }
#endif
    }

    protected override object OnListenGameEnd(object pSender)
    {
        return null;
    }

    public override float GetSpeedDecayWithHP()
    {
        return 1.0f;
    }

    protected override void OnHandleCarCollisionEnter(Collision CollisionInfo)
    {
        Vector3 pSubPos = MakeContactNormal(CollisionInfo.contacts);
        Vector3 pPos0 = MakeContactPoint(CollisionInfo.contacts) - m_CurrentTransform.position;


        float pValue = Vector3.Angle(mCarMoveDirector, -pSubPos);
        float pDecay = -Mathf.Abs(Vector3.Dot(pSubPos, mCarAngle) / 1.0f * 0.5f - 1.0f) * GetCurrentImpulse() / 1.2f;


        SetHP(mHP + pDecay);

        if (pDecay < -150.0f && Vector3.Dot(pSubPos, mCarAngle) > 0.0f)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_PERFECT_COLLIDE, CollisionInfo.gameObject);
        }


        if (Vector3.Dot(pSubPos, mCarAngle) > 0.0f && mRigidBody.velocity.sqrMagnitude > CollisionInfo.rigidbody.velocity.sqrMagnitude)
        {

        }
        else
        {
            mRigidBody.velocity = (1.0f + Vector3.Dot(pSubPos, mCarAngle) / 1.0f * 0.2f) * mRigidBody.velocity;
        }

        transform.position += MakeContactNormal(CollisionInfo.contacts) * Time.deltaTime * GetCurrentImpulse() / 120.0f;


        if (m_IsActiveDestroy && !m_IsDestroy && mAnimator != null)
        {
            if (mHP <= 0.0f && Vector3.Dot(pPos0, CollisionInfo.rigidbody.velocity) < 0.0f && GetIsPlayer(CollisionInfo.gameObject))
            {
                SetBreak(GetMainCharacter().gameObject);
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (mHP / mParameter.GetMaxHP() < 0.1f)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.RobHint_2));
        }
        else if (mHP / mParameter.GetMaxHP() < 0.7f)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.RobHint_1));
        }
    }

    public override void SetBreak(GameObject Other)
    {
        mIsControlByAI = false;
        mIsControlRotateByAI = true;
        SetIsOver(true);
        mSpaceSpeed = 0.95f;
        StartBreak();

        Other.SendMessage("SetDestroyCar", m_CarType == ECarType.Rob || m_CarType == ECarType.Pursue, SendMessageOptions.DontRequireReceiver);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, m_CarType);

        if (mHurtEffect != null)
        {
            mHurtEffect.ShowDestroyEffect();
        }
    }
}
