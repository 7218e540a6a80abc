/*
 * Shows the detail panel for one girl model. ShowUI takes a model id and resolves its config and
 * the player's girl data; ShowInfo then fills the name, icon, level, intros, remaining validity,
 * level-up cost and select buttons. While enabled, the panel listens for the girl list, girl
 * selection and new-girl events. On a new girl list it rereads the config, detects a level-up and
 * animates the progress bar from the previous exp to the new exp. A new-girl popup opens only once
 * both the new-girl message and the end of the bar animation have arrived, in either order.
 */
using UnityEngine;
using System;
using zenvodor.protocol;
using static zenvodor.protocol.ss2c;


public class UIGirlInfoPanel : UIBase
{
    #region Attrs

    public UILabel m_txt1;
    public UITexture m_icon;
    public GameObject m_eff;
    public UILabel m_txtName;
    public UILabel m_txtRemainTime;//剩余时间
    public UILabel m_txtCurLvIntro;//当前等级信息
    public UILabel m_txtCurLvValue;//当前等级效果
    public UILabel m_txtNextLvIntro;//下一等级信息
    public UILabel m_txtNextLvValue;//下一等级效果

    public UILabel m_txtLv;
    public UILabel m_txtUpNeed;
    public UIButton m_btnCurrent;
    public UIButton m_btnCurrent2;
    public UIButton m_btnUp;
    public UIButton m_btnMaxLv;
    public UIProgressBar RateSlider;
    #endregion

    private DataGirlInfo m_info;
    private ModelConfigInfo m_curConfig;
    private ModelConfigInfo m_nextConfig;
    private UInt32 modelID;
    /// <summary>
    /// Set by ShowTime only when a time-limited girl has less than a day left, so Update redraws
    /// the countdown every frame.
    /// </summary>
    private bool updateTime = false;

    /// <summary>
    /// The previous and current exp. ShowInfo shifts newSlider into oldSlider before reading the
    /// new exp, and OnHandleReceiveGirlList animates between the two.
    /// </summary>
    private float oldSlider;
    private float newSlider;

    /// <summary>
    /// OpenNewGirl needs both flags set to true, and it clears both when it opens the popup.
    /// </summary>
    private bool isChangeFinish = false;
    private bool isNewGirlMsg = false;
    private UInt32 newGirlID;
    // Use this for initialization
    void Start()
    {
        m_txt1.text = Localization.Get("GIRL_9");
        m_btnCurrent.GetComponentInChildren<UILabel>().text = Localization.Get("GIRL_10");
        m_btnUp.GetComponentInChildren<UILabel>().text = Localization.Get("GIRL_11");
        SetTitle(Localization.Get("GIRL_4"));
        ShowInfo();   
        // Progress is exp divided by the next level's LevelupValue; for example, 30 of 120 gives
        // 0.25.
        RateSlider.value = m_nextConfig != null ? (newSlider / m_nextConfig.LevelupValue) : 0;
        // The bar calls SliderChangeFinish when a SlideTo animation ends, which may release a
        // waiting new-girl popup.
        RateSlider.changeFinish = SliderChangeFinish;
        // Plays a random speech entry for argument 2 when one is returned.
        ModelSpeakConfigInfo info = DataConfigModelSpeak.Singleton().GetRandomInfo(2);
        if (info != null)
        {
            SoundManager.Singleton().m_SoundGirls.Play(info.File);
        }
    }

    void Update()
    {
        if (updateTime)
        {
            // ShowTime writes the first countdown text without the GIRL_5 prefix; from the next
            // frame on, this line adds it.
            int times = (int)(m_info.m_Elem.timeliness - TimeUtils.CurrentServerTime);
            if (times > 0)
            {
                m_txtRemainTime.text = Localization.Get("GIRL_5") + TimeUtils.GetTimeToString((uint)(times));
            }
            else
            {
                m_txtRemainTime.text = Localization.Get("GIRL_6"); 
            }            
        }
    }

    void OnEnable()
    {
        InitButtonMessage(transform);
        // Each registration here has a matching UnRegistEvent in OnDisable, so the handlers only
        // run while the panel is enabled.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        RegistEvent(GameEvent.EventGirl.SELECT_GIRL, OnHandleSelectGirl);
        RegistEvent(GameEvent.EventGirl.OPEN_NEW_GIRL, OnHandleOpenNewGirl);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_CAR_GIRL_LIST, OnHandleReceiveGirlList);
        UnRegistEvent(GameEvent.EventGirl.SELECT_GIRL, OnHandleSelectGirl);
        UnRegistEvent(GameEvent.EventGirl.OPEN_NEW_GIRL, OnHandleOpenNewGirl);
    }

    public override void ShowUI(object pSender)
    {
        // A sender of any other type is ignored, and the previous model, config and data stay in
        // place.
        if (pSender is UInt32)
        {
            modelID = (UInt32)pSender;
            m_curConfig = DataConfigModel.Singleton().GetModelConfigInfo(modelID);
            m_info = CarGirlDataManager.Singleton().GetGirlInfo(m_curConfig.MainID);
        }
    }

    void ShowInfo()
    {
        // Config-based fields are filled only after ShowUI has set m_curConfig.
        if (m_curConfig != null)
        {
            ShowTime();
            m_icon.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(m_curConfig.Icon);
            m_txtName.text = m_curConfig.Name;
            m_txtLv.text = "LV" + m_curConfig.Level;
            m_txtCurLvIntro.text = Localization.Get("GIRL_7") + m_curConfig.Intro.Replace("#", "    [-]");
            // When NextModelID resolves to no config, the else branch below treats the girl as max
            // level.
            m_nextConfig = DataConfigModel.Singleton().GetModelConfigInfo(m_curConfig.NextModelID);
        }
        if (m_nextConfig != null)
        {
            m_btnUp.gameObject.SetActive(true);
            m_btnMaxLv.gameObject.SetActive(false);
            m_txtNextLvIntro.gameObject.SetActive(true);
            m_txtNextLvIntro.text = Localization.Get("GIRL_8") + m_nextConfig.Intro.Replace("#", "    [f3b100]");
            oldSlider = newSlider;
            // Missing girl data counts as 0 exp.
            newSlider = (int)(m_info != null ? m_info.m_Elem.exp : 0);            
            // Shows the exp still needed; for example, LevelupValue 120 minus exp 30 shows 90.
            m_txtUpNeed.text = (m_nextConfig.LevelupValue - (uint)newSlider).ToString();           
        }
        else
        {
            m_btnUp.gameObject.SetActive(false);
            m_btnMaxLv.gameObject.SetActive(true);
            m_btnMaxLv.GetComponentInChildren<UILabel>().text = Localization.Get("GIRL_12");//女郎已满级
            m_txtNextLvIntro.gameObject.SetActive(false);
            m_txtNextLvIntro.text = string.Empty;            
            m_txtUpNeed.text = "0";
            RateSlider.value = 1;
        }
        ShowSelectGirl();
    }

    private void ShowSelectGirl()
    {
        // The comparison uses MainID, so any level of the same girl counts as the current
        // selection.
        bool isSel = m_curConfig.MainID == CarGirlDataManager.Singleton().m_selMainID;
        m_btnCurrent.gameObject.SetActive(!isSel);
        m_btnCurrent2.gameObject.SetActive(isSel);
    }

    //时间判断类型不同要有不同显示
    private void ShowTime()
    {
        if (m_info == null)
            return;
        // Type 1 is handled as a deadline in server time and type 2 as a remaining count. Any
        // other type leaves the text unchanged.
        if (m_info.m_Elem.timeliness_type == 1)
        {
            // Casting to long lets a passed deadline come out negative instead of wrapping as
            // unsigned.
            long leftTime = (long)m_info.m_Elem.timeliness - (long)TimeUtils.CurrentServerTime;
            if (leftTime <= 0)
            {
                updateTime = false;
                m_txtRemainTime.text = Localization.Get("GIRL_6");
                return;
            }
            else
            {
                // With at least one whole day left, the text shows days and per-frame updates
                // stop. Under a day, Update takes over with a live countdown.
                uint day = TimeUtils.GetDays((uint)leftTime);
                //超过一天之后就以天为单位
                if (day > 0)
                {
                    updateTime = false;
                    m_txtRemainTime.text = Localization.Get("GIRL_5") + day + "天";
                }
                else
                {
                    updateTime = true;
                    m_txtRemainTime.text = TimeUtils.GetTimeToString((uint)leftTime);
                }
                return;
            }
        }
        else if (m_info.m_Elem.timeliness_type == 2)
        {
            m_txtRemainTime.text = Localization.Get("GIRL_5") + m_info.m_Elem.times + "次";
            return;
        }
    }

    void OnClickReturn()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGirlInfoPanel");
    }

    public void OnClickSetCurrent()
    {
        // The request sends the level-specific config ID, while ShowSelectGirl compares by MainID.
        CarGirlDataManager.Singleton().ReqSelectCarGirl(m_curConfig.ID);
    }

    public void OnClickUp()
    {
        if (m_curConfig == null)
        {
            LogManager.LogError("DataConfigModel error, id = " + modelID);
            return;
        }
        if (m_curConfig.upInfo.isItem)
        {

            // When the items are not enough and the player owns none, only a tip is shown. When
            // the player owns some, the send-rose panel still opens.
            var item = AwardHandle.IsEnough(m_curConfig.upInfo);
            if (!item)
            {
                var nextConfig = ItemDataManager.Instance.GetItemInfo((int)m_curConfig.LevelupType);
                int hasitem = ItemDataManager.Instance.GetHasItemCount(m_nextConfig.upInfo.id);
                int showitem = Mathf.Min((int)m_nextConfig.LevelupValue, hasitem);
                if (hasitem == 0)
                {
                    string showString = Localization.Get("GIRL_1");
                    TipManager.Instance.ShowTip(showString, OnGoRelay, new string[] { Localization.Get("GIRL_2") }, null);
                    return;
                }
            }
            ShowUIInfo showInfo = new ShowUIInfo();
            showInfo.UIName = "UIGirlSendRose";
            showInfo.pSender = m_curConfig;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
        }
        else if (m_curConfig.upInfo.isAttr)
        {
            // Attribute-based upgrades go straight to the server request with no local check.
            CarGirlDataManager.Singleton().ReqUpLvGirl(m_curConfig.ID);
        }
    }

    private void OnGoRelay(int index, object vObj)
    {
        // Only the tip's first button (index 0) does anything.
        if (index == 0)
            CarGirlDataManager.Singleton().CanGoRelay(true);
    }

    private object OnHandleReceiveGirlList(object pSender)
    {
        if (m_curConfig != null)
        {
            // The old level is captured before the config is replaced, so a level-up can be
            // detected after ShowInfo.
            int oldLv = (int)m_curConfig.Level;
            var newInfo = CarGirlDataManager.Singleton().GetGirlInfo(m_curConfig.MainID);
            if (newInfo != null)
            {
                // Without girl data, the old config is kept and the view is redrawn from it.
                m_curConfig = newInfo.m_Config;
            }
            ShowInfo();
            if (oldLv < m_curConfig.Level)
            {
                var info = DataConfigModelSpeak.Singleton().GetRandomInfo(4);
                if (info != null)
                {
                    SoundManager.Singleton().m_SoundGirls.Play(info.File);
                }
                EffectHelper.play(m_eff);
            }
            if (m_nextConfig != null)
            {
                // The number of levels gained is passed to SlideTo; for example, level 3 to level
                // 4 gives 1. A drop is clamped to 0.
                uint times = (uint)Math.Max(0, m_curConfig.Level - oldLv); 
                // When exp did not rise (for example 100 then 20 after a level-up), the bar starts
                // from 0. Otherwise it starts from the old exp: 30 to 60 of 120 slides 0.25 to 0.5
                // at speed 1/0.25 = 4. No change uses speed 10, which avoids dividing by zero.
                float oldValue = (newSlider <= oldSlider) ? 0 : oldSlider;
                float fromValue = oldValue / m_nextConfig.LevelupValue;
                float toValue = newSlider / m_nextConfig.LevelupValue;
                float speed = (toValue - fromValue == 0) ? 10f : 1f / (toValue - fromValue);
                RateSlider.SlideTo(fromValue, toValue, speed, times);
            }            
            else
            {
                // At max level the bar is held full.
                RateSlider.SlideTo(1, 1);
            }
        }
        return null;
    }

    private object OnHandleSelectGirl(object pSender)
    {
        ShowSelectGirl();
        return null;
    }

    private object OnHandleOpenNewGirl(object pSender)
    {
        isNewGirlMsg = true;
        // pSender must be a boxed UInt32.
        newGirlID = (UInt32)pSender;
        OpenNewGirl();
        return null;
    }

    //在结束之后检查是否要开启新的女郎显示界面
    void SliderChangeFinish()
    {
        isChangeFinish = true;
        OpenNewGirl();
    }

    void OpenNewGirl()
    {
        // The message and the animation end can arrive in either order; whichever comes second
        // opens the popup.
        if (isNewGirlMsg && isChangeFinish)
        {
            isNewGirlMsg = false;
            isChangeFinish = false;
            ShowUIInfo showInfo = new ShowUIInfo();
            showInfo.UIName = "UINewGirlOpen";
            showInfo.pSender = newGirlID;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
        }
    }
}
