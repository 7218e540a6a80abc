/*
 * Drives the in-race HUD for a player car: it listens for level, character, network and game-over
 * events, turns touch, tilt and keyboard input into steering, brake, nitro, missile and repair
 * commands on the cached GameCarPlayer, and refreshes speed, time, HP, lap, gold, rank and nitro
 * widgets every frame. The car and the current GameSceneMainGame are cached when a main-character
 * event arrives, and Update does nothing until then. Steering has two modes chosen by a stored
 * control setting: tilt steering, or an on-screen slider whose offset from 0.5 is held in
 * mCurrentRightValue. Touch input is switched off during level load and after game over, and
 * switched back on by the game-start event or by the pursue-failure coroutine.
 */
using UnityEngine;
using System.Collections;
using static GameEvent;
using System.Collections.Generic;

public class UIMainGame_B : UIBase
{
    public UISlider mRightControlBar;
    public UILabel mSpeedLabel;
    public UILabel mCurrentRankLabel;
    public UILabel mCurrentMoveLabel;
    public UILabel m_MissileCountLabel;
    public UILabel m_FixCountLabel;

    public GameObject m_MissileButton;
    public GameObject m_FixButton;

    public TweenAlpha[] mAlphaList;
    public Transform mSteerCenter;
    public GameObject mTouchBackground;
    /// <summary>
    /// Steering scale: the wheel angle set from tilt or slider spans about ±mSteerControl times the
    /// car's drift sensitivity, and the slider maps back through mSteerControl * 2.
    /// </summary>
    public float mSteerControl = 25;
    protected GameSceneMainGame m_GameSceneMainGame;
    protected GameCarPlayer mCar;

    public TweenScale m_SwitchControlBtnScale;
    public TweenRotation m_SwitchControlBtnRotation;

    public Game_Finish_Effect m_GameOverEffect_Career;
    public GameObject m_PursueGameOverEffect;

    /// <summary>
    /// Steering slider offset from centre from GetRealSliderValue, in -0.5..0.5; Update only acts
    /// on it while the slider is held and its magnitude is above 0.001.
    /// </summary>
    protected float mCurrentRightValue;

    public UIMainGame_Component_HP mHPComponent;
    public UIMainGame_Component_No2 mNo2Component;
    public UIMainGame_Component_Speed mSpeedComponent;
    public UIMainGame_Component_Lap mLapComponent;
    public UIMainGame_Component_Gold mGoldComponent;
    public UIMainGame_Component_Time mTimeComponent;
    public UIMainGame_Component_PVP_LoseTime mPVPLoseTime;

    public UISprite m_SpaceButtonImage;
    public UIMainGame_PreContinue m_UIPreContinue;

    public UIPanel m_MainPanel;
    public TweenAlpha m_ShowAction;
    private UIMainGame_Component_Control mSwitchControl;
    [HideInInspector]
    public UIMainGame_SubInfo mSubInfo;
    private GameCarTank m_CacheBoss;

    /// <summary>
    /// Set when a slider press starts off the touch background; while set, presses keep the slider
    /// centred.
    /// </summary>
    protected bool IsLock;
    
    protected bool mIsPressRight = true;
    protected bool mIsReleaseRight = true;
    /// <summary>
    /// Gates the rank label in Update; when false the label is cleared.
    /// </summary>
    protected bool mIsEnableShowNO = true;

    public UIAnchor mSteerPos;
    public UIAnchor mButtonPos;
    public Transform mBreakPos;
    public Transform mNo2Pos;

    public UISprite mArrowButtonSprite;
    private bool mIsEnableArrow;

    /// <summary>
    /// True for control modes 0 and 1, where Update steers from Input.acceleration instead of the
    /// slider.
    /// </summary>
    private bool mIsRunAcceleration;

    private Counter BreakCounter = new Counter();
    /// <summary>
    /// Multiplies the accelerometer x before clamping to ±1, so a tilt of about 0.67 already gives
    /// full lock.
    /// </summary>
    public float GravityAccFactor = 1.5f;

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
    }

    protected virtual void Start()
    {
        // Puts the touch background on the layer CheckIsRaycast tests, so slider presses are only
        // accepted over it.
        mTouchBackground.layer = LayerMask.NameToLayer("SceneMainUI");
        mSwitchControl = this.gameObject.GetComponent<UIMainGame_Component_Control>();

        InitArrow();

        InitSwitchControlEffect();

        if (GlobalConst.IsDebugResult)
        {
            this.gameObject.AddComponent<GUI_Debug_CarPhysical>();
        }

        // Applies the stored control mode at startup; a negative stored value is treated as mode
        // 0.
        OnHandleSwitchControl(GlobalValueManager.GetIsEnableOtherControl()<0?0:GlobalValueManager.GetIsEnableOtherControl());
        // Screen height divided by the reported DPI; above 5 the HUD shrinks, e.g. 8 gives scale 1
        // - 0.3 = 0.7, and 12 or more is clamped to the minimum 0.6.
        float dpi = Screen.height / OtherTool.GetScreenDpi();
        if (dpi > 5)
        {
            this.transform.localScale = (1f - Mathf.Clamp((dpi - 5)/10f,0,0.4f)) * Vector3.one;
        }
    }

    protected virtual void OnEnable()
    {
        // Each registration here has a matching removal in OnDisable; a handler added to one list
        // needs the same entry in the other.
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, OnHandleListenLevelInitStart);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitMainCharacter);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_NPC, OnListenInitNPC);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, OnListenInitBoss);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnHandleShowStartUI);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleDisconnect);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReloginFinish);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END, OnHandleListenGameEnd);
        RegistEvent(GameEvent.UIEvent.EVENT_UI_SHOW_GAME_PRE_CONTINUE, OnHandleShowGamePreContinue);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_CONTROL, OnHandleSwitchControl);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_ARROW, OnHandEnableArrow);
    }

    protected virtual void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, OnHandleListenLevelInitStart);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, OnListenInitMainCharacter);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, OnListenInitMainCharacter);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_NPC, OnListenInitNPC);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, OnListenInitBoss);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnHandleShowStartUI);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_DISCONNECT, OnHandleDisconnect);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReloginFinish);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_END, OnHandleListenGameEnd);
        UnRegistEvent(GameEvent.UIEvent.EVENT_UI_SHOW_GAME_PRE_CONTINUE, OnHandleShowGamePreContinue);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_CONTROL, OnHandleSwitchControl);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_ENABLE_ARROW, OnHandEnableArrow);
    }

    public virtual void ClickShowControl()
    {
        // Ignored while the game is slowed or paused below half speed.
        if (Time.timeScale < 0.5f) return;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGameSetting");
        GlobalValueManager.SetIsClickControl(true);

        if (m_SwitchControlBtnScale != null)
        {
            // Stops the attention tween started by InitSwitchControlEffect, since the player has
            // now found the control button.
            m_SwitchControlBtnScale.Play(false);
            m_SwitchControlBtnRotation.Play(false);
        }
    }

    /// <summary>
    /// Maps a control mode to tilt or touch steering: 0 and 1 use tilt, 2 and 3 show the on-screen
    /// control, and the second flag passed on differs within each pair. Values outside 0..3 change
    /// nothing here, but any non-negative value is still stored.
    /// </summary>
    object OnHandleSwitchControl(object pSender)
    {
        switch ((int)pSender)
        {
            case 0:
                mIsRunAcceleration = true;
                mSwitchControl.SetIsShowControl(false, false);
                break;
            case 1:
                mIsRunAcceleration = true;
                mSwitchControl.SetIsShowControl(false, true);
                break;
            case 2:
                mIsRunAcceleration = false;
                mSwitchControl.SetIsShowControl(true, false);
                break;
            case 3:
                mIsRunAcceleration = false;
                mSwitchControl.SetIsShowControl(true, true);
                break;
        }

        if ((int)pSender >= 0)
        {
            GlobalValueManager.SetIsEnableOtherControl((int)pSender);
        }
        return null;
    }

    object OnHandleShowGamePreContinue(object pSender)
    {
        // -1 hides the pre-continue prompt; any other value shows it with that number on its
        // label.
        int TargetValue = (int)pSender;
        if (TargetValue != -1)
        {
            m_UIPreContinue.gameObject.SetActive(true);
            m_UIPreContinue.SetLabelTime(TargetValue);
        }
        else
        {
            m_UIPreContinue.gameObject.SetActive(false);
        }
        return null;
    }

    object OnHandleListenLevelInitStart(object pSender)
    {
        // The HUD stays invisible and untouchable during level load; OnHandleShowStartUI undoes
        // both.
        m_MainPanel.alpha = 0f;

        SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_NOT_TOUCH, this.gameObject.name);

        return null;
    }

    object OnHandleListenInitLevelFinish(object pSender)
    {
        // Uses the scene, boss and car cached by the main-character and boss handlers; if those
        // events have not arrived, null values are passed on.
        mSubInfo = this.gameObject.GetComponentInChildren<UIMainGame_SubInfo>() as UIMainGame_SubInfo;
        if (mSubInfo != null)
        {
            mSubInfo.SetShowSunInfo((EGameMainType)m_GameSceneMainGame.m_MainType, (EGameRuleType)m_GameSceneMainGame.m_SubType,m_CacheBoss,mCar, m_GameSceneMainGame.m_maxDistance);
        }

        return null;
    }

    /// <summary>
    /// Handles both the initial and the switched main character, so every cached reference and
    /// button state is rebuilt from the new car.
    /// </summary>
    object OnListenInitMainCharacter(object pSender)
    {
        Debug.Log(mIsEnableArrow);

        mCar = (GameCarPlayer)pSender;
        mCar.SetIsEnableSteerArrow(mIsEnableArrow);
        m_GameSceneMainGame = GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame;

        if (mGoldComponent != null)
        {
            mGoldComponent.InitWithComponent(m_GameSceneMainGame.m_MainType, m_GameSceneMainGame.m_SubType);
        }

        // Missile and repair buttons are hidden when the car carries none; their count labels are
        // still set.
        if (mCar.GetMissileCount() <= 0)
        {
            m_MissileButton.SetActive(false);
        }

        if (mCar.GetFixCount() <= 0)
        {
            m_FixButton.SetActive(false);
        }

        m_MissileCountLabel.text = "x" + mCar.GetMissileCount();
        m_FixCountLabel.text = "x" + mCar.GetFixCount();

        mLapComponent.InitWithLapCount((int)mCar.mCurrentLimitLap);

        // The extra hint screen is only requested in career mode and only when the car enables
        // hint UI.
        if(mCar.GetIsEnableHintUI())
        {
            if ((EGameMainType)m_GameSceneMainGame.m_MainType == EGameMainType.GAME_CAREER)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_Gril_Remind");
            }
        }
        return null;
    }

    object OnListenInitBoss(object arg)
    {
        m_CacheBoss = (GameCarTank)arg;
        return null;
    }

    object OnListenInitNPC(object arg)
    {
        return null;
    }

    object OnHandleShowStartUI(object pSender)
    {
        // Re-enables touch disabled at level start and fades the HUD in.
        SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_TOUCH, this.gameObject.name);
        m_ShowAction.Play(true);
        return null;
    }

    private void InitSwitchControlEffect()
    {
        if (!GlobalValueManager.GetIsClickControl() && m_SwitchControlBtnScale != null)
        {
            m_SwitchControlBtnScale.Play(true);
            m_SwitchControlBtnRotation.Play(true);
        }
    }

    object OnHandleShartShowNO(object pSender)
    {
        mIsEnableShowNO = true;
        return null;
    }

    object OnHandleDisconnect(object arg)
    {
        LogManager.Log("OnHandleDisconnect:B");
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, null);
        return null;
    }

    /// <summary>
    /// Resumes the game after relogin unless the stop menu is open, so a player who paused stays
    /// paused.
    /// </summary>
    object OnHandleReloginFinish(object arg)
    {
        if (UIManager.Singleton().GetCurrentUIWithName("UIMainGameStop") == null)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
        }
        return null;
    }

    object OnListenGameOver(object pSender)
    {
        // In pursue modes a false argument shows the pursue-failure effect; every other case goes
        // to the end-of-race flow. Both branches fade the HUD and block touch first.
        if (((EGameMainType)m_GameSceneMainGame.m_MainType == EGameMainType.GAME_PURSUE
            || (EGameMainType)m_GameSceneMainGame.m_MainType == EGameMainType.GAME_PURSUE_PVP)
            && !(bool)pSender)
        {
            m_ShowAction.Play(false);
            SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_NOT_TOUCH, this.gameObject.name);
            StartCoroutine(WaitForShowPursueFailed());
        }
        else
        {
            m_ShowAction.Play(false);
            SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_NOT_TOUCH, this.gameObject.name);

            StartCoroutine(WaitForEndUI());
        }
        return null;
    }

    object OnHandleListenGameEnd(object pSender)
    {
        return null;
    }

    /// <summary>
    /// After two seconds shows the failure effect and unblocks touch so that effect can be used.
    /// </summary>
    IEnumerator WaitForShowPursueFailed()
    {
        yield return new WaitForSeconds(2f);
        m_PursueGameOverEffect.SetActive(true);
        SendEvent(GameEvent.UIEvent.EVENT_UI_COULD_TOUCH, this.gameObject.name);
    }

    /// <summary>
    /// After two seconds hands over to the end screen via the pre-end event; touch stays blocked.
    /// </summary>
    IEnumerator WaitForEndUI()
    {
        yield return new WaitForSeconds(2f);

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_PRE_END, null);
    }
    /// <summary>
    /// Turns a slider value into a signed offset from centre: 0.5 gives 0, 0.8 gives -0.3, and 1
    /// gives -0.5.
    /// </summary>
    protected float GetRealSliderValue(float TargetValue)
    {
        return 0.5f - TargetValue;
    }

    private void UpdateSteerLength()
    {
    }

    private void ShowAlphaAction(bool IsShow)
    {
        for (int i = 0; i < mAlphaList.Length; ++i)
        {
            // Tweens are played in reverse to show and forward to hide.
            mAlphaList[i].Play(!IsShow);
        }
    }

    /// <summary>
    /// A press that misses the touch background locks the slider; a hit recentres the slider, moves
    /// the steering knob to the touch height and marks the slider as held.
    /// </summary>
    public void OnClickRightArrow()
    {
        if (!CheckIsRaycast())
        {
            IsLock = true;
        }
        else
        {
            IsLock = false;
            mRightControlBar.value = 0.5f;
            mSteerCenter.position = new Vector3(mSteerCenter.position.x, UICamera.lastWorldPosition.y, UICamera.lastWorldPosition.z);
            mIsReleaseRight = false;
            mIsPressRight = true;
        }
    }

    public void OnPressRightArrow()
    {
        if (IsLock)
        {
            mRightControlBar.value = 0.5f;
            // While locked the offset is forced to 0, so Update does not steer from the slider.
            mCurrentRightValue = GetRealSliderValue(mRightControlBar.value);
        }
        else
        {
            UpdateSteerLength();
            mCurrentRightValue = GetRealSliderValue(mRightControlBar.value);
        }
    }

    public void OnReleaseRightArrow()
    {
        if (IsLock)
        {
            mRightControlBar.value = 0.5f;
            IsLock = false;
        }
        mIsReleaseRight = true;
        // Zeroing the offset plus mIsReleaseRight lets Update ease the wheel back to centre.
        mCurrentRightValue = 0;
    }

    public void ShowSteer()
    {
        mSteerCenter.position = UICamera.lastWorldPosition;
    }

    public virtual void OnClickSpace()
    {
        // Player actions are ignored until a car exists and while the AI drives it.
        if (mCar == null || mCar != null && mCar.mIsControlByAI) return;
        mCar.StartBreak();
    }

    public void OnReleaseSpace()
    {
        if (mCar == null || mCar != null && mCar.mIsControlByAI) return;
        mCar.EndBreak();
    }

    public void OnClickMissile()
    {
        if (mCar == null || mCar != null && mCar.mIsControlByAI) return;
        mCar.ShootMissile();

        // The button disappears once the last missile is fired; the label is updated either way.
        if (mCar.GetMissileCount() <= 0)
        {
            m_MissileButton.SetActive(false);
        }

        m_MissileCountLabel.text = "x" + mCar.GetMissileCount();
    }

    public void OnClickFix()
    {
        if (mCar == null || mCar != null && mCar.mIsControlByAI) return;
        mCar.UseFix();

        if (mCar.GetFixCount() <= 0)
        {
            m_FixButton.SetActive(false);
        }

        m_FixCountLabel.text = "x" + mCar.GetFixCount();
    }

    public virtual void OnPressNo2()
    {
        if (mCar == null || mCar != null && mCar.mIsControlByAI) return;
        mCar.StartNo2();
    }

    public void OnReleaseNo2()
    {
    }

    public virtual void OnClickStopGame()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGameStop");
    }

    protected virtual void Update()
    {
        // Nothing updates until a main-character event has cached the car.
        if(mCar == null) return;

        if (mIsRunAcceleration && !mCar.mIsControlByAI)
        {
            // Tilt steering, e.g. acceleration.x 0.4 * 1.5 = 0.6, times 25 gives 15 times the
            // drift factor; the slider then shows angle/50 + 0.5.
            mCar.SetWheelAngle(((Mathf.Clamp(Input.acceleration.x * GravityAccFactor, -1f, 1f)) * mSteerControl * mCar.mDriftSteerSensitiveFactor));
            mRightControlBar.value = (mCar.mWheelAngle) / (mSteerControl * 2) + 0.5f;
        }
        else if (!mIsReleaseRight && !mCar.mIsControlByAI && Mathf.Abs(mCurrentRightValue) > 0.001f)
        {
            // Slider steering: offset -0.3 gives 0.3 * 25 * 2 = 15 times the drift factor, so the
            // full slider reaches 25.
            mCar.SetWheelAngle(-mCurrentRightValue * mSteerControl * mCar.mDriftSteerSensitiveFactor * 2f);
        }
        
        // With the slider released in touch mode, the wheel eases to zero each frame by a Lerp
        // factor of deltaTime times the car's return speed, e.g. 0.02 * 5 moves 20 to 18;
        // AI-driven cars only have their angle mirrored on the slider.
        if(mIsReleaseRight && !mIsRunAcceleration)
        {
            if(!mCar.mIsControlByAI)
            {
                if(mCar.mWheelAngle != 0.0f)
                {
                    float AbsWheelAngle = Mathf.Lerp(mCar.mWheelAngle, 0,Time.deltaTime*mCar.mSubWheelAngleSpeed);
                    mCar.SetWheelAngle(AbsWheelAngle);
                    mRightControlBar.value = -(AbsWheelAngle /(mSteerControl * 2)) + 0.5f;
                }
            }
            else { 
                mRightControlBar.value = (mCar.mWheelAngle) / (mSteerControl * 2) + 0.5f;
            }
        }

        mTimeComponent.SetTime(mCar.mCurrentMoveTime, mCar.mCurrentLimitTimer, m_GameSceneMainGame.m_MainType, m_GameSceneMainGame.m_SubType);
        mSpeedLabel.text = ((int)mCar.mCurrenMoveSpeed).ToString() ;

        mSpeedComponent.SetSpeed(mCar.mCurrenMoveSpeed, mCar.GetNo2MaxSpeed(3), mCar.GetNo2MaxSpeed(3), mCar.GetNo2Level());

        if (mHPComponent.gameObject.activeInHierarchy)
        {
            mHPComponent.SetHP(mCar.mHP, mCar.mParameter.GetMaxHP());
        }

        if (mLapComponent.gameObject.activeInHierarchy)
        {
            mLapComponent.SetRankValue(mCar.GetAllDistance(), PathCrossManager.Singleton().DistanceByLap((int)mCar.mCurrentLimitLap));
        }

        if (mCurrentMoveLabel.gameObject.activeInHierarchy)
        {
            // Distance is shown in kilometres rounded to two decimals, e.g. 2567 m shows 2.57.
            mCurrentMoveLabel.text = "行驶 " + ((float)(decimal.Round((decimal)(mCar.mCurrentMoveDistance/1000.0f),2))).ToString() + "km" ;
        }
        
        if (mGoldComponent != null && mGoldComponent.gameObject.activeInHierarchy)
        {
            mGoldComponent.SetGold((uint)mCar.mCurrentGold);
        }

        // The label is only cleared when not already empty, so hiding the rank writes text once
        // rather than every frame.
        if ((mIsEnableShowNO && mCurrentRankLabel.gameObject.activeInHierarchy))
        {
            mCurrentRankLabel.text = OtherTool.ConvertNumberToRankString(mCar.mCurrentRankNumber) + "名/" + OtherTool.ConvertNumberToRankString(m_GameSceneMainGame.m_GameCarList.Count);
        }
        else if (mCurrentRankLabel.text != string.Empty)
        {
                mCurrentRankLabel.text = string.Empty;
        }

        mNo2Component.SetNo2Fill(mCar.mWheelAngle, mCar.GetNo2ShootCount(), mCar.GetNo2Level(),mCar.GetIsEnableNextNo2(),(float)mCar.mNo2Value, mCar.mParameter.GetNo2MaxValue());
        // Maps the nitro time percent 0..1 onto 0.33..1.0 for display.
        mNo2Component.SetNo2Time(mCar.GetNo2TimePercent()*0.67f + 0.33f);

        // Space and Left Shift are routed through the same handlers as the buttons, so the car and
        // AI checks apply to keyboard input too.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            OnClickSpace();
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            OnReleaseSpace();
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            OnPressNo2();
        }
    }

    /// <summary>
    /// True only when the last touch ray from the HUD camera hits a collider on the SceneMainUI
    /// layer, which Start assigned to the touch background.
    /// </summary>
    protected bool CheckIsRaycast()
    {
        Camera MainUICamera = NGUITools.FindCameraForLayer(this.gameObject.layer);

        Vector3 Target = UICamera.lastTouchPosition;

        Ray TargetRay = MainUICamera.ScreenPointToRay(Target);

        RaycastHit RaycastResult;

        if (Physics.Raycast(TargetRay, out RaycastResult, float.PositiveInfinity, 1 << LayerMask.NameToLayer("SceneMainUI")))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Mirrors the control layout: swaps anchor sides, flips the steering widget horizontally and
    /// negates the X of the brake and nitro positions; calling it again flips scale and positions
    /// back but leaves the anchor sides as set.
    /// </summary>
    public void SetRevertControlPos()
    {
        mSteerPos.side = UIAnchor.Side.BottomLeft;
        mSteerPos.transform.localScale = new Vector3(-mSteerPos.transform.localScale.x, mSteerPos.transform.localScale.y, mSteerPos.transform.localScale.z);
        mButtonPos.side = UIAnchor.Side.BottomRight;
        mBreakPos.localPosition = new Vector3(-mBreakPos.localPosition.x, mBreakPos.localPosition.y, mBreakPos.localPosition.z);
        mNo2Pos.localPosition = new Vector3(-mNo2Pos.localPosition.x, mNo2Pos.localPosition.y, mNo2Pos.localPosition.z);
    }

    /// <summary>
    /// Loads the saved arrow setting; OnListenInitMainCharacter later applies it to the car.
    /// </summary>
    private void InitArrow()
    {
        mIsEnableArrow = GlobalValueManager.GetIsEnableArrow();
    }

    /// <summary>
    /// Toggles the steering arrow, swaps the button sprite to match, applies the setting to the car
    /// and saves it.
    /// </summary>
    public void ClickArrowButton()
    {
        if (mArrowButtonSprite == null) return;

        mIsEnableArrow = !mIsEnableArrow;
        if (mIsEnableArrow)
        {
            mArrowButtonSprite.spriteName = "UIMainGame_Button_Forward_On";
        }
        else
        {
            mArrowButtonSprite.spriteName = "UIMainGame_Button_Forward_Off";
        }

        mCar.SetIsEnableSteerArrow(mIsEnableArrow);

        GlobalValueManager.SetIsEnableArrow(mIsEnableArrow);
    }

    /// <summary>
    /// Applies and saves an arrow setting sent by event, without changing the button sprite.
    /// </summary>
    object OnHandEnableArrow(object IsEnableArrow)
    {
        mCar.SetIsEnableSteerArrow((bool)IsEnableArrow);

        GlobalValueManager.SetIsEnableArrow((bool)IsEnableArrow);

        return null;
    }
}
