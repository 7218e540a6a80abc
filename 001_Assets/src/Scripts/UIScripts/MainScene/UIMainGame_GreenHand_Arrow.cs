/*
 * Places a tutorial arrow by moving this object to a world position and turning its first child
 * about Z by an angle.
 */
using UnityEngine;

public class UIMainGame_GreenHand_Arrow : MonoBehaviour
{
    Transform mCurrentTransform;
    Transform mRotateTransform;

    void Awake()
    {
        mCurrentTransform = transform;
        mRotateTransform = mCurrentTransform.GetChild(0);
    }

    public void SetArrowPos(Vector3 Pos, float Angle)
    {
        mCurrentTransform.position = Pos;
        mRotateTransform.localEulerAngles = new Vector3(0, 0, Angle);
    }
}
