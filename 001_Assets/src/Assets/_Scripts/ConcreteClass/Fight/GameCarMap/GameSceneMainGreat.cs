/*
 * Runs the prize-race scene, which replaces the normal end-of-race flow once the activity is no
 * longer open. When a game has ended and the activity is closed, one tip is shown. Its button
 * sends a transfer request. The next enter-scene reply then loads a fixed main level and shows the
 * main interface. mIsOpenTransferScene keeps the tip from reopening on later updates, and
 * mIsSendTransferScene keeps the enter-scene handler idle until the button is pressed.
 */
using UnityEngine;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.activity;

public class GameSceneMainGreat : GameSceneMainGame
{
    private bool IsOverGreatActivity = false;

    private bool mIsOpenTransferScene = false;
    private bool mIsSendTransferScene = false;

    /// <summary>
    /// The base game-over handling runs only while the activity is still open. Otherwise the event
    /// is dropped, and UpdateInstanceResult's closed-activity path deals with the end.
    /// </summary>
    protected override object OnListenGameOver(object pSender)
    {
        if (DataUserManager.Singleton().GetUserActivity().IsRaceOpen(ActivityType.Activity_GreatPrize))
        {
            base.OnListenGameOver(pSender);
        }
        return null;
    }

    /// <summary>
    /// A relogin while the tip is pending clears both flags instead of running the base relogin.
    /// The tip can then show again on a later update.
    /// </summary>
    protected override object OnHandleReLogin(object pSender)
    {
        if (!mIsOpenTransferScene)
        {
            return base.OnHandleReLogin(pSender);
        }

        mIsOpenTransferScene = false;
        mIsSendTransferScene = false;

        return null;
    }

    protected override void UpdateInstanceResult()
    {
        // This is recomputed on every call, so an activity that closes mid-race switches to the
        // tip path at the next update.
        IsOverGreatActivity = !DataUserManager.Singleton().GetUserActivity().IsRaceOpen(ActivityType.Activity_GreatPrize);
        if (IsOverGreatActivity && null == gu)
        {
            if (mIsGameEnd && !mIsOpenTransferScene)
            {
                mIsOpenTransferScene = true;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("警告", "本届大奖赛已关闭，请等待下届大奖赛开启！",
                    new string[] {"确定"}, null, ClickReturn, null, true, true));
            }
        }
        else
        {
            base.UpdateInstanceResult();
        }
    }

    private void ClickReturn(int index, object vObj)
    {
        // This is set before the request is sent, so the enter-scene reply that follows is
        // recognised as the result of this transfer.
        mIsSendTransferScene = true;

        ReqTransfer _WebSendStruct = new ReqTransfer();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, _WebSendStruct);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    private object OnHandleEnterScene(object pSender)
    {
        // Enter-scene replies produced by a relogin are ignored.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
        {
            return null;
        }

        if (!mIsSendTransferScene)
        {
            return null;
        }

        DataLevelSendInfo mSendInfo = new DataLevelSendInfo();
        mSendInfo.ID = 1000;
        mSendInfo.MainType = 12;
        mSendInfo.SubType = 0;
        mSendInfo.MapPrefab = "Scene_0_1";

        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, mSendInfo);

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");

        return null;
    }

}
