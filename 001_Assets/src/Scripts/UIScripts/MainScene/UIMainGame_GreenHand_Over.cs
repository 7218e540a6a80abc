/*
 * Ends the tutorial in two steps. A tap on the mask sends a transfer request. The server's
 * enter-scene reply then hides the tutorial screens and this one, starts a level from fixed values
 * and shows the main interface. The reply handler is registered only while this screen is enabled,
 * so the screen has to stay enabled until the reply arrives.
 */
using static zenvodor.protocol.c2ss;

/// <summary>
/// 新手教学结束界面 (UIGetNewCar_GreenHand 的确定按钮显示它): 点击后离开新手关卡, 回到主城 (ReqTransfer),
/// 进入主城场景时关闭新手教学的界面, 显示主界面, 如同其它结果界面 (UIResultCareerNew).
/// </summary>
public class UIMainGame_GreenHand_Over : UIBase
{
    // 新手关卡 (MainGreenHand) 和它的结果显示的界面
    private static readonly string[] m_TutorialUIs = { "UIMainGame_GreenHand", "UIMainGame_GreenHand_Hint", "UIMainGame_GreenHand_Gril_Hint",
        "UIGameResult_GreenHand", "UIGetNewCarInterface_GreenHand" };

    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
    }

    public void OnClickMaskBg()
    {
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, new ReqTransfer());
    }

    private object OnHandleEnterScene(object pSender)
    {
        foreach (string tName in m_TutorialUIs)
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, tName);
        // The screen hides itself by its GameObject name, using the same hide event as the names
        // listed above.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, this.name);
        DataLevelSendInfo sendxInfo = new DataLevelSendInfo();
        sendxInfo.ID = 1000;
        sendxInfo.MainType = 12;
        sendxInfo.SubType = 0;
        sendxInfo.MapPrefab = "Scene_0_1";
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, sendxInfo);
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        return null;
    }
}
