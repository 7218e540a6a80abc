/*
 * One girl slot in the shop, shown in one of three states: activated, owned but not yet activated,
 * or still locked. Each state has its own button, and the slot also shows the icon, level, intro
 * and experience bar. ShowInfo does the lookups and drawing. OnClick then either requests
 * activation, shows a tip with the unlock conditions, or opens the details panel. While enabled,
 * the item redraws when the girl-list event arrives. m_isLock and the cached info and config link
 * these paths, so clicks act on whatever ShowInfo last set.
 */
using UnityEngine;

public class UIGirlItem2 : Controller
{
    /// <summary>
    /// Button states for SetButton; each state shows exactly one of m_btnUp, m_btnEnable and
    /// m_btnUnabel.
    /// </summary>
    const uint BTN_STATE_UP = 0;
    const uint BTN_STATE_ENABLE = 1;
    const uint BTN_STATE_UNABEL = 2;

    // UI组件
    public UISprite m_base;
    public UITexture m_icon;
    public UISprite m_lock;

    public UILabel m_txtName;
    public UILabel m_txtLv;
    public UILabel m_txtIntro;


    public UIButton m_btnUp;
    public UIButton m_btnEnable;
    public UIButton m_btnUnabel;

    public UISlider RateSlider;

    public GameObject unlockEffect; 

#region 属性
    uint id;
    #endregion

    /// <summary>
    /// m_info is the player's data for this girl, null when not owned; m_config is the config
    /// actually shown; m_UnlockConfig is the model named by its UnlockModelID.
    /// </summary>
    bool m_isLock = false;
    DataGirlInfo m_info=null;
    ModelConfigInfo m_config;
    ModelConfigInfo m_UnlockConfig;
    #region Unity函数
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // Registered only while enabled and removed in OnDisable, so hidden items do not redraw on
        // list updates.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
    }
    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
    }
    #endregion
    #region 设置信息和显示

    // config 配表数据
    public void ShowInfo(ModelConfigInfo config)
    {
        // 优先: 它personal有东西
        if (config != null)
        {
            m_info = CarGirlDataManager.Singleton().GetGirlInfo(config.MainID);
        } 

        bool gray = false;
        // An owned girl's own config wins over the passed one, so the slot shows her current
        // model.
        m_config =  (m_info != null) ? m_info.m_Config : config;
        if (m_config != null)
        {
            m_UnlockConfig = DataConfigModel.Singleton().GetModelConfigInfo(m_config.UnlockModelID);
        }

        // Owned girls: lockState 1 means activated and shows the up button; any other value shows
        // the activation button and the lock.
        if (m_info != null)
        {
            //判断是否已经激活
                if (m_info.m_Elem.lockState == 1)
            {
                
                m_isLock = false;
                SetButton(BTN_STATE_UP);
            }
            else
            {
                m_isLock = true;    
                SetButton(BTN_STATE_ENABLE);
            }
        }
        else if(m_config != null && m_config.UnlockCopyID != 0)
        {
            //判断是否已经攻略过关卡
            bool res = DataUserManager.Singleton().GetUserInstance().HadPlayedEle(m_config.UnlockCopyID, m_config.UnlockCopyIDStar);
            // A girl who is not owned counts as unlocked only when two things hold: no unlock
            // model config exists, and HadPlayedEle reports the unlock level as played at its star
            // value. A played level with an existing unlock model still leaves her grayed with the
            // unable button.
            if (m_config != null && m_UnlockConfig == null && res)
            {
                m_isLock = false;
                SetButton(BTN_STATE_UP);
            }
            else
            {
                m_isLock = true;
                gray = true;
                SetButton(BTN_STATE_UNABEL);
            }
        }

        if (m_config != null)
        {
            id = m_config.ID;
            m_icon.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(m_config.Icon, true);
            // 灰色
            m_icon.m_IsGray = gray;
            m_txtName.text = m_config.Name;
            m_txtLv.text = "LV" + m_config.Level;
            m_txtIntro.text = m_config.Intro2;

            ModelConfigInfo nextConfig = DataConfigModel.Singleton().GetModelConfigInfo(m_config.NextModelID);
            if (nextConfig != null)
            {
                // Fill is current exp over the next model's LevelupValue, e.g. exp 30 of 120 gives
                // 0.25; a girl who is not owned shows 0, and one with no next model shows a full
                // bar.
                RateSlider.value = (float)(m_info != null ? m_info.m_Elem.exp : 0) / (float)nextConfig.LevelupValue;
            }
            else
            {
                RateSlider.value = 1;
            }
        }

        m_lock.gameObject.SetActive(m_isLock);

        // 新解锁的美少女，为其开锁动画
        bool bNew = CarGirlDataManager.Singleton().GetNewUnlockGirl(id);
        if (bNew)
        {
            this.Invoke("OpenLock", 0.3f);
        }

    }


    // Btn1: up
    // Bnt2: enable
    // Btn3: unable
    void SetButton(uint state)
    {
        // A state outside the three constants leaves all buttons as they were.
        switch (state)
        {
            case BTN_STATE_UP:
                m_btnUp.gameObject.SetActive(true);
                m_btnEnable.gameObject.SetActive(false);
                m_btnUnabel.gameObject.SetActive(false);
                break;
            case BTN_STATE_ENABLE:
                m_btnUp.gameObject.SetActive(false);
                m_btnEnable.gameObject.SetActive(true);
                m_btnUnabel.gameObject.SetActive(false);
                break;
            case BTN_STATE_UNABEL:
                m_btnUp.gameObject.SetActive(false);
                m_btnEnable.gameObject.SetActive(false);
                m_btnUnabel.gameObject.SetActive(true);
                break;
        }
    }
    #endregion
    #region 界面事件
    public void OnClick()
    {
        if (m_isLock)
        {
            string tipStr = string.Empty;
            // Owned but inactive: the click goes straight to the activation request.
            if (m_info != null)
            {
                OnClickActivation();
                return;
            }
            else
            {
                var userInstance = DataUserManager.Singleton().GetUserInstance();
                bool res = userInstance.HadPlayedEle(m_config.UnlockCopyID, m_config.UnlockCopyIDStar);//角色对应显示的通过某个关卡（除了第一个角色）
                LevelDataInfo levelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(m_config.UnlockCopyID);//通过某关卡解锁此美少女
                // The tip names the unlock level, with one text when it is unplayed and another
                // when played; a missing level config is logged and ends the click only in the
                // unplayed case.
                if (false == res)
                {
                    if (levelInfo == null)
                    {
                        LogManager.LogError("[DataConfigLevel]配置表错误,id = " + m_config.UnlockCopyID);
                        return;
                    }
                    tipStr = Localization.Get("GIRL_TIP_20") + levelInfo.Name + Localization.Get("GIRL_TIP_21");
                }
                else
                {
                    tipStr = Localization.Get("GIRL_TIP_22") + levelInfo.Name;
                }
                ModelConfigInfo unlockInfo = DataConfigModel.Singleton().GetModelConfigInfo(m_config.UnlockModelID);
                if (unlockInfo != null)
                {
                    DataGirlInfo girlInfo = CarGirlDataManager.Singleton().GetGirlInfo(unlockInfo.MainID);
                    int level = 0;
                    if (girlInfo != null)
                        level = girlInfo.m_Elem.level;
                    // The unlock model's girl counts as level 0 when not owned; e.g. required
                    // level 5 with her at level 3 picks the GIRL_TIP_24 text with GIRL_TIP_21
                    // appended.
                    bool res1 = (level >= unlockInfo.Level);
                    if (res1)
                    {
                        tipStr += Localization.Get("GIRL_TIP_23") + unlockInfo.Name + Localization.Get("GIRL_TIP_25") + unlockInfo.Level + Localization.Get("TXT_3");
                    }
                    else
                    {
                        tipStr += Localization.Get("GIRL_TIP_24") + unlockInfo.Name + Localization.Get("GIRL_TIP_25") + unlockInfo.Level + Localization.Get("TXT_3") + Localization.Get("GIRL_TIP_21");
                    }
                }
                TipManager.vPivot = UIWidget.Pivot.Left;
                TipManager.vTitle = Localization.Get("GIRL_TIP_26");
                TipManager.Instance.ShowTip(tipStr);
            }
        }
        else
        {
            // 显示美少女详情
            ShowUIInfo uideta = new ShowUIInfo();
            uideta.UIName = "UIGirlInfoPanel";
            uideta.pSender = id;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uideta);
        }
    }

    public void OnClickActivation()
    {
        // Only sends the request; the slot changes when the girl-list event reaches
        // OnHandleReceiveGirlList.
        CarGirlDataManager.Singleton().ReqActivationGirl(id);
    }



    public void OpenLock()
    {
        EffectHelper.play(unlockEffect);
        // 播放开锁
        SoundManager.Singleton().m_SoundEffect.Play(SoundID.Sound_Unlock);
    }



    /// <summary>
    /// Looks the girl up again by MainID and redraws with her stored config; a girl still not owned
    /// is left as drawn. Always returns null.
    /// </summary>
    object OnHandleReceiveGirlList(object pSender)
    {
        if (this.m_config != null)
        {
            DataGirlInfo info = CarGirlDataManager.Singleton().GetGirlInfo(this.m_config.MainID);
            if (info != null)
            {
                this.ShowInfo(info.m_Config);
            }
        }

        return null;
    }


    #endregion
}
