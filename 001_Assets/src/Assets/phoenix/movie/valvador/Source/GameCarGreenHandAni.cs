/*
 * Runs the car update from Update with real-time delta, while FixedUpdate does nothing.
 */
using UnityEngine;

public class GameCarGreenHandAni : GameCarPlayer
{
    protected override void FixedUpdate()
    {
    }

    protected override void Update()
    {
        UpdateCar(RealTime.deltaTime);
        base.Update();
    }

    protected override void ApplyPosition()
    {
        // Speed above 200 grows at 40%, so 300 becomes 240, and then 96 after the 0.4 scaling.
        Vector3 newVelocity = mCarMoveDirector.normalized * (mCurrenMoveSpeed <= 200 ? mCurrenMoveSpeed : (mCurrenMoveSpeed - 200) * 0.4f + 200);
        newVelocity.y = 0.0f;
        mRigidBody.velocity =  newVelocity * 0.4f;
    }
}
