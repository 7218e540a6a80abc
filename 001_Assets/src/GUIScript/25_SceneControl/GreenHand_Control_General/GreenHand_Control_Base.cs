/*
 * Shared base for tutorial steps. It lazily looks up the hint UI and tutorial UI by name, and
 * takes the player car from the current level. It also provides pause and resume events, sound
 * playback, a frame-counted delayed callback and the call that switches the step's guide flag off.
 * Subclasses run their own flow from Update and use these helpers.
 */
using UnityEngine;

public class GreenHand_Control_Base : Controller
{

    public int m_GreenHandUniID;
    public int m_GreenHandID;
    private UIMainGame_GreenHand_Control_Hint m_hint;
    /// <summary>
    /// Cached after the first successful lookup; while that UI is not open, the lookup repeats on
    /// every access and can give null.
    /// </summary>
    protected UIMainGame_GreenHand_Control_Hint m_Hint
    {
        get
        {
            if (m_hint == null)
            {
                m_hint = UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand_Hint") as UIMainGame_GreenHand_Control_Hint;
            }
            return m_hint;

        }
    }
    private UIMainGame_GreenHand_B m_greenHandUI;
    protected UIMainGame_GreenHand_B m_GreenHandUI
    {
        get
        {
            if (m_greenHandUI == null)
            {
                m_greenHandUI = UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand") as UIMainGame_GreenHand_B;
            }
            return m_greenHandUI;

        }
    }

    protected delegate void NextFunction();

    public float m_CommonDuration  = 2.5f;
    public float m_ControlDuration = 25f;
    public int   m_ActiveCount     = 1;
    protected GameCarPlayerGreenHand m_car;
    protected bool mIsActive;
    protected bool mIsEnable;
    public AudioClip[] mAudioList;
    public AudioSource mAudio;
    public void SetIsEnable(bool IsEnable)
    {
        mIsEnable = IsEnable;
    }

    protected void PlaySound(AudioClip TargetAudio)
    {
        mAudio.clip = TargetAudio;
        mAudio.Play();
    }

    /// <summary>
    /// The current level must be a GameSceneGreenHand_0. The car is cached only if it is a
    /// GameCarPlayerGreenHand; otherwise this returns null on every access.
    /// </summary>
    protected GameCarPlayer m_Car
    {
        get
        {
            if (m_car == null)
            {
                m_car = ((GameSceneGreenHand_0)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer as GameCarPlayerGreenHand;
            }
            return m_car;
        }
    }
  
    void Start()
    {
        mAudio = audio;
    }

    protected virtual void ActiveGreenHand()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, null);
    }

    protected virtual void UnActiveGreenHand()
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, null);
    }

    protected void ShowGreenHandUI()
    {

    }

    protected NextFunction mNextFunction;
    protected float mWaitTimer = -1;

    protected void SetNextFunction(NextFunction Target, float WaitTime)
    {
        mNextFunction = Target;
        mWaitTimer    = WaitTime;
    }

    protected virtual void Update()
    {
        UpdateNextFunctionTimer();
    }

    /// <summary>
    /// Subtracts a fixed 0.0333 per Update instead of elapsed time, so the delay counts frames. For
    /// example, a wait of 1 fires on the 31st call, because 30 steps leave 0.001. Setting -1 before
    /// invoking keeps the callback from running twice, and a wait of 0 or less never fires.
    /// </summary>
    private void UpdateNextFunctionTimer()
    {
        if (mWaitTimer <= 0) { return; }
        mWaitTimer -= 0.0333f;
        if (mWaitTimer <= 0) { mWaitTimer = -1; mNextFunction(); }
    }

    /// <summary>
    /// Each call spends one count, so with the default of 1 the first call already returns true.
    /// </summary>
    protected bool GetIsActive()
    {
        m_ActiveCount--;
        return m_ActiveCount <= 0;
    }

    protected void GreenHandOver()
    {
        UIGuideManager.Singleton().setGuideInCareerFlag(m_GreenHandUniID, false);
    }
}
