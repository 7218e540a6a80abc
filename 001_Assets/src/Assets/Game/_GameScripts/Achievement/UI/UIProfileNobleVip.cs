/*
 * One VIP level cell in the profile's VIP list. UIProfileNoble calls ShowInfo with a level, which
 * refreshes the claim marker and the locked grey state and can play the level-activation effect
 * once. Start picks the background and number sprites for the level. A click is passed to
 * ClickFun, and level or reward-flag changes from the server refresh the cell while it is enabled.
 */
using UnityEngine;

public class UIVipItem : Controller
{
    public UISprite m_bg;
    public UISprite m_lv;
    public GameObject m_select;
    public UILabel m_txtTip;
    public RegistFunction ClickFun;
    public int m_vipLv;
    public UISprite m_award;
    public GameObject hasVipEff;
    private DataUserInfo user_info;
    void Start()
    {
        user_info = DataUserManager.Singleton().GetUserInfo();
        // Levels 1–3 use "vip1", 4–6 "vip2", 7–9 "vip3" and higher levels "vip4"; for example,
        // level 5 uses "vip2".
        m_bg.spriteName = "vip" + (m_vipLv <= 3 ? "1" : m_vipLv <= 6 ? "2" : m_vipLv <= 9 ? "3" : "4");
        m_lv.spriteName = m_vipLv.ToString();
        m_lv.MakePixelPerfect();
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 9, 
                    OnVipLvChange);
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 19,
                     OnVipDrawFlagChange);
    }

    void OnDisable()
    {
        // The activation effect is turned off whenever the cell is disabled.
        hasVipEff.SetActive(false);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 9, OnVipLvChange);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 19, OnVipDrawFlagChange);
    }

    public void ShowInfo(int lv)
    {
        m_vipLv = lv;
        showDrawState();
        ShowVipState();
        // showDrawState has already refreshed user_info before this check; clearing
        // needPlayVipActivation makes the effect play once, on the player's own level.
        if(user_info.VipLevel == m_vipLv && ProfileDataManager.Instance.needPlayVipActivation)
        {
            hasVipEff.SetActive(true);
            SoundManager.Singleton().m_SoundEffect.Play(SoundID.VIP_LIGHT, -1);
            ProfileDataManager.Instance.needPlayVipActivation = false;
        }
    }

    //显示vip领取按钮
    private void showDrawState()
    {
        user_info = DataUserManager.Singleton().GetUserInfo();
        // The marker shows only for an unlocked level whose bit in vip_forever_reward_flag is
        // still clear.
        bool show = !isDrawVipRewardFinished() && user_info.VipLevel >= m_vipLv;
        m_award.gameObject.SetActive(show);
    }

    public void OnClickVip()
    {
        SoundManager.Singleton().m_SoundEffect.Play(SoundID.BUTTON_NORMAL, -1);
        if (ClickFun != null)
        {
            ClickFun(this);
        }
    }

    private void ShowVipState()
    {
        bool isUnlock = user_info.VipLevel >= m_vipLv;
        m_bg.SetIsGray(!isUnlock);
        m_lv.SetIsGray(!isUnlock);
        m_txtTip.gameObject.SetActive(!isUnlock);
    }

    public void SetSelect(bool bo)
    {
        m_select.gameObject.SetActive(bo);
    }

    //判断该vip等级的奖励是否已经领取
    private bool isDrawVipRewardFinished()
    {
        int step = 1 << m_vipLv;
        return (DataUserManager.Singleton().GetUserInfo().vip_forever_reward_flag & (ulong)step) != 0;
    }

    //收到vip领取标志改变
    private object OnVipDrawFlagChange(object pSender)
    {
        showDrawState();
        return null;
    }

    //收到vip等级改变
    private object OnVipLvChange(object pSender)
    {
        ShowInfo(m_vipLv);
        return null;
    }
}
