/*
 * Shows the dialog for editing the player's motto and nickname. Awake fills both inputs from the
 * stored user info and shows the name-change price. The button handlers reject text with forbidden
 * words, check the currency balance for a name change, and then send a request event. The reply
 * handlers, registered while enabled, store the trimmed input in the user info when op_type is 1,
 * and every reply shows a tip. m_changeNameCost holds the currency kind at index 0 and the amount
 * at index 1, both as strings.
 */
using UnityEngine;
using System.Text;

using zenvodor.protocol;
using static zenvodor.protocol.c2ss;

public class UISignSetting : UIBase {

    public UILabel m_titleLabel;        //标题文字
    public UILabel m_btnSetSignLabel;   //设置座右铭按钮标题
    public UIInput sign_input;          //座右铭输入
    public UILabel m_nameTitleLabel;    //昵称标题文字
    public UILabel m_signTitleLabel;    //座右铭标题文字
    public UILabel m_btnSetNameLabel;   //设置昵称按钮标题
    public UIInput name_input;          //昵称输入

    void Awake()
    {
        sign_input.value = DataUserManager.Singleton().GetUserInfo().sign_name;
        
        name_input.value = DataUserManager.Singleton().GetUserInfo().UserName;
        // Index 1 of the cost array is the price shown on the rename button.
        m_btnSetNameLabel.text = "[78f2ff]" + DataConfigGame.m_changeNameCost[1] + "[-] 修改";
    }

    override public void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
    }

    void OnEnable()
    {
        InitButtonMessage(transform);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT, OnResultInfo);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_NAME_OP_RESULT, OnChangeNameResultInfo);
    }
    
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_SIGN_NAME_OP_RESULT, OnResultInfo);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHANGE_NAME_OP_RESULT, OnChangeNameResultInfo);
    }

    object OnResultInfo(object pSender) //修改座右铭回复
    {
        // The sender must be a repSignNameOpt; any other type makes the as cast null.
        zenvodor.protocol.ss2c.repSignNameOpt info = pSender as zenvodor.protocol.ss2c.repSignNameOpt;

        string tip = string.Empty;
        if (info.op_type == 1)
        {
            // On success the stored motto comes from the input's current text, trimmed the same
            // way as when it was sent, not from the reply.
            DataUserManager.Singleton().GetUserInfo().sign_name = sign_input.value.Trim();
            tip = "修改成功";
        }
        else
        {
            tip = "修改失败";
        }

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), tip, new string[] { Localization.Get("确定") }));
        return null;
    }

    object OnChangeNameResultInfo(object pSender) //昵称修改回复
    {
        string tip = string.Empty;
        zenvodor.protocol.ss2c.repChangeNameOpt info = pSender as zenvodor.protocol.ss2c.repChangeNameOpt;
        if (info.op_type == 1)
        {
            // As with the motto, the saved name is the current input text, trimmed.
            DataUserManager.Singleton().GetUserInfo().UserName = name_input.value.Trim();
            tip = "修改成功";
        }
        else
        {
            tip = "修改失败";
        }

        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), tip, new string[] { Localization.Get("确定") }));
        return null;
    }


    //设置座右铭
    public void OnClickBtnSetSign()
    {
        // Trimmed so that surrounding spaces are neither checked nor sent.
        string str = sign_input.value.Trim();

        if (DataConfigForbidden.Singleton().ContainForbiddenWords(str))
        {
            string _tips = Localization.Get("TIP_1");
            TipManager.Instance.ShowTip(_tips);
            return;   
        }

        reqSignName req = new reqSignName();
        // The motto travels as UTF-8 bytes, and ToBin is called before the request is raised.
        req.sign_name = System.Text.Encoding.UTF8.GetBytes(str);
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_SIGN_NAME_SETTINGS, req);
    }



    void OnUITipButtonClicked2(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        // The buy tip has a single button, so index 0 is that button. The shop tab follows the
        // cost kind: "3" opens the diamond shop, anything else opens the gold shop.
        if (index == 0) //判断左侧按钮点击
        {
            ShowUIInfo vUII = new ShowUIInfo();
            vUII.UIName = "UIShop";
            if (DataConfigGame.m_changeNameCost[0] == "3")
                vUII.pSender = System.Convert.ToUInt32(ShopType.Shop_Diamond);
            else
                vUII.pSender = System.Convert.ToUInt32(ShopType.Shop_Gold);
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, vUII); //打开商城界面
        }
    }

    //修改玩家名称
    public void OnClickBtnSetName()
    {
        // Cost kind "3" is checked against DiamondCount and "4" against CoinCount. Any other kind
        // skips both balance checks, and UInt64.Parse throws if the amount is not a plain number.
        if (DataConfigGame.m_changeNameCost[0] == "3" && System.UInt64.Parse(DataConfigGame.m_changeNameCost[1]) > DataUserManager.Singleton().GetUserInfo().DiamondCount)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_0"), new string[] { Localization.Get("COMMON_BUY") }, null, OnUITipButtonClicked2));
            return;
        }

        if (DataConfigGame.m_changeNameCost[0] == "4" && System.UInt64.Parse(DataConfigGame.m_changeNameCost[1]) > DataUserManager.Singleton().GetUserInfo().CoinCount)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_21"), new string[] { Localization.Get("COMMON_BUY") }, null, OnUITipButtonClicked2));
            return;
        }

        // The balance is checked before the name is validated, so a player short on currency sees
        // the buy tip even for a name that would be rejected.
        string name = name_input.value.Trim();

        if (DataConfigForbidden.Singleton().ContainForbiddenWords(name))
        {
            string _tips = Localization.Get("TIP_1");
            TipManager.Instance.ShowTip(_tips);
            return;
        }
        reqChamgeName req = new reqChamgeName();
        req.name = System.Text.Encoding.UTF8.GetBytes(name);
        req.ToBin();
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CHANE_NAME, req);

    }

    //右上角的关闭按钮
    public void OnClickClose()
    {
        // The corner close button and the return button both just hide this UI.
        OnClickReturn();
    }

    void OnClickReturn()
    {
        LogManager.Log("Return！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UISignSetting");
    }

};
