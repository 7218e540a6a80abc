/*
 * While height fixing is on, keeps this object 0.5 above the road found by a downward ray, and
 * sets its tint alpha from its height relative to its parent.
 */
using UnityEngine;

public class Game_Fix_Boss_Height : MonoBehaviour {
    Transform mCurrentTransform;
    Material mMat;
    bool mIsFix;
	void Awake () 
    {
        mCurrentTransform = transform;
        mMat = this.renderer.material;
	}
	
    public void SetIsFixHeight(bool IsFix)
    {
        mIsFix = IsFix;
        if (!mIsFix)
        {
            // Turning fixing off puts it back at 0.1 above the parent's origin.
            mCurrentTransform.localPosition = new Vector3(0, 0.1f, 0);
        }
    }
    void Update()
    {
        if (!mIsFix)
        {
            return;
        }

        RaycastHit pHit;
        if (Physics.Raycast(mCurrentTransform.position + new Vector3(0, 10, 0),
                            new Vector3(0, -1, 0), out pHit,
                            100, 1 << LayerMask.NameToLayer("Road")))
        {
            mCurrentTransform.position = new Vector3(mCurrentTransform.position.x, pHit.point.y + 0.5f, mCurrentTransform.position.z);
        }
        // At the parent's height alpha is (30/29*30+10)/255, about 0.16; 29 units lower it is
        // about 0.04.
        mMat.SetColor("_TintColor",
        new Color(1.0f, 1.0f, 1.0f, (((30 - mCurrentTransform.parent.position.y) + mCurrentTransform.position.y) /29 * 30 +10)/255.0f));
    }
}
