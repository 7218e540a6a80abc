/*
 * Activation code tab: on Awake it binds to the ACTIVATION_CODE config, and on award it submits
 * the typed code when the activity is still valid.
 */
using UnityEngine;
public class UIActivityActivationCode : UIActivityBase {

    public UILabel m_txtIntro;
    public UILabel m_txtBtnName;
    public UIInput m_inputCode;

    void Awake(){
        // act_id must be set before Init, because Init looks up the config by it.
        act_id = EventConst.Const.ACTIVATION_CODE;
        Init();
    }

    void Start()
    {
        m_txtIntro.text =Localization.Get("UIActivity_31");
        m_txtBtnName.text = Localization.Get("UIActivity_32");
    }

    /// <summary>
    /// 领取激活码奖励
    /// </summary>
    public void OnClickAward(){
        if (!CheckActivity()){
            return ;
        }

        // Sends the text currently shown in the input label.
        ActivityDataManager.Instance.ReqDrawCodeAward(m_inputCode.label.text,true);
    }

    
    
}
