/*
 * Shows modal tips and short timed text through UI events. The static vTitle and vPivot customise
 * the next ShowTip and are reset after each call, so a setting applies to one tip only.
 */
using UnityEngine;

public class TipManager : DataUserBase {
    //标题
    public static string vTitle = string.Empty;
    //排列方向
    public static UIWidget.Pivot vPivot = UIWidget.Pivot.Center;
    private static TipManager m_instance;
    public static TipManager Instance
    {
        get
        {
            return m_instance;
        }
    }
    public TipManager()
    {
        m_instance = this;
    }
    //显示错误提示(tip:内容;callback:回调用函数;btnName:按钮名字;vUserInfo:委托对象)
    public void ShowTip(string tip, UITipShowInfo.TipButtonClickCallBack callback = null, string[] btnName = null,object vUserInfo = null)
    {
        UITipShowInfo vTipShowInfo = new UITipShowInfo("Title", "Message", null, null, null, null, true, true);      
        // An empty vTitle falls back to the localized hint title.
        vTipShowInfo.m_Title = vTitle != string.Empty ? vTitle : Localization.Get(GlobalLanguage.UITIP_HINT);
        vTipShowInfo.m_Message = tip;
        // Without button names, the tip gets a single localized "know" button.
        vTipShowInfo.m_HintArray = btnName != null ? btnName : new string[] {Localization.Get(GlobalLanguage.COMMON_KNOW)};
        vTipShowInfo.m_Delegate = null;
        vTipShowInfo.m_CallBack = callback;
        vTipShowInfo.m_UserInfo = vUserInfo;
        vTipShowInfo.m_Pivot = vPivot;
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, vTipShowInfo);
        // Runs after the event is sent, so the next tip starts from the hint title and centred
        // pivot.
        reset();
    }
    //显示tip文字
    public void ShowTipTxt(string tip,uint second = 2)
    {        
        // second is passed as float seconds and defaults to 2.
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT, new UITipTextShowInfo(tip,(float)second));
    }

    //恢复原样
    private void reset()
    {
        vTitle = Localization.Get(GlobalLanguage.UITIP_HINT);
        vPivot = UIWidget.Pivot.Center;
    }
}
