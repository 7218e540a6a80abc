/*
 * Settings panel with a return button. The handler is registered while the panel is enabled and
 * released when it is disabled; it hides this panel and shows UIMainGameStop.
 */
using UnityEngine;
using static GameEvent;

public class UIGameSetting : UIBase
{
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        InitButtonMessage(transform);
        RegistFunctionWithButtonID(ButtonID.UIGameSet.ReturnButton, OnReturnGameClick);
    }

    void OnDisable()
    {
        UnRegistFunctionWithButtonID(ButtonID.UIGameSet.ReturnButton, OnReturnGameClick);
    }

    /// <summary>
    /// 返回游戏
    /// </summary>
    object OnReturnGameClick(object arg)
    {
        SendEvent(UIEvent.EVENT_UI_HIDE_UI, "UIGameSetting");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGameStop");
        return null;
    }
}
