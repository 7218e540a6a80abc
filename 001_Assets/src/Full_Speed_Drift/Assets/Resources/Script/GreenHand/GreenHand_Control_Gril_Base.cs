/*
 * Shared base for the guide-character tutorial steps. It finds the hint UI, the tutorial UI and
 * the player car on first use, and plays audio clips. It also runs a single-slot timer that calls
 * one scheduled function when its countdown reaches zero. Subclasses chain steps by calling
 * SetNextFunction from each step, and must call base.Update for the timer to advance.
 */
using UnityEngine;

public class GameHand_Control_Gril_Base : Controller
{
    public int m_GreenHandUniID = 0;
    public int m_GreenHandID = 0;

    private UIMainGame_GreenHand_Hint m_hint = null;
    private UIMainGame_GreenHand_B m_greenHandUI = null;
    protected GameCarPlayerGreenHand m_car = null;

    protected UIMainGame_GreenHand_Hint m_Hint
    {
        get
        {
            // Looked up by name on first use and cached; while the lookup yields null it is
            // repeated on every access.
            if (m_hint == null)
            {
                m_hint = UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand_Gril_Hint") as UIMainGame_GreenHand_Hint;
            }
            return m_hint;
        }
    }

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

    protected GameCarPlayer m_Car
    {
        get
        {
            if (m_car == null)
            {
                // Requires the current level to be a GameSceneGreenHand_0; the player cast is
                // cached in m_car.
                m_car = (GameSceneManager.Singleton().mCurrentLevel as GameSceneGreenHand_0).m_GameCarPlayer as GameCarPlayerGreenHand;
            }

            return m_car;
        }
    }

    public float m_CommonDuration = 2.5f;
    /// <summary>
    /// The number of GetIsActive calls needed before it reports true; 1 means the first call does.
    /// </summary>
    public int m_ActiveCount = 1;

    protected bool mIsActive = false;
    protected bool mIsEnable = false;

    public void SetIsEnable(bool IsEnable)
    {
        mIsEnable = IsEnable;
    }

    public AudioClip[] mAudioList;
    public AudioSource mAudio;

    protected void PlaySound(AudioClip TargetAudio)
    {
        // Replaces whatever clip the source was playing.
        mAudio.clip = TargetAudio;
        mAudio.Play();
    }

    protected delegate void NextFunction();
    
    protected NextFunction mNextFunction;
    protected float mWaitTimer = -1;

    private void Start()
    {
        // Overwrites any AudioSource assigned in the inspector with this object's own audio
        // component.
        mAudio = base.audio;
    }

    protected void SetNextFunction(NextFunction Target , float WaitTime)
    {        
        mNextFunction = Target;
        // Only one function can be pending; a new call replaces the previous one and its remaining
        // time, and a WaitTime of zero or less never fires.
        mWaitTimer = WaitTime;
    }

    protected virtual void Update()
    {
        UpdateNextFunctionTimer();
    }

    private void UpdateNextFunctionTimer()
    {
        // -1 marks the idle state.
        if (mWaitTimer <= 0)
        {
            return;
        }

        // Fixed step per frame, independent of frame time: 0.03 fires on the first frame, and 0.05
        // on the second (0.05 − 0.0333 − 0.0333 < 0).
        mWaitTimer -= 0.0333f;

        if (mWaitTimer <= 0)
        {
            // Reset before the call so the callback can schedule the next step without it being
            // cleared afterwards.
            mWaitTimer = -1;
            mNextFunction();
        }        
    }

    protected bool GetIsActive()
    {
        // Each call consumes one count: with m_ActiveCount at 2, the first call returns false and
        // the second and all later ones return true.
        m_ActiveCount -= 1;

        return m_ActiveCount <= 0;
    }

    protected void GreenHandOver()
    {
        UIGuideManager.Singleton().setGuideInCareerFlag(m_GreenHandUniID, false);
    }
}
