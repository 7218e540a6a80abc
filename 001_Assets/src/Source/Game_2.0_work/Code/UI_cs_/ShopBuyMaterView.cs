/*
 * Runs a shop purchase dialog. ShowUI stores the ShopConfigInfo handed in by the UI system, and
 * Start computes and shows the price from it, so ShowUI must run before Start because
 * showViewBynum dereferences m_info. Buttons registered in OnEnable change the quantity and
 * recompute the cost. The buy handler checks that cost against honor or diamonds and checks for
 * free inventory space. It then sends buy requests through ShopDataManager, splitting an order
 * that exceeds a slot's remaining limit into two requests, the second delayed 0.6 seconds.
 */
using System;
using UnityEngine;

public class ShopBuyMaterView : UIBase
{
    public UILabel m_numLabel;
    public UILabel m_introLabel;
    public UILabel m_titleLable;
    public UILabel m_titleTipLable;

    private ShopConfigInfo m_info;
    /// <summary>
    /// Purchase quantity, kept between 1 and 99 by the add and reduce handlers.
    /// </summary>
    private int m_num = 1;
    /// <summary>
    /// Total from the last showViewBynum run; the buy handler checks the balance against this value
    /// rather than recomputing it.
    /// </summary>
    private int cost = 0;
	// Use this for initialization
	void Start () 
    {
        showViewBynum();
	}
    void OnEnable()
    {
        InitButtonMessage(transform);
        RegistFunctionWithButtonID(ButtonID.UIShopBtnID.AddBtn, AddButtonOnClick);
        RegistFunctionWithButtonID(ButtonID.UIShopBtnID.ReduceBtn, ReduceButtonOnClick);
        RegistFunctionWithButtonID(ButtonID.UIShopBtnID.BuyMaterBtn, BuyMaterButtonOnClick);
        RegistFunctionWithButtonID(ButtonID.UIShopBtnID.BuyMaterCloseBtn, CloseButtonOnClick);
    }
    void OnDisable()
    {
        UnRegistFunctionWithButtonID(ButtonID.UIShopBtnID.AddBtn, AddButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIShopBtnID.ReduceBtn, ReduceButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIShopBtnID.BuyMaterBtn, BuyMaterButtonOnClick);
        UnRegistFunctionWithButtonID(ButtonID.UIShopBtnID.BuyMaterCloseBtn, CloseButtonOnClick);
    }
    void showViewBynum()
    {
        m_titleTipLable.text = Localization.Get("COMMON_BUY");
        m_numLabel.text = "" + m_num;
        string strInfo = string.Empty;
        m_titleLable.text = string.Empty;
		// Purchases already made in this slot, used to see how much of Buy_Count is left.
		uint count = ShopDataManager.Singleton().getShopBuyCount((uint)m_info.Slot);  /*已经购买过的次数*/
		if (m_info.Gain_Resource_Type >= (uint)AppItemId.ITEM_START_ID)
		{
			ItemConfigInfo itemConfigInfo = DataConfigItem.Singleton().getItemConfigInfo(m_info.Gain_Resource_Type);
			if (itemConfigInfo != null)
			{
				m_titleLable.text = itemConfigInfo.Name;
				// A nonzero Change_ID prices purchases beyond Buy_Count at the Change_ID entry's
				// price.
				if (m_info.Change_ID != 0)
				{
					if (count >= m_info.Buy_Count)
					{
						ShopConfigInfo  changeInfo = DataConfigShop.Singleton().getShopConfigInfo(m_info.Change_ID);
						if (changeInfo != null)
						{
							cost = (int)changeInfo.Buy_Resource_Value * m_num;
						}
					}
					else if((uint)(count + m_num) <= m_info.Buy_Count)
					{
						cost = (int)m_info.Buy_Resource_Value * m_num;
					}
					else
					{
						// Order crosses the limit: with Buy_Count 5, count 3 and m_num 4, 2 units
						// go at the base price and 3+4-5 = 2 at the changed price.
						cost = (int)(m_info.Buy_Resource_Value * (m_info.Buy_Count - count));
						ShopConfigInfo  changeInfo = DataConfigShop.Singleton().getShopConfigInfo(m_info.Change_ID);
						if (changeInfo != null)
						{
							cost += (int)changeInfo.Buy_Resource_Value * ((int)count + m_num - (int)m_info.Buy_Count);
						}
					}
				}
				else
				{
					cost = (int)m_info.Buy_Resource_Value * m_num;
				}
				strInfo = ShopDataManager.getCostString((ResourceType)m_info.Buy_Resource_Type, cost);
			}
		}
		else
		{
			// Non-item resources use a flat price with no limit split.
			cost = (int)m_info.Buy_Resource_Value * m_num;
			strInfo = ShopDataManager.getCostString((ResourceType)m_info.Buy_Resource_Type, cost);
		}
		m_introLabel.text = strInfo;
    }

    object AddButtonOnClick(object arg)
    {
        if (m_num < 99)
        {
            m_num++;
        }
		showViewBynum();
        return null;
    }
    object ReduceButtonOnClick(object arg)
    {      
        LogManager.Log("减！");
        if (m_num > 1)
        {
            m_num--;
            showViewBynum();
        }
      
        return null;
    }
    object BuyMaterButtonOnClick(object arg)
    {
        LogManager.Log("购买！");
        // Ignores clicks while the delayed second request is pending.
        if (IsInvoking("BuyItemExt"))
        {
            return null;
        }
		
		// The entry type comes from the thousands part of the ID, so ID 3012 gives 3, which skips
		// the balance check and the slot split.
		uint type = m_info.ID/1000;
		string strErr = string.Empty;
		if (type != 3 )// not ITEM_BUY
		{
            if (m_info.Buy_Resource_Type == (uint)ResourceType.kHonor)
            {
                if (DataUserManager.Singleton().GetUserInfo().honor < cost)
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"), Localization.Get("SHOP_25"), new string[] { Localization.Get("COMMON_BUY") }, null, null));
                    CloseButtonOnClick(null);
                    return null;
                }
            }
            else if ((int)DataUserManager.Singleton().GetUserInfo().DiamondCount < cost)
			{
				SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("COMMON_BUY"), Localization.Get("SHOP_0"), new string[] { Localization.Get("COMMON_BUY") }, null, OnUITipButtonClicked2));
				CloseButtonOnClick(null);
				return null;
			}
		}
		// Needs at least one free inventory position, whatever the quantity.
		if (ItemDataManager.Instance.GetCanUsePos() <= 0)
		{
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("SHOP_1"), new string[] { Localization.Get("COMMON_KNOW") }, null, null));
			return null;
		}
        bool isHide = true;
		if (type == 3)// ITEM_BUY
		{
		
		}
		else if (m_info.Slot >= 0 )
		{
			uint count = ShopDataManager.Singleton().getShopBuyCount((uint)m_info.Slot);/*已经购买过的次数*/
			// A Buy_Count of 0 means no limit. With Buy_Count 5, count 3 and m_num 4, this
			// requests 2 now, leaves m_num at 2 for BuyItemExt, and keeps the dialog open until
			// then.
			if ((uint)(count + m_num) > m_info.Buy_Count && m_info.Buy_Count > 0)/*实际购买的次数比限制的多*/
			{
                m_num -= (int)(m_info.Buy_Count - count);
				ShopDataManager.Singleton().reqBuy(m_info.ID, m_info.Buy_Count - count);
                isHide = false;
                Invoke("BuyItemExt", 0.6f);
			}
			else
			{
				ShopDataManager.Singleton().reqBuy(m_info.ID, (uint)m_num);
			}
		}
		else
		{
			ShopDataManager.Singleton().reqBuy(m_info.ID, (uint)m_num);
		}
        if (isHide)
        {
            CloseButtonOnClick(null);
        }

        return null;
    }

    /// <summary>
    /// Called by name through Invoke and IsInvoking, so renaming it breaks both string lookups.
    /// </summary>
    private void BuyItemExt()
    {
        ShopDataManager.Singleton().reqBuy(m_info.Change_ID, (uint)m_num);
        CloseButtonOnClick(null);
    }

    private void OnUITipButtonClicked2(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        // Index 0 is the first tip button. It reopens UIShop on the diamond tab by hiding it and
        // then showing it.
        if (index == 0)//点击了要钻石按钮
        {
            ShowUIInfo info = new ShowUIInfo ();
            info.UIName  = "UIShop";
            info.pSender = Convert.ToUInt32( ShopType.Shop_Diamond);
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShop");
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        }
    }

    object CloseButtonOnClick(object arg)
    {
        LogManager.Log("关闭！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShopBuyMater");
        return null;
    }

    // ShowUIInfo
    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        // Becomes null if pSender is not a ShopConfigInfo.
        m_info = pSender as ShopConfigInfo;
    }

    public  override void HideUI(string Name)
    {
        base.HideUI(Name);
    }
   
	
}
