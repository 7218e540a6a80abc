/*
 * Plays the tutorial's opening talk when its trigger is hit. It stops the game and shows the
 * guide, then runs three spoken lines, each with its own clip, and shows a score mask during the
 * last one. Finally it resumes the game and hands over to the next step. The steps are chained
 * through SetNextFunction and speech callbacks, and Update only advances the chain once HitTrigger
 * has set mIsActive.
 */
using UnityEngine;

public class GreenHand_Control_5_0_0 : GameHand_Control_Gril_Base
{
    #region Init

    public void HitTrigger(GamePropsTrigger Target)
    {
        // There is no guard, so every hit restarts the chain from GreenHandNext_0.
        mIsActive = true;
        m_GreenHandID = 3;

        m_Hint.SetSaid(true);
        m_Hint.SetIsShowTitle(0);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_STOP, 1);
        
        SetNextFunction(GreenHandNext_0, 0.03f);
    }

    #region Next

    private void GreenHandNext_0()
    {
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_SHOW_GREENHAND);
        // With the base countdown of 0.0333 per frame, 0.05 runs out on the second frame.
        SetNextFunction(GreenHandNext_1, 0.05f);
    }

    private void GreenHandNext_1()
    {
        m_Hint.SetSaid(true);
        m_Hint.SetGrilSaid("HI,欢迎来到全民漂移，通过新手教学以后您就可以在赛道上飞驰了！", m_CommonDuration, GreenHandNext_2, true);        

        // This chain plays mAudioList entries 0 to 2, so the list needs at least three clips.
        PlaySound(mAudioList[0]);
    }

    private void GreenHandNext_2()
    {
        m_Hint.SetGrilSaid("本教程将教会您如何掌控赛车方向，以及进行漂移和氮气喷射加速。", m_CommonDuration, GreenHandNext_3, true);
        PlaySound(mAudioList[1]);
    }

    private void GreenHandNext_3()
    {
        // This last line stays up twice as long as the others.
        m_Hint.SetGrilSaid("箭头所指区域是新手教学关卡的目标，现在让我们一起来完成它们。", m_CommonDuration * 2, GreenHandNext_20, true);        
        PlaySound(mAudioList[2]);
        m_GreenHandUI.SetIsShowCarrerScoreMask(true);
    }

    #endregion

    #endregion

    #region Update

    protected override void Update()
    {
        if (!mIsActive)
        {
            return;
        }

        base.Update();
    }

    #endregion

    #region OverFunction   
    private void GreenHandNext_20()
    {
        m_GreenHandUI.SetIsShowCarrerScoreMask(false);
        SendEvent(GameEvent.GreenHandEvent.EVENT_GREENHAND_HIDE_GREENHAND);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_GAME_CONTINUE , 0);
        gameObject.SetActive(false);        
        m_Hint.SetIsShowTitle(2);

        // Asks the parent, as GreenHandManager does, to activate the step after this one.
        transform.parent.SendMessage("ActiveGreenHand", gameObject, SendMessageOptions.DontRequireReceiver);
        GreenHandOver();
    }

    #endregion
}
