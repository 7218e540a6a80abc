/*
 * Shows the tutorial steps in mGreenHandList one at a time and announces when all are done. Each
 * step passes its own GameObject to ActiveGreenHand to move to the following entry. Passing the
 * index equal to the list length deactivates every step and sends the finish event once. Game stop
 * and continue events are tracked in IsStopGame, which pauses the Update timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class GreenHandManager : Controller
{
    public List<GameObject> mGreenHandList = new List<GameObject>();

    private void Start()
    {
        ActiveGreenHand(0);
    }

    private void OnEnable()
    {        
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);        
    }
        
    private void OnDisable()
    {         
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenGameStop);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenGameContinue);
    }
        
    private bool IsStopGame = false;

    private object OnListenGameStop(object pSender)
    {     
        IsStopGame = true;        
        return null;
    }

    private object OnListenGameContinue(object pSender)
    {
        IsStopGame = false;        
        return null;
    }

    public void ActiveGreenHand(GameObject Target)
    {
        // Null restarts at the first step.
        if (Target == null)
        {
            ActiveGreenHand(0);
        }
        else
        {
            // Moves to the entry after Target: with four entries, Target at index 3 gives 4, which
            // finishes. A Target not in the list gives IndexOf -1, hence index 0, and the first
            // step is shown again.
            ActiveGreenHand(mGreenHandList.IndexOf(Target) + 1);
        }
    }

    public void ActiveGreenHand(int Index)
    {
        // Every other entry is deactivated, so at most one step is active; an index outside the
        // list deactivates all of them.
        for (int i = 0; i < mGreenHandList.Count; i++)
        {
            if (i == Index)
            {
                mGreenHandList[i].SetActive(true);
            }
            else
            {
                mGreenHandList[i].SetActive(false);
            }
        }

        if (Index == mGreenHandList.Count)
        {
            // IsFinishGreenHand lets the finish event fire only once, and clearing IsStartTimer
            // keeps Update from sending it again.
            if (!IsFinishGreenHand)
            {
                IsStartTimer = false;
                IsFinishGreenHand = true;
                SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_GREENHAND);
            }
        }
    }

    private bool IsStartTimer = false;
    private float mStartEndTimer = 0;    
    private bool IsFinishGreenHand = false;

    private void Update()
    {                
        if (!IsStartTimer)
        {
            return;
        }

        if(IsStopGame)
        {
            return;
        }

        // Fixed step per frame: passing 2 takes 61 unpaused frames (61 × 0.033 = 2.013, while 60
        // gives 1.98).
        mStartEndTimer += 0.033f;

        if(mStartEndTimer > 2)
        {
            IsStartTimer = false;
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_FINISH_GREENHAND);
        }
    }
}
