/*
 * Spins the sprite about its z axis while its alpha fades up and down between about 0.02 and 0.98.
 */
using UnityEngine;

public class Game_Finish_Light_Rotate : MonoBehaviour
{
    public float RotateSpeed;
    public float AlphaSpeed;

    private Transform mCurrentTransform;
    private UISprite mCurrentMat;
    private bool IsForward = true;

    void Awake()
    {
        mCurrentTransform = transform;
        mCurrentMat = gameObject.GetComponent<UISprite>();
    }

    void Update()
    {
        transform.localEulerAngles -= Vector3.forward * Time.deltaTime * RotateSpeed;
        // Adding Color.black changes only alpha, since its RGB is zero; the direction flips at the
        // thresholds below.
        mCurrentMat.color += IsForward ? Color.black * Time.deltaTime * AlphaSpeed : Color.black * -Time.deltaTime * AlphaSpeed;
        if (mCurrentMat.color.a > 0.98f)
        {
            IsForward = false;
        }
        else if (mCurrentMat.color.a < 0.02f)
        {
            IsForward = true;
        }
    }
}
