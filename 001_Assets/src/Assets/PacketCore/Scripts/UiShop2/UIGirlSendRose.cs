/*
 * A popup for picking how many upgrade items to give a character, then sending the upgrade
 * request. ShowUI must run first: it stores the config, caps the count at the items held and sets
 * it to the experience still needed. Plus and minus adjust the count; send requests the upgrade,
 * hides the popup and plays a random thank-you voice line.
 */
using UnityEngine;

public class UIGirlSendRose : UIBase
{
    public UILabel m_numLabel;

    ModelConfigInfo m_config;
    int m_maxNum = 0;
    int m_num = 1;
    // Use this for initialization
    void Start()
    {

    }

    #region 界面更新和设置
    public override void ShowUI(object pSender)
    {
        m_config = (ModelConfigInfo)pSender;
        if (m_config != null)
        {
            // 下一阶段模型， 表里面有升级需要经验值
            ModelConfigInfo config1 = DataConfigModel.Singleton().GetModelConfigInfo(m_config.NextModelID);
            DataItemInfo itemInfo = ItemDataManager.Instance.GetItemInfo((int)config1.upInfo.id);
            m_maxNum = (int)itemInfo.elem.amount;

            DataGirlInfo dataInfo = CarGirlDataManager.Singleton().GetGirlInfo(m_config.MainID);
            // Without girl data the full LevelupValue is needed; e.g. LevelupValue 50 and exp 20
            // give 30, and with 40 held the count becomes 30.
            int minNum = (int)((dataInfo != null) ? config1.LevelupValue - dataInfo.m_Elem.exp : config1.LevelupValue);
            int num = Mathf.Min((int)itemInfo.elem.amount, minNum);
            m_num = num;
            SetNum(num);
        }

    }

    /// <summary>
    /// Clamps only the displayed number to 0..m_maxNum; m_num itself is left unchanged.
    /// </summary>
    void SetNum(int num)
    {
        if (num > m_maxNum)
        {
            num = m_maxNum;
        }
        if (num < 0)
        {
            num = 0;
        }
        m_numLabel.text = num.ToString();
    }

    #endregion
    #region 界面事件
    public void OnClickPlus()
    {
        if (m_num < m_maxNum)
        {
            m_num++;
        }
        SetNum(m_num);
    }

    public void OnClickMinus()
    {
        // The minus button never drops the count below 1, although ShowUI can set a lower value.
        if (m_num > 1)
        {
            m_num--;
        }

        SetNum(m_num);
    }

    public void OnClickSend()
    {
        if (m_config != null)
        {
            // Sends m_num, the stored count, not the clamped label value.
            CarGirlDataManager.Singleton().ReqUpLvGirl(m_config.ID, m_num);
        }
        this.OnClickClose();

        // 送花成功说"谢谢"
        ModelSpeakConfigInfo configInfo = DataConfigModelSpeak.Singleton().GetRandomInfo((int)SpeakBehavior.FlowerSeclected);
        if (configInfo != null)
        {
            SoundManager.Singleton().m_SoundGirls.Play(configInfo.File);
        } 
    }

    public void OnClickClose()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGirlSendRose");
    }

    #endregion

}
