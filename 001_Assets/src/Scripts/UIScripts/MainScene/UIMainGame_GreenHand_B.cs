/*
 * Tutorial version of the main game UI. It blocks the pause and settings buttons while the
 * game-stop event is in effect. It also adds one-shot tutorial callbacks to the space and No2
 * inputs. Game stop and continue events toggle IsStop, and the click handlers check that flag
 * before sending show-UI events. A tutorial step arms a callback through SetClickBreakCallBack or
 * SetClickNo2CallBack. The next matching input runs the base handler, then the callback once, then
 * clears it.
 */
using UnityEngine;
using static GameEvent;

public class UIMainGame_GreenHand_B : UIMainGame_B
{
    //遮罩对象
    public UIPanel mMaskObject;

    GreenHandCallBack mClickNo2CallBack;

    GreenHandCallBack mClickBreakCallBack;

    /// <summary>
    /// True from the game-stop event until the continue event; while set, the stop and settings
    /// buttons do nothing.
    /// </summary>
    bool IsStop;

    protected override void Start()
    {
        base.Start();

        // The career score mask starts hidden, so mMaskObject must be assigned.
        SetIsShowCarrerScoreMask(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        RegistListen(FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenStopGame);
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenStopContinue);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_STOP, OnListenStopGame);
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_CONTINUE, OnListenStopContinue);
    }

    object OnListenStopGame(object pSender)
    {
        IsStop = true;

        return null;
    }

    object OnListenStopContinue(object pSender)
    {
        IsStop = false;
        return null;
    }

    #region 对外接口
    public void SetIsShowCarrerScoreMask(bool IsShow)
    {
        mMaskObject.gameObject.SetActive(IsShow);
    }
    #endregion

    #region 点击方法
    public override void OnClickStopGame()
    {
        if (IsStop == true)
            return;
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIMainGameStop");
    }

    public override void ClickShowControl()
    {
        if (IsStop == true)
            return;

        SendEvent(UIEvent.EVENT_UI_SHOW_UI, "UIMainGameSetting");
    }

    public override void OnClickSpace()
    {
        // The base space behaviour always runs; the tutorial callback only adds to it.
        base.OnClickSpace();

        if(mClickBreakCallBack != null)
        {
            mClickBreakCallBack();
            // Cleared after firing, so a second press does nothing until a step arms a new
            // callback.
            mClickBreakCallBack = null;
        }
    }

    public override void OnPressNo2()
    {
        base.OnPressNo2();
        
        if(mClickNo2CallBack != null)
        {
            mClickNo2CallBack();
            mClickNo2CallBack = null;
        }
    }
    #endregion

    #region 引导方法
    public void SetClickBreakCallBack(GreenHandCallBack Callback)
    {
        mClickBreakCallBack = Callback;
    }

    public void SetClickNo2CallBack(GreenHandCallBack Callback)
    {
        mClickNo2CallBack = Callback;
    }
    #endregion
}
