/*
 * Freezes the car as stopped without gravity, and resumes it with gravity and zero velocity.
 */
using UnityEngine;
using System.Collections;

public class GameCarBreak : GameCarAI
{
    public void SetBreak()
    {
        m_IsStop = true;
        mRigidBody.useGravity = false;
    }

    public void ResetCar()
    {
        m_IsStop = false;
        mRigidBody.useGravity = true;
        mRigidBody.velocity *= 0.0f;
    }

    IEnumerator WaitResetCar()
    {
        yield return null;
    }
}
