/*
 * Drives the VIP page of the profile. m_VipLv is the level being viewed, which starts at the
 * player's own level (at least 1) and changes when a level cell is clicked. m_UserInfo holds the
 * player's real data. Start fills the privilege list, the button label and the gap to the next
 * level, builds one UIVipItem per level and scrolls the list. While enabled, server field-change
 * events at offsets 9, 19 and 20 refresh the matching parts. The buy button either opens the
 * recharge shop or claims the viewed level's reward, depending on whether that reward can be
 * claimed now.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIProfileNoble : Controller
{
    public UILabel AgainAddMoneyLabel;
    
    public UILabel m_txtPrivilegeTitle;
    
    public UILabel GiftLabel;
    
    public UILabel m_txtDrawButton;
    public GameObject BuyButton;
    public UIButton m_btnDraw;
    public UISprite m_drawBgLight;
    public UISprite m_drawBgNoLight;
    public UILabel m_txtCurVipLv;
    public UILabel m_txtNextVipLv;

    public UIScrollView ScrollView;
    public UIVipItem VipItemPrefab;
    public UIGrid m_grid;
    public GameObject m_intro;
    public UILabel BtnLabel;

    private UIVipItem m_curVipItem;
    private VipConfigInfo m_VipConfig;
    private DataUserInfo m_UserInfo;
    /// <summary>
    /// The level being viewed, which is not necessarily the player's own VipLevel.
    /// </summary>
    private int m_VipLv;
    private uint m_maxVipLv;
    Dictionary<int, UIVipItem> m_itemDic = new Dictionary<int, UIVipItem>();

    void Start()
    {
        m_UserInfo = DataUserManager.Singleton().GetUserInfo();
        // A level-0 player views VIP1 first.
        m_VipLv = Mathf.Max(1,m_UserInfo.VipLevel);
        m_maxVipLv = DataConfigVip.Singleton().maxLv;

        showVipInfo();
        showLvIntro();
        showVipList();
        // Math.Min(0, 5 - level) gives 0 for levels up to 5 and a negative value above that; for
        // example, level 8 gives -3.
        int vipLv = System.Math.Min(0, 5 - m_VipLv);
        ScrollView.ScrollTo(vipLv, false);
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
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 20, OnAddMoneyChange);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 9, OnVipLvChange);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 19, OnVipDrawFlagChange);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + 20, OnAddMoneyChange);
    }

    private void showVipInfo()
    {
        // m_VipConfig is cached here; OnClickDrawButton checks free bag space against its
        // RewardArr.
        m_VipConfig = DataConfigVip.Singleton().GetConfigInfo(m_VipLv);
        m_txtPrivilegeTitle.text = "VIP" + m_VipLv + "特权";
        showRewardIntro();
        showDrawState();
    }

    //显示差距等级信息
    private void showLvIntro()
    {
        // This uses the player's real level, not the viewed one; at the top level there is no next
        // config, so the hint is hidden.
        int lv = DataUserManager.Singleton().GetUserInfo().VipLevel;
        VipConfigInfo config = DataConfigVip.Singleton().GetConfigInfo(lv + 1);
        m_txtCurVipLv.text = lv.ToString() + "级";
        if(config != null)
        {
            m_intro.SetActive(true);
            // Diamonds still needed are the next level's Diamomd minus totalBuyDiamond, cast to
            // int and clamped at 0. Example: 500 needed with 320 bought shows 180.
            AgainAddMoneyLabel.text = Mathf.Max(0,(int)(config.Diamomd - m_UserInfo.totalBuyDiamond)).ToString();
            m_txtNextVipLv.text = "成为VIP" + config.ID;
        }
        else
        {
            m_intro.SetActive(false);
            m_txtNextVipLv.text = string.Empty;
            AgainAddMoneyLabel.text = "0";
        }
    }

    //显示vip特权奖励
    private void showRewardIntro()
    {
        string tip = string.Empty;
        // Each reward string goes on its own line.
        VipConfigInfo config = DataConfigVip.Singleton().GetConfigInfo(Mathf.Max(1,m_VipLv));
        for (int i = 0; i < config.RewardArr.Length; i++)
        {
            tip += config.RewardArr[i];
            tip += "\n";
        }
        GiftLabel.text = tip;
    }

    //显示奖励领取按钮状态
    private void showDrawState()
    {
        bool hasDraw = isDrawVipRewardFinished();
        // The label reads recharge once the viewed level's reward is claimed or that level is
        // above the player's; otherwise it reads claim. OnClickBuyButton uses the same test.
        if (hasDraw || m_VipLv > m_UserInfo.VipLevel)
        {
            BtnLabel.text = "充值";
        }
        else
        {
            BtnLabel.text = "领取";
        }
    }

    //显示vip列表
    private void showVipList()
    {
        int vipLv = DataUserManager.Singleton().GetUserInfo().VipLevel ;
        UIVipItem item;
        // Levels run from 1 up to m_maxVipLv inclusive; cells are kept in m_itemDic by level, so a
        // later call reuses them.
        for (int i = 1; i <= m_maxVipLv; i++ )
        {
            if (!m_itemDic.TryGetValue(i, out item))
            {
                item = CreateItem();
            }
            item.name = "item" + i;
            item.ShowInfo(i);
            if (m_VipLv == i)
            {
                m_curVipItem = item;
                m_curVipItem.SetSelect(true);
            }
            item.ClickFun = OnClickVipButton;
            m_itemDic[i] = item;
        }
        m_grid.Reposition();
    }

    //创建vipitem的预制物体
    private UIVipItem CreateItem()
    {
        UIVipItem item = UnityEngine.Object.Instantiate(VipItemPrefab) as UIVipItem;
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_grid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_grid.gameObject.layer);
        return item;
    }

    //点击充值按钮
    public void OnClickBuyButton()
    {

        bool hasDraw = isDrawVipRewardFinished();
        if (hasDraw || m_VipLv > m_UserInfo.VipLevel)
        {
            ShowUIInfo showUIinfo = new ShowUIInfo();
            showUIinfo.UIName = "UIShop";
            //充值页
            showUIinfo.pSender = 5u;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIinfo);
        }
        else
        {
            OnClickDrawButton();
        }
    }


    //点击奖励领取按钮
    public void OnClickDrawButton()
    {
        //如果当前vip等级大于玩家vip等级
        if (m_VipLv > m_UserInfo.VipLevel)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT,
                      new UITipTextShowInfo("VIP等级不足", 2.0f));
            return;
        }

        //如果已经领取过了
        if (isDrawVipRewardFinished())
        {
            return;
        }

        //如果背包已满
        if (DataUserManager.Singleton().GetItemDataManager().GetCanUsePos() <= m_VipConfig.RewardArr.Length)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIPTEXT,
                      new UITipTextShowInfo("背包容量不足!", 2.0f));
            return;
        }
        zenvodor.protocol.c2ss.ReqReceiveVIPPresent info = new zenvodor.protocol.c2ss.ReqReceiveVIPPresent();
        // Sends the bit for the viewed level; for level 3 the flag is 1 << 3 = 8.
        info.reward_flag = ( uint )(1 << m_VipLv);
        SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ACHIEVEMENT_TEST, info);
    }

    //点击vip等级按钮
    public object OnClickVipButton(object arg)
    {
        UIVipItem item = arg as UIVipItem;
        // Clicking the cell that is already selected does nothing.
        if (item == null || m_curVipItem == item)
        {
            return null;
        }
        if(m_curVipItem != null)
        {
            m_curVipItem.SetSelect(false);
        }
        m_curVipItem = item;
        m_curVipItem.SetSelect(true);
        m_VipLv = m_curVipItem.m_vipLv;
        
        showVipInfo();
        return null;
    }

    //vip等级改变
    private object OnVipLvChange(object pSender)
    {
        m_UserInfo = DataUserManager.Singleton().GetUserInfo();
        showVipInfo();
        showLvIntro();
        // Scrolls by the player's new real level, using the same formula as Start.
        int vipLv = System.Math.Min(0, 5 - m_UserInfo.VipLevel);
        ScrollView.ScrollTo(vipLv, false);
        return null;
    }

    //vip领取标志更新
    private object OnVipDrawFlagChange(object pSender)
    {
        showDrawState();
        return null;
    }

    //差距钻石更新
    private object OnAddMoneyChange(object pSender)
    {
        showLvIntro();
        return null;
    }

    //判断该vip等级的奖励是否已经领取
    private bool isDrawVipRewardFinished()
    {
        // Tests bit m_VipLv of vip_forever_reward_flag; the shift is done on an int before the
        // widening to ulong.
        int step = 1 << m_VipLv;
        return (DataUserManager.Singleton().GetUserInfo().vip_forever_reward_flag & (ulong)step) != 0;
    }


}
