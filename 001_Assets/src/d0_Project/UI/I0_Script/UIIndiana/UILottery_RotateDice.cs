/*
 * Spins a die with its Animation, then turns the parent's X rotation to show a chosen face and
 * reports back through animation events. Calls made while the animation plays are ignored,
 * OnDiceChangeNumber applies the stored angle, and OnDiceAnimationOver invokes the callback with
 * null.
 */
using UnityEngine;

public class UILottery_RotateDice : MonoBehaviour
{
    private float mTargetRotate;

    private Transform mCurrentTransform;

    private RegistFunction mAniCallBack; 

	private int mCacheDiceNumber;

    private float mOriginRotate = -120.0f;

    private float mRotateSpace = 60.0f;

    private void Awake()
    {
        mCurrentTransform = transform;
    }

    public void SetStartDiceWithNumbet(int Number, RegistFunction Callback)
    {
		if (animation.isPlaying) 
		{
			return;
		}

        // Faces map to -120 plus 60 per step: 1 gives -120, 4 gives 60, 6 gives 180, and 7 wraps
        // back to face 1's angle.
        Number = (Number - 1) % 6;
        mTargetRotate = mOriginRotate + Number * mRotateSpace;
        
        mAniCallBack = Callback;
		animation.enabled = true;
        animation.Play();
    }

    public void OnDiceChangeNumber()
    {
        mCurrentTransform.parent.localEulerAngles = new Vector3(mTargetRotate,0,0);
    }

    public void OnDiceAnimationOver()
    {
        if (mAniCallBack != null)
        {
            mAniCallBack(null);
        }
    }
}
