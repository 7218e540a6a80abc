/*
 * Drives a PVP group room screen. Awake sends a request to join the group, and the return button
 * hides the screen and then sends a quit request. While the screen is enabled it listens for
 * group-add and enter-scene replies. The start button asks the server to move to a fixed scene
 * type, and the enter-scene reply passes UserIDList and PosID to StartGame on the MainPVP
 * component of the object named "Main".
 */
using UnityEngine;
using System.Collections.Generic;

using static zenvodor.protocol.ss2c;

public class UIRacing_PVP_Room : UIBase {
    public UIButton mStartButton;
    public UILabel m_UserInfo;

    private int PosID;
    private List<uint> UserIDList = new List<uint>();
    public List<UILabel> mUserList = new List<UILabel>();

    void OnEnable() {
        RegistEvent((uint)GameEvent.WebEvent.kMSGIDX_REP_PVP_GROUP_ADD, OnHandleReceivePVPInfo);
        RegistEvent((uint)GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterSceneBase);
    }

    void OnDisable() {
        // Removes the same two handlers registered in OnEnable, so the replies are not handled
        // while the room is disabled.
        UnRegistEvent((uint)GameEvent.WebEvent.kMSGIDX_REP_PVP_GROUP_ADD, OnHandleReceivePVPInfo);
        UnRegistEvent((uint)GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleRepEnterSceneBase);
    }

    void Awake() {
        SendJoin();
    }
    void OnClickReturn() {
        LogManager.Log("返回！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRacing_PVP_Room");

        SendQuit();
    }
    #region 处理星星信息
    object OnHandleReceivePVPInfo(object pSender)
    {
        return null;
    }

    /// <summary>
    /// Returns the index of ID in IdList, or IdList.Length when it is absent; ID 7 in [3, 7] gives
    /// 1, and in [3, 5] gives 2.
    /// </summary>
    int GetPosID(uint[] IdList, uint ID)
    {
        for (int i = 0; i < IdList.Length; i++) {
            if (ID == IdList[i]) {
                return i;
            }
        }
        return IdList.Length;
    }

    void RefreshList() {
        // Fills labels with user IDs in order, then blanks the rest; mUserList must hold at least
        // as many labels as UserIDList has IDs.
        for (int i = 0; i < UserIDList.Count; i++) {
            mUserList[i].text = UserIDList[i].ToString();
        }
        for (int i = UserIDList.Count; i < mUserList.Count; i++) {
            mUserList[i].text = string.Empty;
        }


    }

    void ClickStartGame() {
        ReqTransferScene();
    }

    object OnHandleRepEnterSceneBase(object pSender) {
        LogManager.Log(PosID);
        GameObject.Find("Main").GetComponent<MainPVP>().StartGame(UserIDList, PosID);
        return null;
    }

    protected void ReqTransferScene() {
        zenvodor.protocol.c2ss.ReqTransfer m = new zenvodor.protocol.c2ss.ReqTransfer();
        m.dst_scene_type_idx = 600001;
        SendEvent((uint)GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER, m);
    }

    void SendQuit() {
        zenvodor.protocol.c2ss.ReqGroupOperator m = new zenvodor.protocol.c2ss.ReqGroupOperator();
        m.operator_type = zenvodor.app.scene.GroupOPType.QUIT;
        SendEvent((uint)GameEvent.WebEvent.kMSGIDX_REQ_GROUP_OPERATOR, m);
    }

    void SendJoin() {
        zenvodor.protocol.c2ss.ReqGroupOperator m = new zenvodor.protocol.c2ss.ReqGroupOperator();
        m.operator_type = zenvodor.app.scene.GroupOPType.JOIN;
        SendEvent((uint)GameEvent.WebEvent.kMSGIDX_REQ_GROUP_OPERATOR, m);
    }
    #endregion
}
