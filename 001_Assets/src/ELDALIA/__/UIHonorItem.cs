/*
 * Shows one achievement type's icon, greyed when its step is 0, and turns a reward effect on or
 * off. Clicking opens the "UIHonor" view for that type. While enabled, it listens for
 * achievement-change messages and refreshes the effect when the type matches.
 */
using UnityEngine;

public class UIHonorItem : Controller
{
    public UITexture m_icon;
    public uint m_type;
    public GameObject m_eff;
    private AchievementConfigInfo m_config;
    /// <summary>
    /// When false, this blocks clicks and also stops CheckEffect from changing m_eff.
    /// </summary>
    public bool canClick = true;
    void Start()
    {
       
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnUserCheckHonor);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ACHIEVEMENT_CHANGE, OnUserCheckHonor);
    }

    public void ShowInfo(int step)
    {
        //如果该成就没有被激活过
        //那么点亮第一张图，并且灰化
        m_icon.SetIsGray(step == 0);
        if(step == 0)
        {
            // Step 0 becomes 1, so ShowInfo(0) shows the greyed first-stage icon.
            step = 1;
        }
        CheckEffect();
       m_config = DataConfigAchievement.Singleton().GetAchievementConfigInfo(m_type, (uint)step);
        // With no config for this type and step, the current texture stays as it is.
        if(m_config != null)
        {
            m_icon.mainTexture = ResourcesManager.Singleton().LoadIconAchievementTexture(m_config.Icon, true);
            m_icon.MakePixelPerfect();
        }
    }

    public void OnClick()
    {
		 if (!canClick)
            return;
        LogManager.Log(m_type);
        ShowUIInfo showUIinfo = new ShowUIInfo();
        showUIinfo.UIName = "UIHonor";
        // The type goes as the sender, so the opened view knows which achievement to show.
        showUIinfo.pSender = m_type;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIinfo);
    }

    //检查是否需要播放特效
    private void CheckEffect()
    {
        if(canClick)
        {
            bool has = AchievementDataManager.Singleton().HasReward(m_type);
            m_eff.SetActive(has);
        }
    }

    //收到领取通知
    private object OnUserCheckHonor(object pSender)
    {
        zenvodor.protocol.ss2c.RepAchievementChange repAchievementinfo = pSender as zenvodor.protocol.ss2c.RepAchievementChange;
        if (repAchievementinfo != null)
        {
            // Changes to other achievement types leave this item unchanged.
            if (repAchievementinfo.type == m_type)
            {
                CheckEffect();
            }
        }
        return null;
    }
}
