/*
 * Runs a team race scene that defers to the base game flow while the team event is open. Once the
 * event has closed and the game has ended, it shows a single warning tip. Confirming the tip
 * requests a transfer, and the next enter-scene reply loads the main level and main UI. The flags
 * mIsOpenTransferScene and mIsSendTransferScene track that sequence and are cleared on re-login.
 */
using UnityEngine;

public class GameSceneMainTeam : GameSceneMainGame
{

    private bool IsOverTeamActivity = false;

    public GameSceneMainTeam()
    {
    }

    protected override object OnListenGameOver(object pSender)
    {
        // Game-over handling is skipped entirely once the team event has closed.
        if (DataUserManager.Singleton().GetUserActivity().IsRaceOpen(zenvodor.app.activity.ActivityType.Team))
        {
            base.OnListenGameOver(pSender);
        }

        return null;
    }

    bool mIsOpenTransferScene = false;
    bool mIsSendTransferScene = false;
    protected override object OnHandleReLogin(object pSender)
    {
        // A re-login before the tip opened takes the normal path. After the tip has opened, the
        // flow is reset and the base handler does not run.
        if (false == mIsOpenTransferScene)
        {
            return base.OnHandleReLogin(pSender);
        }
        mIsOpenTransferScene = false;
        mIsSendTransferScene = false;
        return null;
    }

    protected override void UpdateInstanceResult()
    {
        IsOverTeamActivity = !DataUserManager.Singleton().GetUserActivity().IsRaceOpen(zenvodor.app.activity.ActivityType.Team);
        // The closed-event path also requires gu to be null; otherwise the base result update runs
        // as usual.
        if (IsOverTeamActivity && gu == null)
        {
            // The flag makes the tip appear only once per game end.
            if (mIsGameEnd && false == mIsOpenTransferScene)
            {
                mIsOpenTransferScene = true;
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo("警告", "本届车队赛已关闭，请等待下届车队赛开启！", new string[] { "确定" }, null, ClickReturn));
            }
        }
        else
        {
            base.UpdateInstanceResult();
        }
    }

    private void ClickReturn(int index, System.Object vObj)
    {
        // Arms OnHandleEnterScene so the next enter-scene reply is treated as the transfer result.
        mIsSendTransferScene = true;
        m_IsTimerOut = false;
        m_QuitTimer = 0;

        zenvodor.protocol.c2ss.ReqTransfer msg = new zenvodor.protocol.c2ss.ReqTransfer();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, msg);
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
        // Replies that arrive during re-login, or without a pending transfer request, are ignored.
        if (NetReLoginFlow.Singleton().GetIsRelogin())
            return null;
        if (false == mIsSendTransferScene)
            return null;

        m_IsTimerOut = false;
        DataLevelSendInfo leveldatainfo = new DataLevelSendInfo();
        leveldatainfo.ID = 1000;
        leveldatainfo.MainType = 12;
        leveldatainfo.SubType = 0;
        leveldatainfo.MapPrefab = "Scene_0_1";
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, leveldatainfo);

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        return null;
    }

    float m_QuitTimer = 0;
    bool m_IsTimerOut = false;

    protected override void Update()
    {
        base.Update();
    }

    private void ClickExit(int index, System.Object vObj)
    {
        if (m_IsTimerOut)
        {
            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TOTAL_LOGOUT, null);
        }
    }
}
