/*
 * Drives the tutorial hint panel: title labels with their alpha and scale tweens, and a dialogue
 * line typed out by a TypewriterEffect. SetGrilSaid stores the text, wait time and callback. When
 * the typewriter-finish event arrives, or at once if IsSaid is false, it starts a frame-counted
 * timer and shows the next icon, but only while the show-greenhand event flag is on. When that
 * timer expires, or the next button is pressed, ClickNextButton puts the full text in the label
 * and runs the stored callback. Game stop and continue events show and hide the next button.
 */
using UnityEngine;
using static GameEvent;

public class UIMainGame_GreenHand_Hint : UIBase
{
    /// <summary>
    /// 控制提示继续的箭头
    /// </summary>
    public GameObject m_NextStepIcon;

    #region 标题提示UI
    //主标题
    public TweenAlpha m_TitleGameObject;

    public TweenAlpha m_TxtGameObject;

    //标题文字
    public UILabel m_TargetLabel;
    #endregion

    #region 游戏提示UI
    //小游戏标题
    public UILabel m_GameTargetLabel;

    //整体面板透明动画
    public TweenAlpha m_GameAlphaTween;

    //标题大小动画
    public TweenScale m_TweenScale;
    #endregion

    #region 氮气教学游戏提示UI
    //提示是否显示
    bool mIsShowGreenHand;
    #endregion

    /// <summary>
    /// 继续按钮
    /// </summary>
	public GameObject m_NextButton;

    /// <summary>
    /// 女生对话文字
    /// </summary>
    public UILabel m_GrilLabel;

    /// <summary>
    /// Runs on every successful ClickNextButton; it is replaced only by the next SetGrilSaid.
    /// </summary>
    GreenHandCallBack m_CallBack;

    /// <summary>
    /// Seconds passed to SetGrilSaid; copied into mWaitTimer when typing finishes.
    /// </summary>
    float m_WaitTime;

    void OnEnable()
    {
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);

        RegistEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND, OnHandleShowGreenHand);
        RegistEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND, OnHandleHideGreenHand);
        RegistEvent(UIEvent.EVENT_UI_TYPEWRITER_FINISH, OnHandleTypeWriterFinish);
    }

    void OnDisable()
    {
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);

        UnRegistEvent(GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND, OnHandleShowGreenHand);
        UnRegistEvent(GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND, OnHandleHideGreenHand);
        UnRegistEvent(UIEvent.EVENT_UI_TYPEWRITER_FINISH, OnHandleTypeWriterFinish);
    }

    void Start()
    {
        // 2 hides the text tween object and leaves the game title untouched.
        SetIsShowTitle(2);
    }

    /// <summary>
    /// Countdown for auto-advance; any value at or below zero means no countdown is running.
    /// </summary>
    protected float mWaitTimer = -1;

    #region 监听事件处理
    object OnListenGameStop(object pSender)
    {
        m_NextButton.SetActive(true);

        return null;
    }

    object OnListenGameContinue(object pSender)
    {
        m_NextButton.SetActive(false);

        return null;
    }
    #endregion

    //显示隐藏小标题
    #region 对外接口
    /// <summary>
    /// 设置是否显示标题
    /// </summary>
    /// <param name="IsShow"></param>
    public void SetIsShowTitle(int IsShow)
    {
        // Any value other than 2 also hides the game title. 0 shows the text object, 1 leaves it
        // as it is, and every other value hides it.
        if (IsShow != 2)
        {
            SetIsShowGameTitle(false);
        }

        if(IsShow == 1)
        {
        }
        else if(IsShow == 0)
        {
            m_TxtGameObject.gameObject.SetActive(true);
        }
        else
        {
            m_TxtGameObject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置是否显示游戏主标题
    /// </summary>
    /// <param name="IsShow"></param>
    public void SetIsShowGameTitle(bool IsShow)
    {
        if(IsShow == true)
        {
            // SetIsShowTitle(2) never calls back into this method, so the two methods cannot
            // recurse.
            SetIsShowTitle(2);
        }

        if (m_GameAlphaTween == null)
            return;

        if (IsShow)
        {
            m_GameAlphaTween.GetComponent<UIPanel>().alpha = 1.0f;
        }
        else
        {
            m_GameAlphaTween.GetComponent<UIPanel>().alpha = 0.0f;
        }

        // Disables the tween so it does not animate over the alpha just set.
        m_GameAlphaTween.enabled = false;
    }

    //设置标题提示文字
    public void SetTitle(string Str)
    {
        m_TargetLabel.text = Str;
    }

    /// <summary>
    /// 设置游戏提示文字
    /// </summary>
    /// <param name="Str"></param>
    public void SetGameTitle(string Str)
    {
        m_GameTargetLabel.text = Str;

        // The default gold gradient used when no colours are given.
        m_GameTargetLabel.gradientTop = new Color32(255, 253, 177, 255);
        m_GameTargetLabel.gradientBottom = new Color32(253, 182, 29, 255);
    }

    public void SetGameTitle(string Str, Color32 Form,Color32 To)
    {
        m_GameTargetLabel.text = Str;

        m_GameTargetLabel.gradientTop = Form;
        m_GameTargetLabel.gradientBottom = To;
    }

    /// <summary>
    /// 开启游戏副标题的渐变动画
    /// </summary>
    public void SetIsShowGameTitleAction(bool IsShow)
    {
        // Restarts the fade from its first frame; false leaves it reset and stopped.
        m_GameAlphaTween.ResetToBeginning();
        m_GameAlphaTween.enabled = IsShow;
    }

    public void SetIsShowTitleScaleAction()
    {
        m_TweenScale.ResetToBeginning();
        m_TweenScale.PlayForward();
    }

    /// <summary>
    /// 设置显示氮气Tip
    /// </summary>
    /// <param name="pSender"></param>
    object OnHandleShowGreenHand(object pSender)
    {
        mIsShowGreenHand = true;

        return null;
    }

    #region 提示隐藏
    object OnHandleHideGreenHand(object pSender)
    {
        mIsShowGreenHand = false;
        return null;
    }
    #endregion

    #region 下方提示
    #region 通过监听状态，延时处理的方式
    object OnHandleTypeWriterFinish(object pSender)
    {
        // Without the tutorial flag no timer or next icon starts, so only a manual next click can
        // advance.
        if (mIsShowGreenHand == false)
            return null;

        SetTimer(m_WaitTime);
        SetShowNextIcon(true);

        return null;
    }
    #endregion

    public void ShowDownHint(string Txt,Color TxtColor)
    {
    }

    #region 女生对话内容
    public void SetSaid(bool IsLeft)
    {
    }

    public void SetGrilSaid(string Txt, float SpaceTime, GreenHandCallBack CallBack, bool IsSaid = true)
    {
        m_GrilLabel.text = Txt;

        SetShowNextIcon(false);

        m_CallBack = CallBack;

        //秒为单位
        m_WaitTime = SpaceTime;

        if (IsSaid)
        {
            m_GrilLabel.GetComponent<TypewriterEffect>().enabled = true;
        }
        else
        {            
			// Skips typing and treats the line as already finished, so the timer starts at once.
			OnHandleTypeWriterFinish(null);           
        }
    }

    public void ClickNextButton()
    {
        // Presses are ignored while the typewriter component is still enabled.
        if (m_GrilLabel.GetComponent<TypewriterEffect>().enabled == true)
            return;

        // Cancels any pending countdown, so a manual click is not followed by a second callback
        // from Update.
        mWaitTimer = -1;

        m_GrilLabel.GetComponent<TypewriterEffect>().enabled = false;
       
        // Puts the typewriter's full text into the label.
        m_GrilLabel.text =  m_GrilLabel.GetComponent<TypewriterEffect>().mText;

        if(m_CallBack != null)
        {
            m_CallBack();
        }
    }

    public void SetShowNextIcon(bool IsShow)
    {
        m_NextStepIcon.gameObject.SetActive(IsShow);
    }

    #region 延时方法
    protected void SetTimer(float WaitTime)
    {
        mWaitTimer = WaitTime;
    }

    protected virtual void Update()
    {
        if (mWaitTimer <= 0)
            return;

        // Counts a fixed step per frame rather than elapsed time. A wait of 1.0 expires on the
        // 31st frame, since 30 steps leave about 0.001.
        mWaitTimer -= 0.0333f;

        if(mWaitTimer <= 0)
        {
            ClickNextButton();
        }
    }
    #endregion
    #endregion

    #endregion

    #endregion
}
