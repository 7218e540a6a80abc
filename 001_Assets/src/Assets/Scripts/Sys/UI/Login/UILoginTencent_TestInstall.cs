/*
 * Shows only the login buttons usable on this device, hiding each unavailable one. Weixin and QQ
 * depend on install checks, and guest depends on app config. With none available, a hint label is
 * shown instead, and the grid is laid out again afterwards. The check reruns on every application
 * focus change, so an app installed while the game was in the background is detected on return.
 */
using UnityEngine;

public class UILoginTencent_TestInstall : Controller {
    // 3个按钮， 0-微信， 1-QQ， 2-游客.
    public GameObject[] mButton;
    public UILabel mHintLabel;
    public UIGrid mPos;

    void Start () {
        Init();
    }

    void Init() {
        bool isWeixinInstall = TencentPlatform.Singleton().WGIsPlatformInstalled(EPlatform.ePlatform_Weixin);
        bool isQQInstall = TencentPlatform.Singleton().WGIsPlatformInstalled(EPlatform.ePlatform_QQ);
        bool isTouristLoginInstall = DataConfigAppMaster.Singleton().m_Info.GetPlatformTouristLogin();

        int platformCount = 0;
        // mButton must hold at least three entries, in the order the comment above gives, or these
        // index accesses throw.
        if (isWeixinInstall) { platformCount++; } else {
            mButton[0].SetActive(false);
        }
        if (isQQInstall) { platformCount++; } else {
            mButton[1].SetActive(false);
        }
        if (isTouristLoginInstall) { platformCount++; } else {
            mButton[2].SetActive(false);
        }

        // The hint label is enabled only when no login option is available; otherwise it is
        // disabled.
        if (platformCount == 0) {
            mHintLabel.enabled = true;
            mHintLabel.text = Localization.Get("TENCENT_22");
        }
        else {
            mHintLabel.enabled = false;
        }

        // Re-lays out the grid after button visibility changes.
        mPos.Reposition();
    }

    private void OnApplicationFocus(bool focusStatus) {
        Init();
    }
}
