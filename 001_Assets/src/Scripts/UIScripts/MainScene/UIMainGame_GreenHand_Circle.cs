/*
 * Moves this tutorial circle to a given world position, using the transform cached in Awake.
 */
using UnityEngine;

public class UIMainGame_GreenHand_Circle : MonoBehaviour
{
    Transform mCurrentTransform;

    Transform mRotateTransform;

    void Awake()
    {
        mCurrentTransform = transform;
    }

    public void SetCirclePos(Vector3 Pos)
    {
        mCurrentTransform.position = Pos;
    }
}
