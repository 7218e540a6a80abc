/*
 * Drives the recharge activity panel, which has id 2. It lists the activity's configured rewards
 * and sets one button from the player's recharge state. Award items are created once per reward
 * index, cached, and shown or hidden as the panel is enabled or disabled. The panel redraws when
 * the server changes either of two user fields. The button opens the shop if nothing has been
 * bought, requests the gift reward if a purchase exists but the gift is unclaimed, and otherwise
 * is grayed and does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIActivityRecharge : UIActivityBase
{
    public UILabel m_intro;//说明
    public GameObject m_btnEffect;//按钮特效
    //按钮
    public UIButton m_btnRecharge;

    public UIGrid m_grid;
    public UIActivityRechargeAward m_awardItemPrefab;
    /// <summary>
    /// Award items keyed by reward index. Entries are added here but never removed.
    /// </summary>
    private Dictionary<int, UIActivityRechargeAward> m_itemAwardDic = new Dictionary<int, UIActivityRechargeAward>();

    #region
    void Awake()
    {
        act_id = 2;
        Init();
    }

    // Use this for initialization
    void Start()
    {
        m_intro.text = Localization.Get("UIActivity_33");
        ShowInfo();
    }
    
    void OnEnable()
    {
        // Each user info field has its own event id: the base id plus the field index. These are
        // registered on enable and dropped on disable, so a hidden panel does not redraw.
        RegistEvent((int)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (int)(eChangeCharInfoAttrIdx.SC_CHARINFO_BUY_DIAMOND), OnUserChange);
        RegistEvent((int)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (int)(eChangeCharInfoAttrIdx.SC_CHARINFO_COST_GIFT), OnUserChange);
        // On first activation Unity calls OnEnable before Start, so ShowInfo runs twice then.
        ShowInfo();
        // Reactivates the items that OnDisable hid.
        ShowAwadList();
    }
    void OnDisable()
    {
        UnRegistEvent((int)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (int)(eChangeCharInfoAttrIdx.SC_CHARINFO_BUY_DIAMOND), OnUserChange);
        UnRegistEvent((int)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (int)(eChangeCharInfoAttrIdx.SC_CHARINFO_COST_GIFT), OnUserChange);
        HideAwardList();
    }

    void ShowInfo()
    {
        DataUserInfo user_info = DataUserManager.Singleton().GetUserInfo();
        // The reward list is built only when act_config exists. The button state below is updated
        // either way.
        if (act_config != null)
        {
            {
                int count = act_config.reward_list.Count;
                for (int i = 0; i < count; i++)
                {
                    RewardShowInfo reward = AwardHandle.GetRewardShowInfo(act_config.reward_list[i]);
                    UIActivityRechargeAward item = null;
                    if (!m_itemAwardDic.TryGetValue(i, out item))
                    {
                        item = CreateAwardItem();
                        m_itemAwardDic[i] = item;
                    }
                    item.name = "award" + i;
                    item.gameObject.SetActive(true);
                    item.ShowInfo(act_config.reward_list[i]);
                }
            }

            // Runs after every item is active, so the grid lays them all out.
            m_grid.Reposition();
        }

        string btn_str = string.Empty;

        // There are three states. totalBuyDiamond of 0 or less gives the recharge label. A
        // purchase with costGiftCount 0 or less gives the claim label. Anything else is grayed
        // with its effect off. For example, totalBuyDiamond 60 with costGiftCount 0 takes the
        // second branch.
        if (user_info.totalBuyDiamond <= 0)//充值玩家
        {
            btn_str = Localization.Get("UIActivity_18");
            m_btnRecharge.GetComponent<UISprite>().SetIsGray(false);
            m_btnEffect.SetActive(true);
        }
        else if (user_info.costGiftCount <= 0)
        {
            btn_str = Localization.Get("UIActivity_17");
            m_btnRecharge.GetComponent<UISprite>().SetIsGray(false);
            m_btnEffect.SetActive(true);
        }
        else
        {
            btn_str = Localization.Get("UIActivity_11");
            m_btnRecharge.GetComponent<UISprite>().SetIsGray(true);
            m_btnEffect.SetActive(false);
        }

        m_btnRecharge.GetComponentInChildren<UILabel>().text = btn_str;

    }

    private UIActivityRechargeAward CreateAwardItem()
    {
        UIActivityRechargeAward item = (UIActivityRechargeAward)UnityEngine.Object.Instantiate((UnityEngine.Object)m_awardItemPrefab);
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, m_grid.gameObject);
        NGUITools.SetLayer(item.gameObject, m_grid.gameObject.layer);
        return item;
    }

    private void HideAwardList()
    {
        foreach (UIActivityRechargeAward item in m_itemAwardDic.Values)
        {
            item.gameObject.SetActive(false);
        }
    }

    void ShowAwadList()
    {
        foreach (UIActivityRechargeAward item in m_itemAwardDic.Values)
        {
            item.gameObject.SetActive(true);
        }
    }
    #endregion

    #region btn clicked
    public void OnClickRecharge()
    {
        // Nothing happens unless CheckActivity passes.
        if (!CheckActivity()) return;
        DataUserInfo user_info = DataUserManager.Singleton().GetUserInfo();
        // Uses the same tests as ShowInfo. In the third, grayed state a click does nothing.
        if (user_info.totalBuyDiamond <= 0)//充值玩家
        {
            GoRecharge();
        }
        else if (user_info.costGiftCount <= 0)
        {
            GoGetAward();
        }
    }
    #endregion

    #region 前往充值
    void GoRecharge()
    {
        ShowUIInfo uiinfo = new ShowUIInfo();
        uiinfo.UIName = "UIShop";
        // Passes the activity as the shop's open sender.
        uiinfo.pSender = (UInt32)GameDefine.eShopOpenSender.kOpenSenderActivity;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiinfo);
    }
    #endregion

    #region 领取奖励
    void GoGetAward()
    {
        ActivityDataManager.Instance.ReqAwardCostGift();
    }
    #endregion

    /// <summary>
    /// Ignores the payload and redraws from the current user info.
    /// </summary>
    object OnUserChange(object pSender)
    {
        ShowInfo();
        return null;
    }

}
