/*
 * Shows a steering arrow whose child turns with the wheel angle and whose material turns red when
 * a forward ray hits something. SetWheelAngle copies the target's rotation, so
 * InitWithTargetRotate must be called first. On odd frames, Update casts a ray of length
 * RaycastDistance, starting RaycastStart ahead of the child, against the Collider, Npc and Enemy
 * layers.
 */
using UnityEngine;

public class Game_Car_Steer_Arrow : MonoBehaviour
{
    private Transform mCurrentTransform;
    private Transform mRotateTransform;

    public Material mMat;

    public float RaycastDistance;
    public float RaycastStart;

    private Transform mTargetTransform;

    private bool IsInit;
    private Quaternion mCurrentRotate;

    void Start()
    {
        this.mCurrentTransform = transform;
        // The first child is the part that turns and the origin of the ray.
        this.mRotateTransform = transform.GetChild(0);
    }

    public void InitWithTargetRotate(Transform RotateCarPos)
    {
        mTargetTransform = RotateCarPos;
    }

    public void SetWheelAngle(float WheelAngle)
    {
        mRotateTransform.localEulerAngles = new Vector3(0, WheelAngle, 0);
        this.mCurrentTransform.rotation = mTargetTransform.rotation;
    }

    void Update()
    {
        RaycastForward();
    }

    void InitRotate()
    {
        IsInit = true;
        mCurrentRotate = this.transform.rotation;
    }

    void RaycastForward()
    {
        // Skips even frames, halving the raycast work.
        if (Time.frameCount % 2 == 0)
            return;
        RaycastHit pTempHit;
        if (Physics.Raycast(mRotateTransform.position + mRotateTransform.forward * RaycastStart, mRotateTransform.forward,
                            out pTempHit,
            RaycastDistance, (1 << LayerMask.NameToLayer("Collider")) | (1 << LayerMask.NameToLayer("Npc")) | (1 << LayerMask.NameToLayer("Enemy"))))
        {
            mMat.SetColor("_TintColor", Color.red);
        }
        else
        {
            // A clear path shows the cyan tint.
            mMat.SetColor("_TintColor", (Color32)new Color32(0, 222, 255, 255));
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(this.transform.GetChild(0).position + this.transform.GetChild(0).forward * RaycastStart,
                        this.transform.GetChild(0).position + this.transform.GetChild(0).forward * (RaycastStart + RaycastDistance));
    }
}
