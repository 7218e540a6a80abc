/*
 * Runs the in-race HUD: it listens for fight and network events to show, hide and lock the panel,
 * turns drags on a circular steering control into the player car's wheel angle, and each frame
 * copies the car's timer, speed, nitro, HP, lap and rank into labels and bars. Update and most
 * input handlers wait for the main-character event to supply the car. Steering runs
 * OnClickRightArrow, then repeated OnPressRightArrow, then OnReleaseRightArrow, while Update
 * applies the held value or eases the wheel back to centre.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

//游戏内界面主界面
public class UIMainGame : UIBase
{
    //双方点控制
    public UISlider mRightControlBar;
    public UIProgressBar mNo2Bar;
    public UIProgressBar mHPBar;
    public UILabel mSpeedLabel;
    public UILabel mCurrentTimeLabel;
    public UILabel m_LapLabel;
    public UILabel m_NOLabel;
    public UILabel m_MissileCountLabel;
    public UILabel m_FixCountLabel;

    //方向实时控制点
    public Transform mSteerSprite;
    //方向控制中心
    public Transform mSteerCenter;
    //方向控制半径
    public float mSteerRadius;
    //方向控制系数
    public float mSteerControl = 25;
    //方向控制实际数
    public float mSteerAngleCount;

    //当前游戏场景
    private GameSceneMainGame m_GameSceneMainGame;
    //当前车辆控制器
    private GameCarPlayer mCar;
    public GameObject m_GameOverEffect;

    private bool mIsPressRight = true;

    //当前方向盘控制值.
    private float mCurrentRightValue;
    private float mSteerAngleFactor;
    //方向控制范围
    public Transform mWorldCenterDownTransform;
    public Transform mWorldCenterUPTransform;
    private Vector3 mWorldCenter;
    public Transform mTouchTransform;
    private float mWorldRadius;
    private float mWorldLength;
    private bool mIsReleaseRight = true;
    [HideInInspector]
    public float mSteerMoveAngle = 67.84f;
    /// <summary>
    /// Starts at 1, so slider values map unscaled until the first drag; it keeps the last drag's
    /// value after release, and Update still uses it to place the knob.
    /// </summary>
    private float mSteerLengthFactor = 1.0f;
    private float mSteerRadiusFactor;
    private Camera mCurrentCamera;
    void Start()
    {
        mSteerAngleFactor = mSteerAngleCount / mSteerControl;
        mCurrentCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        // World distance from knob to centre as laid out in the scene; touch distances are clamped
        // to it.
        mWorldRadius = (mSteerSprite.transform.position - mSteerCenter.position).magnitude;
        mWorldLength = (mWorldCenterDownTransform.position - mWorldCenterUPTransform.position).magnitude;
        LogManager.Log(mWorldRadius);
    }

    /// <summary>
    /// The same keys are removed in OnDisable, so a disabled HUD reacts to no fight or network
    /// events.
    /// </summary>
    void OnEnable()
    {
        //界面开始显示.
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, OnHandleListenLevelInitStart);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitMainCharacter);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_NPC, OnListenInitNPC);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnHandleShowStartUI);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleDisconnect);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReloginFinish);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, OnHandleListenLevelInitStart);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitMainCharacter);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_NPC, OnListenInitNPC);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnHandleShowStartUI);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleDisconnect);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReloginFinish);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }

    private object OnHandleListenLevelInitStart(object pSender)
    {
        // Hides the panel and blocks touch until the game-start event fades it back in.
        gameObject.GetComponent<UIPanel>().alpha = 0;
        SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_NOT_TOUCH,"UIMainGame");
        return null;
    }

    private object OnListenInitMainCharacter(object pSender)
    {
        // A first spawn and a switch of main character both land here, so mCar follows the latest
        // car sent.
        mCar = (GameCarPlayer)pSender;
        m_GameSceneMainGame = GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame;
        return null;
    }

    private object OnListenInitNPC(object arg)
    {
        return null;
    }

    object OnHandleShowStartUI(object pSender)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_TOUCH, "UIMainGame");
        GetComponent<TweenAlpha>().Play(true);
        // Clears steering from before the start so Update begins by easing the wheel to centre.
        OnReleaseRightArrow();
        return null;
    }

    object OnHandleDisconnect(object arg)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP);
        return null;
    }

    object OnHandleReloginFinish(object arg)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE);
        return null;
    }

    private object OnListenGameOver(object pSender)
    {
        GetComponent<TweenAlpha>().Play(false);
        SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_NOT_TOUCH, "UIMainGame");
        // The end event follows 2.8 seconds later, while the fade-out and game-over effect play.
        StartCoroutine(WaitForEndUI());
        m_GameOverEffect.SetActive(true);
        return null;
    }

    IEnumerator WaitForEndUI()
    {
        yield return new WaitForSeconds(2.8f);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END);
    }

    float GetRealSliderValue(float TargetValue)
    { 
        // Maps the slider's 0..1 to -0.5..0.5 and scales by the last drag's factor; value 1.0 with
        // factor 0.896 gives 0.448.
        return (TargetValue - 0.5f) * mSteerLengthFactor;
    }

    void InitClickRadius()
    {
        mTouchTransform.position = UICamera.lastWorldPosition;
        mTouchTransform.position = new Vector3(mTouchTransform.position.x, mTouchTransform.position.y, mSteerCenter.position.z);
        float mCurrentDistance = Mathf.Clamp((mTouchTransform.position - mSteerCenter.position).magnitude, 0.0f, mWorldRadius);
        // The knob radius is the touch's share of mWorldRadius times mSteerRadius; a touch at half
        // the world radius gives half of mSteerRadius.
        mSteerRadiusFactor = (mCurrentDistance / mWorldRadius) * mSteerRadius;
    }

    void UpdateSteerLength()
    {
        mTouchTransform.position = UICamera.lastWorldPosition;
        mTouchTransform.position = new Vector3(mTouchTransform.position.x, mTouchTransform.position.y, mSteerCenter.position.z);
        float mCurrentDistance = Mathf.Clamp((mTouchTransform.position - mSteerCenter.position).magnitude, 0.0f, mWorldRadius);
        // Dividing degrees by 2·Rad2Deg gives half the sweep in radians, so the divisor is the
        // chord of a mSteerMoveAngle arc at the touch distance; at 67.84 degrees and distance 1,
        // sin(33.92°)≈0.558, chord ≈1.116, and a range length of 1 gives factor ≈0.896.
        mSteerLengthFactor = mWorldLength / (2 * mCurrentDistance * Mathf.Sin(mSteerMoveAngle / (2.0f * Mathf.Rad2Deg)));
    } 

    public void OnClickRightArrow()
    {
        mIsReleaseRight = false;
        mSteerSprite.GetComponent<TweenAlpha>().Play(true);
        mIsPressRight = true;
        InitClickRadius();
    }

    public void OnPressRightArrow()
    {
        UpdateSteerLength();
        // The factor is recomputed on every press callback, so a touch nearer the centre steers
        // harder for the same slider value.
        mCurrentRightValue = GetRealSliderValue(mRightControlBar.value);
    }

    public void OnReleaseRightArrow()
    {
        mIsReleaseRight = true;
        mSteerSprite.GetComponent<TweenAlpha>().Play(false);
        mCurrentRightValue = 0.0f;
    }

    public void OnClickSpace()
    {
        if (mCar == null)
            return;
        mCar.StartBreak();
    }

    public void OnReleaseSpace()
    {
        if (mCar == null)
            return;
        mCar.EndBreak();
    }

    public void OnClickMissile()
    {
        mCar.ShootMissile();
    }

    public void OnClickFix()
    {
    }

    public void OnPressNo2()
    {
        if (mCar == null)
            return;
        //氮气
        mCar.StartNo2();
    }

    public void OnReleaseNo2()
    {
    }

    public void OnClickStopGame()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGameStop");
    }

    void Update()
    {
        if (mCar == null)
            return;
        //根据mCurrentRightValue来进行方向控制.
        if (!mIsReleaseRight && Mathf.Abs(mCurrentRightValue) > 0.001f)
        {
            // Values within 0.001 of zero are skipped; otherwise 0.448 with mSteerControl 25 gives
            // -22.4 times the car's drift factor.
            mCar.SetWheelAngle(-mCurrentRightValue * mSteerControl * mCar.mDriftSteerSensitiveFactor * 2.0f); 
        }

        if (mIsReleaseRight)
        {
            // Eases the wheel toward zero by deltaTime times the car's return speed, then writes
            // the inverse mapping back to the slider: angle -25 with mSteerControl 25 gives 1.0,
            // angle 0 gives 0.5.
            float OldRotateValue = Mathf.Lerp(mCar.mWheelAngle, 0.0f, Time.deltaTime * mCar.mSubWheelAngleSpeed);
            mCar.SetWheelAngle(OldRotateValue);
            mRightControlBar.value = -(OldRotateValue / (mSteerControl * 2.0f)) + 0.5f;
        }

        // Knob angle is 135 degrees plus 2.6 per unit of scaled steering: a centred slider sits at
        // 135, a value of 0.5 with mSteerControl 25 adds 65 for 200. Before the first click the
        // radius factor is zero and the knob stays on the centre.
        mSteerSprite.transform.localPosition = mSteerCenter.localPosition  + new Vector3(Mathf.Cos((GetRealSliderValue(mRightControlBar.value) * mSteerControl * 2 * 2.6f + 135.0f) / Mathf.Rad2Deg) * mSteerRadiusFactor,
                Mathf.Sin((GetRealSliderValue(mRightControlBar.value) * mSteerControl * 2 * 2.6f + 135.0f) / Mathf.Rad2Deg) * mSteerRadiusFactor, 0.0f);

        //单圈计时在这里...
        if (GameSceneManager.Singleton().mCurrentLevel.m_MainType == 2)
        {
            // Main type 2 shows time left rounded to two decimals; other types pass elapsed
            // hundredths, so 12.345 seconds becomes 1234.
            mCurrentTimeLabel.text = ((float)decimal.Round((decimal)(mCar.mCurrentLimitTimer - mCar.mCurrentMoveTime), 2)).ToString();
        }
        else
        {
            mCurrentTimeLabel.text = OtherTool.intToDataTimeStr((int)(mCar.mCurrentMoveTime * 100));

        }
        // Adds one before truncating, so 0 reads 1 and 3.7 reads 4.
        mSpeedLabel.text = ((int)(mCar.mCurrenMoveSpeed + 1)).ToString();

        mNo2Bar.value = (float)mCar.mNo2Value / mCar.mParameter.GetNo2MaxValue();
        mHPBar.value = mCar.mHP / mCar.mParameter.mMaxHP;


        if (mCar != null)
        {
            m_LapLabel.text = (mCar.GetCurrentLap() + 1).ToString();
            m_NOLabel.text = mCar.mCurrentRankNumber.ToString();
        }


        // Keyboard input reuses the button handlers: space holds the brake, left shift starts
        // nitro.
        if (Input.GetKeyDown("space"))
        { 
            OnClickSpace();
        }
        else if (Input.GetKeyUp("space"))
        {
            OnReleaseSpace();
        }
        if(Input.GetKeyDown(KeyCode.LeftShift))
        {
            OnPressNo2();
        }
    }
    void OnDrawGizmos()
    {
        // Draws the steering radius, scaled by the HUD's x scale, around the centre in the editor.
        Gizmos.DrawWireSphere(mSteerCenter.position, transform.lossyScale.x * mSteerRadius);
    } 
}
