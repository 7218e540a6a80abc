/*
 * Shows a career hint from the companion character when the remind event arrives. It pauses the
 * game, types out the text and plays the audio for that hint type. When OK is pressed, it resumes
 * the game and reports whether "never show" was ticked. The event payload must be a
 * UIGrilRemindSendInfo. Its hint type indexes both mRemindString and mRemindAudio, and its
 * callback gets the final tick state.
 */
using UnityEngine;
using static GameEvent;

public class UIGrilRemindSendInfo
{
    /// <summary>
    /// 提示类型
    /// </summary>
    public E_CARRER_HINT_TYPE mHintType;

    public RegistFunction mCallBack;
}

public class UIMainGame_Gril_Remind : UIBase
{
    public UILabel m_RemindLabel;

    TypewriterEffect m_LabelEffect;

    /// <summary>
    /// 对应的教学任务提示
    /// </summary>
    public string[] mRemindString;

    public AudioClip[] mRemindAudio;

    AudioSource mAudio;

    //之前教学类型
    E_CARRER_HINT_TYPE mCacheRemindType;

    //主角
    GameCarPlayer mCar;

    public TweenAlpha mShowAction;

    public UISprite mIsSelectSprite;

    bool mIsHint;

    RegistFunction m_CallBack;

    bool IsSelect;

    #region 监听
    void Awake()
    {
        mAudio = audio;

        m_LabelEffect = m_RemindLabel.GetComponent<TypewriterEffect>();

        mShowAction.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, OnHandleGrilRemind);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_GRIL_REMIND, OnHandleGrilRemind);
    }
    
    object OnHandleGrilRemind(object pSender)
    {
        IsSelect = true;

        // Each new hint starts with the "never show" box ticked.
        mIsSelectSprite.spriteName = IsSelect? "UI_Common_Select" : "UI_Common_8";

        SetSaid(((UIGrilRemindSendInfo)pSender).mHintType, ((UIGrilRemindSendInfo)pSender).mCallBack);

        return null;
    }
    #endregion

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
    }

    #region 女生提示
    /// <summary>
    /// 根据当前状态进行播放相应的任务提示
    /// </summary>
    /// <param name="RemindIndex"></param>
    public void SetSaid(E_CARRER_HINT_TYPE RemindIndex,RegistFunction CallBack)
    {
        // Pauses the game first; CloseHint sends the matching continue event.
        SendEvent(FightingEvent.EVENT_FIGHT_GAME_STOP);

        // Disabling and then re-enabling the typewriter restarts the typing for the new text.
        m_LabelEffect.enabled = false;

        //传入回调
        m_CallBack = CallBack;

        mShowAction.gameObject.SetActive(true);

        //缓存RemindIndex
        mCacheRemindType = RemindIndex;

        mIsHint = true;

        // Both arrays need an entry for every hint type value used; a null audio clip just stays
        // silent.
        m_RemindLabel.text = mRemindString[(int)RemindIndex];

        mAudio.clip = mRemindAudio[(int)RemindIndex];
        if(mAudio.clip != null)
        {
            mAudio.Play();
        }

        m_LabelEffect.enabled = true;
    }

    public void OnClickNeverShow()
    {
        IsSelect = !IsSelect;

        mIsSelectSprite.spriteName = IsSelect ? "UI_Common_Select" : "UI_Common_8";
    }

    void CloseHint(bool IsNeverHint)
    {
        if (IsSelect)
        {
            // A ticked box records this hint type through GlobalValueManager.
            GlobalValueManager.SetIsEnableCareerHint((int)mCacheRemindType, true);
        }

		SendEvent(FightingEvent.EVENT_FIGHT_GAME_CONTINUE);

        mShowAction.gameObject.SetActive(false);

        mIsHint = false;

        // m_CallBack must be set by SetSaid before closing, since it is called without a check.
        m_CallBack(IsSelect);
    }

    public void OnClickOK()
    {
        CloseHint(false);
    }
    #endregion
}
