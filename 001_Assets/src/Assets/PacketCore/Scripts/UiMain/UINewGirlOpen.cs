/*
 * Shows the icon of a newly opened girl and lets the player jump to the girl screen. ShowUI stores
 * the id and looks up its model config; Start then draws the icon from that config and plays the
 * achievement sound, so the icon appears only if ShowUI ran before Start.
 */
using UnityEngine;

public class UINewGirlOpen : UIBase
{
    public UITexture m_icon;

    uint id;
    ModelConfigInfo m_config;

    #region NGUI组件
    // Use this for initialization
    void Start()
    {
        this.ShowInfo();

        SoundManager.Singleton().m_SoundEffect.Play(SoundID.Achievement_Gain);
    }
    #endregion
    #region 界面更新和设置
    public override void ShowUI(object pSender)
    {
        // A sender that is not a uint changes nothing.
        if (pSender is uint)
        {
            this.id = (uint)pSender;
            this.m_config = DataConfigModel.Singleton().GetModelConfigInfo(id);
        }
    }

    void ShowInfo()
    {
        if (m_config != null)
        {
            m_icon.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(m_config.Icon, true);
        }
    }
    #endregion
    #region 界面事件
    public void OnClickCheck()
    {
        ShowUIInfo uideta = new ShowUIInfo();
        uideta.UIName = "UIGirl";
        uideta.pSender = id;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uideta);
    }
    #endregion 
    
}
