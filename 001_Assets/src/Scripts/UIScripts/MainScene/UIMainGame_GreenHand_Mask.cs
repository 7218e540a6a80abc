/*
 * Fades a tutorial darkening mask in or out. It changes the alpha of the "_TintColor" on the
 * material of the first child. The show and hide events set the direction, and Update steps the
 * alpha each frame until it leaves the 0 to 1 range.
 */
using UnityEngine;
using static GameEvent;

public class UIMainGame_GreenHand_Mask : Controller
{
    public float ShowMaskSpeed;

    bool mIsPlay = false;

    /// <summary>
    /// Signed alpha change per second: positive fades in, negative fades out.
    /// </summary>
    float mHideSpeed;

    Material mMaskMat;
        
    #region 回调事件监听
    void OnEnable()
    {
        RegistEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND_MASK, OnHandleShowGreenHandMask);
        RegistEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND_MASK, OnHandleHideGreenHandMask);
    }

    void OnDisable()
    {
        UnRegistEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND_MASK, OnHandleShowGreenHandMask);
        UnRegistEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND_MASK, OnHandleHideGreenHandMask);
    }
    #endregion

    void Start()
    {
        // Taking .material gives this renderer its own material instance, so the fade affects only
        // this mask.
        mMaskMat = transform.GetChild(0).renderer.material;
    }

    #region 遮罩对外接口
    object OnHandleShowGreenHandMask(object pSender)
    {
        mIsPlay = true;
        mHideSpeed = ShowMaskSpeed;
        LogManager.Log("ShowMask");
        return null;
    }

    object OnHandleHideGreenHandMask(object pSender)
    {
        mIsPlay = true;

        LogManager.Log("HideMask");

        mHideSpeed = -ShowMaskSpeed;
        return null;
    }
    #endregion

    void Update()
    {
        if (mIsPlay == false)
            return;

        // The step is the speed divided by targetFrameRate. For example, a speed of 2 at 60 fps
        // adds about 0.033 per frame, so a full fade takes about 30 frames. RGB is always forced
        // to black.
        Color ShadowColor = new Color(0,0,0,mMaskMat.GetColor("_TintColor").a + mHideSpeed * (1.0f/ Application.targetFrameRate));

        mMaskMat.SetColor("_TintColor", ShadowColor);

        // The last value written lies just outside 0 to 1, for example slightly above 1 after a
        // fade-in.
        if(ShadowColor.a< 0 || ShadowColor.a > 1)
        {
            mIsPlay = false;
        }
    }
}
