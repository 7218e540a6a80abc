/*
 * Shows the detail popup for one item. ShowUI takes either an owned DataItemInfo, which gets
 * action buttons, or a bare ItemConfigInfo, which gets only name, intro, icon and a single close
 * button. For an owned item, MainType 2 selects the break-down and upgrade actions, and other
 * types get selling with a price line. OnSellClick and OnDemolition act on the stored item, then
 * close the window.
 */
using UnityEngine;
using zenvodor.app.item;

public class UIItemInfoShow : UIBase
{
    public UILabel NameLabel;

    public UILabel IntroLabel;

    public UITexture ItemIcon;

    public UIButton ExitButton;

    public UILabel sellLabel;

    public UIButton sellButton;

    public UILabel okLabel;

    public UIButton OkButton;

    public GameObject m_SellObj;

    public UILabel m_txtSellPrice;

    private DataItemInfo m_info;

    private ItemConfigInfo m_config;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        if (pSender is DataItemInfo)
        {
            this.m_info = (pSender as DataItemInfo);
            this.showInfo();
        }
        else if (pSender is ItemConfigInfo)
        {
            this.m_config = (pSender as ItemConfigInfo);
            // Clearing m_info makes OnSellClick skip any sell or separate request, so the reused
            // sell button here only closes the window.
            this.m_info = null;
            this.ShowInfo2();
            this.sellLabel.text = "确定";
            this.sellButton.gameObject.SetActive(true);
            this.OkButton.gameObject.SetActive(false);
            this.m_SellObj.gameObject.SetActive(false);
            this.sellButton.transform.localPosition = new Vector3(0f, -368f, 0f);
        }
    }

    private void showInfo()
    {
        if (this.m_info == null)
        {
            return;
        }
        // MainType 2 items get the subunit layout: the sell button becomes a break-down button,
        // and an upgrade button appears when a next level exists.
        if (this.m_info.itemConfig.MainType == 2u)
        {
            this.sellLabel.text = "分解";
            SubUnitConfigInfo subUnitConfigInfo = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(this.m_info.itemConfig.ID);
            // Without a next level only one button remains, so it is centred; otherwise the sell
            // button moves 220 units left to sit beside the upgrade button.
            if (subUnitConfigInfo.NextID > 0u)
            {
                if (subUnitConfigInfo.StarsUp_Paper_ID > 0u)
                {
                    this.okLabel.text = "升星";
                }
                else
                {
                    this.okLabel.text = "升级";
                }
                this.OkButton.gameObject.SetActive(true);
                this.sellButton.transform.localPosition = new Vector3(-220f, -368f, 0f);
            }
            else
            {
                this.OkButton.gameObject.SetActive(false);
                this.sellButton.transform.localPosition = new Vector3(0f, -368f, 0f);
            }
            this.sellButton.gameObject.SetActive(true);
            this.m_SellObj.SetActive(false);
        }
        else
        {
            this.OkButton.gameObject.SetActive(false);
            this.sellButton.gameObject.SetActive(true);
            this.sellButton.transform.localPosition = new Vector3(0f, -368f, 0f);
            // The final visibility of both the price line and the sell button follows isSell, so
            // unsellable items show no sell action.
            this.m_SellObj.SetActive(this.m_info.isSell);
            this.sellButton.gameObject.SetActive(this.m_info.isSell);
            this.sellLabel.text = "卖出";
            // Total is unit price times stack size; for example, a unit price of 12 with an amount
            // of 5 shows 60 followed by the unit price 12.
            this.m_txtSellPrice.text = (this.m_info.itemConfig.sell_value * this.m_info.elem.amount).ToString() + "（单价 " + this.m_info.itemConfig.sell_value + "）";
        }
        this.IntroLabel.text = this.m_info.itemConfig.Intro;
        this.NameLabel.text = this.m_info.itemConfig.colorName;
        this.ItemIcon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(this.m_info.itemConfig.Icon, true);
        this.ItemIcon.MakePixelPerfect();
    }

    private void ShowInfo2()
    {
        if (this.m_config == null)
        {
            return;
        }
        this.IntroLabel.text = this.m_config.Intro;
        this.NameLabel.text = this.m_config.colorName;
        this.ItemIcon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(this.m_config.Icon, true);
        this.ItemIcon.MakePixelPerfect();
    }

    public void OnExit()
    {
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIItemInfoBox");
    }

    /// <summary>
    /// Uses the same MainType 2 split as showInfo, so the button sends a separate request or a sell
    /// request to match its label, and it closes even when nothing is sent.
    /// </summary>
    public void OnSellClick()
    {
        if (this.m_info != null)
        {
            if (this.m_info.itemConfig.MainType == 2u)
            {
                ItemDataManager.Instance.ReqItemSeparate(this.m_info, true);
            }
            else
            {
                ItemDataManager.Instance.ReqSellItem(this.m_info, true);
            }
        }
        this.OnExit();
    }

    /// <summary>
    /// Opens the part upgrade screen with the owned item only when it is MainType 2 and has a
    /// subunit config; in every case the info window then closes.
    /// </summary>
    public void OnDemolition()
    {
        if (this.m_info != null && this.m_info.itemConfig.MainType == 2u)
        {
            SubUnitConfigInfo subUnitConfigInfo = DataConfigSubUnit.Singleton().getSubUnitConfigInfo(this.m_info.itemConfig.ID);
            if (subUnitConfigInfo != null)
            {
                PartScreenParamInfo partScreenParamInfo = new PartScreenParamInfo();
                partScreenParamInfo.subItemInfo = this.m_info;
                ShowUIInfo showUIInfo = new ShowUIInfo();
                showUIInfo.UIName = "UIPartUpGrade";
                showUIInfo.pSender = partScreenParamInfo;
                base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
            }
        }
        this.OnExit();
    }
}
