/*
 * Turns Unity collision callbacks into handlers chosen by the other object's layer name: the
 * Collider layer goes to the Said handlers and the car layers to the Car handlers. Contacts are
 * ignored when the other object has the same tag or the Road tag, when time scale is near zero, or
 * after the race is over. SetBreak runs the destroy sequence: it stops the car, plays the destroy
 * animation, notifies the other object and raises an event, then resets through
 * ResetCarToCloseNode after a delay. Helpers average contact points and normals and pick a
 * sideways direction along a surface.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class GameCarCollider : GameCarTerrain
{
    //车子是否收到碰撞
    protected bool m_IsActiveDestroy = false;
    protected virtual void OnCollisionEnter(Collision CollisionInfo)
    {
        // A time scale below 0.05 counts as paused.
        if (this.mCurrentTransform.tag == CollisionInfo.gameObject.tag || CollisionInfo.gameObject.tag == "Road" || Time.timeScale < 0.05f || m_IsOver)
        {
            return;
        }

        switch(LayerMask.LayerToName(CollisionInfo.gameObject.layer))
        {
            case "Collider":
            {
                OnHandleSaidCollisionEnter(CollisionInfo);
                break;
            }
            case "Enemy":
            {
                OnHandleCarCollisionEnter(CollisionInfo);
                break;
            }
            case "NetPlayer":
            {
                OnHandleCarCollisionEnter(CollisionInfo);
                break;
            }
            case "Player":
            {
                OnHandleCarCollisionEnter(CollisionInfo);
                break;
            }
            case "Npc":
            {
                OnHandleCarCollisionEnter(CollisionInfo);
                break;
            }
            default:
            {
                break;
            }
        }

        // Runs for any contact past the filter, including layers with no handler. Only this enter
        // call passes true, which sends the collide event.
        SetCollide(true);
    }

    protected virtual void OnCollisionStay(Collision CollisionInfo)
    {
        if (this.mCurrentTransform.tag == CollisionInfo.gameObject.tag || CollisionInfo.gameObject.tag == "Road" || Time.timeScale < 0.05f || m_IsOver)
        {
            return;
        }

        switch (LayerMask.LayerToName(CollisionInfo.gameObject.layer))
        {
            case "Collider":
            {
                OnHandleSaidCollisionStay(CollisionInfo);
                break;
            }
            case "Enemy":
            {
                OnHandleCarCollisionStay(CollisionInfo);
                break;
            }
            case "NetPlayer":
            {
                OnHandleCarCollisionStay(CollisionInfo);
                break;
            }
            case "Player":
            {
                // Player contacts are handled on enter only; stay and exit ignore them.
                break;
            }
            case "Npc":
            {
                OnHandleCarCollisionStay(CollisionInfo);
                break;
            }
            default:
            {
                break;
            }
        }

        SetCollide(false);
    }

    protected virtual void OnCollisionExit(Collision CollisionInfo)
    {
        if (this.mCurrentTransform.tag == CollisionInfo.gameObject.tag || CollisionInfo.gameObject.tag == "Road" || Time.timeScale < 0.05f || m_IsOver)
        {
            return;
        }

        switch (LayerMask.LayerToName(CollisionInfo.gameObject.layer))
        {
            case "Collider":
            {
                OnHandleSaidCollisionExit(CollisionInfo);
                break;
            }
            case "Enemy":
            {
                OnHandleCarCollisionExit(CollisionInfo);
                break;
            }
            case "NetPlayer":
            {
                OnHandleCarCollisionExit(CollisionInfo);
                break;
            }
            case "Player":
            {
                break;
            }
            case "Npc":
            {
                OnHandleCarCollisionExit(CollisionInfo);
                break;
            }
            default:
            {
                break;
            }
        }

        SetCollide(false);
    }

    protected virtual void OnTriggerEnter(Collider Info)
    {
    }

    protected virtual void OnTriggerExit(Collider Info)
    {
    }

    protected virtual void OnHandleSaidCollisionEnter(Collision CollisionInfo)
    {
    }

    protected virtual void OnHandleSaidCollisionStay(Collision CollisionInfo)
    {
    }

    protected virtual void OnHandleSaidCollisionExit(Collision CollisionInfo)
    {
    }

    protected virtual void OnHandleCarCollisionEnter(Collision CollisionInfo)
    {
    }

    protected virtual void OnHandleCarCollisionStay(Collision CollisionInfo)
    {
    }

    protected virtual void OnHandleCarCollisionExit(Collision CollisionInfo)
    {
    }

    public void SetActiveDestroy()
    {
        m_IsActiveDestroy = true;
    }

	/// <summary>
	/// Stops the car and zeroes its velocity first, then disables the mesh trigger so no more hits
	/// register. It enables the animator before setting Destroy so the clip can start.
	/// </summary>
	public virtual void SetBreak(GameObject Other)
	{
        SetIsStop(true);
        mRigidBody.velocity = Vector3.zero;
        mMeshTrigger.enabled = false;
        m_IsDestroy = true;
        mAnimator.enabled = true;
        mAnimator.SetBool("Destroy", true);
        if(mDestroyEffect != null)
            mDestroyEffect.ShowDestroyEffect();
        StartCoroutine(WaitResetCar(2.5f));
        // Tells the other object whether this car was a Rob or Pursue type. DontRequireReceiver
        // avoids an error when the other object has no SetDestroyCar.
        Other.SendMessage("SetDestroyCar", m_CarType == ECarType.Rob || m_CarType == ECarType.Pursue, SendMessageOptions.DontRequireReceiver);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_DESTROY, m_CarType);
    }

	public virtual void ResetCarToCloseNode()
    {
    }

    /// <summary>
    /// With 2.5 seconds, Destroy is cleared after 2.0 s and the car is reset 0.5 s later, at 2.5 s
    /// in total.
    /// </summary>
    protected IEnumerator WaitResetCar(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime - 0.5f);
        mAnimator.SetBool("Destroy", false);
        yield return new WaitForSeconds(0.5f);
        ResetCarToCloseNode();
    }

    protected GameCarPlayer GetMainCharacter()
    {
        // Only valid when the current level is a GameSceneMainGame; otherwise the as-cast gives
        // null and reading the player throws.
        return (GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame).m_GameCarPlayer;
    }

    /// <summary>
    /// Averages the contact normals; an empty array divides by zero and yields NaN components.
    /// </summary>
    protected Vector3 MakeContactNormal(ContactPoint[] Target)
    {
        if (Target == null)
        {
            return Vector3.zero;
        }
        Vector3 Result;
        Result = new Vector3();
        for (int i = 0; i < Target.Length; ++i)
        {
            Result += Target[i].normal;
        }
        return Result / Target.Length;
    }

    protected Vector3 MakeContactPoint(ContactPoint[] Target)
    {
        if (Target == null)
        {
            return Vector3.zero;
        }
        Vector3 Result;
        Result = new Vector3();
        for (int i = 0; i < Target.Length; ++i)
        {
            Result += Target[i].point;
        }
        return Result / Target.Length;
    }

    protected bool GetIsPlayer(GameObject Target)
    {
        return LayerMask.LayerToName(Target.layer) == "Player";
    }

    protected bool GetIsNPC(GameObject Target)
    {
        return LayerMask.LayerToName(Target.layer) == "Npc";
    }

    /// <summary>
    /// (Nor.z, Nor.y, -Nor.x) is Nor turned 90 degrees about the vertical axis, and the method
    /// returns whichever of the two sideways directions points along SpeedDir. For example, Nor
    /// (1,0,0) with SpeedDir (0,0,-1) gives a dot of 1, so (0,0,-1) is returned. A dot of zero
    /// picks the second direction.
    /// </summary>
    protected Vector3 GetSpeedDirector(Vector3 Nor, Vector3 SpeedDir)
    {
        if (Vector3.Dot(new Vector3(Nor.z, Nor.y, -Nor.x), SpeedDir) > 0.0f)
        {
            return new Vector3(Nor.z, Nor.y, -Nor.x);
        }
        return new Vector3(-Nor.z, Nor.y, Nor.x);
    }

    /// <summary>
    /// Only an IsEnter of true sends the collide event, passing this car.
    /// </summary>
    protected virtual void SetCollide(bool IsEnter = false)
    {
        if (IsEnter)
        {
            SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_CAR_COLLIDE, this);
        }
    }
}
