/*
 * Sends the typed name as a create request and closes this screen when the reply reports success.
 * Loading is shown on send and hidden on every reply, so a failed create leaves the screen open
 * for another try.
 */
using UnityEngine;
using zenvodor.protocol;

/// <summary>
/// 创建角色界面: 帐号下还没有角色时 (角色列表为空) 由 NetGameFlow 打开.
/// 输入角色名, 点创建发 c2ls.ReqCreateCharacter; 成功后服务器再发角色列表, NetGameFlow 由它进入游戏.
/// 重名的提示由 NetGameFlow 显示.
/// </summary>
public class UICreateCharacter : UIBase
{
    public UIInput m_NameInput;

    void OnEnable()
    {
        InitButtonMessage(transform);
        RegistFunctionWithButtonID(ButtonID.UICreateCharacter.Create, OnCreateClicked);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CREATE_CHARACTER, OnHandleCreateCharacter);
    }

    void OnDisable()
    {
        UnRegistFunctionWithButtonID(ButtonID.UICreateCharacter.Create, OnCreateClicked);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CREATE_CHARACTER, OnHandleCreateCharacter);
    }

    private object OnCreateClicked(object arg)
    {
        zenvodor.protocol.c2ls.ReqCreateCharacter req = new zenvodor.protocol.c2ls.ReqCreateCharacter();
        // Leading and trailing spaces are removed before sending; an empty name is still sent.
        req.name = m_NameInput.value.Trim();
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT);
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CREATE_CHARACTER, req);
        return null;
    }

    private object OnHandleCreateCharacter(object arg)
    {
        // A reply of another type becomes null and is treated as a failure.
        zenvodor.protocol.ls2c.RepCreateCharacter elem = arg as zenvodor.protocol.ls2c.RepCreateCharacter;
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT);
        if (elem != null && elem.e_result == zenvodor.protocol.ls2c.RepCreateCharacter.e_result_.eRESULT_SUCCESS)
        {
            // Passes this GameObject's name to the hide event.
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        }
        return null;
    }
}
