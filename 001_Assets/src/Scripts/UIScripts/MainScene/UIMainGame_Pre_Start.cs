/*
 * Runs the pre-race countdown when the pre-start event arrives. ShowNextNumber calls itself
 * through Invoke and decrements StartNumber each time. For example, with StartNumber 3 it shows 3,
 * 2 and 1 one second apart, then plays the GO tweens. After another 1.5 s it enables the throttle,
 * starts the game and hides this UI.
 */
using UnityEngine;
using static GameEvent;
public class UIMainGame_Pre_Start : UIBase
{
    public UILabel m_NumLabel;

    public TweenAlpha m_Action;

    public TweenAlpha m_GOAlpha;

    public TweenScale m_GOScale;

    public int StartNumber;

    public void Start()
    {
        m_NumLabel.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        RegistEvent(FightingEvent.EVENT_FIGHT_GAME_PRE_START, OnHandlePreStart);
    }

    void OnDisable()
    {
        UnRegistEvent(FightingEvent.EVENT_FIGHT_GAME_PRE_START, OnHandlePreStart);
    }

    object OnHandlePreStart(object pSender)
    {
        m_NumLabel.gameObject.SetActive(true);

        // A zero delay still defers the first number through Invoke instead of running it inline.
        Invoke("ShowNextNumber", 0);

        audio.Play();

        return null;
    }

    void ShowNextNumber()
    {
        if(StartNumber > 0)
        {
             m_NumLabel.text  = StartNumber.ToString();

             m_Action.ResetToBeginning();

             m_Action.Play(true);

            Invoke("ShowNextNumber", 1.0f);

            StartNumber--;
        }
        else if (StartNumber == 0)
        {
            // At zero the digit label is replaced by the GO animation, which gets a longer 1.5 s
            // hold.
            m_NumLabel.gameObject.SetActive(false);

            m_GOAlpha.gameObject.SetActive(true);

            m_GOAlpha.Play(true);

            m_GOScale.Play(true);

            Invoke("ShowNextNumber", 1.5f);

            StartNumber--;
        }
        else
        {
            // StartNumber ends at -1 here, and no further Invoke is scheduled.
            SendEvent(FightingEvent.EVENT_FIGHT_ENABLE_THROTTLE);

            SendEvent(FightingEvent.EVENT_FIGHT_GAME_START);

            SendEvent(UIEvent.EVENT_UI_HIDE_UI, "UIMainGame_Pre_Start");
        }
    }
}
