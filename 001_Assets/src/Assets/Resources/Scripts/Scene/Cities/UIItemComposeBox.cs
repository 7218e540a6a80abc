/*
 * Drives the item-combine window: it turns a stack of one owned item into a target item, at a
 * chosen batch count and a currency cost. ShowUI stores the source item, and showInfo reads the
 * combine config and the owned count to set the upper limit. initNumLabel redraws the count and
 * the costs whenever OnAdd or OnReduce changes the count. OnComposeClick checks bag space and both
 * balances, then splits the needed amount across the owned stacks into a request. The server's
 * reply comes back through OnItemOperationResult, which either closes the window or shows the
 * gained items after a short delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.item;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;

public class UIItemCompose : UIBase
{
    public UILabel NameLabel;

    public UILabel NameLabel2;

    public UILabel ItemNumLabel;

    public UILabel ItemNumLabel2;

    public UITexture ItemIcon;

    public UITexture ItemIcon2;

    public UIButton ExitButton;

    public UIButton OkButton;

    public UIButton AddButton;

    public UIButton ReduceButton;

    public UILabel ComposeNumLabel;

    public GameObject goldIcon;

    public GameObject diamondIcon;

    public UILabel costLabel;

    public UILabel diamond_label;

    public GameObject m_goldObj;

    public GameObject m_diamondObj;

    public GameObject m_effObj;

    private DataItemInfo m_info;

    private ItemConfigInfo m_config;

    private ComposeConfigInfo m_composeConfig;

    /// <summary>
    /// Batch count the player picked, kept between 0 and canComposeNum by OnAdd and OnReduce, and
    /// sent as the request count.
    /// </summary>
    private int needComposeNum;

    /// <summary>
    /// Largest batch count the owned stock allows, capped at 99 in showInfo.
    /// </summary>
    private int canComposeNum;

    private uint cost;

    /// <summary>
    /// Kept in a field because delayShow runs later through Invoke and cannot take parameters.
    /// </summary>
    private RepItemShowResult result;

    /// <summary>
    /// Both costs are recomputed from zero on each initNumLabel call and then read by the balance
    /// checks in OnComposeClick.
    /// </summary>
    private int diamondCost = 0;

    private int goldCost = 0;

    private void Start()
    {
    }

    /// <summary>
    /// Blanks the cost labels and hides the cost and effect objects so nothing stale shows before
    /// initNumLabel fills them.
    /// </summary>
    private void Awake()
    {
        this.costLabel.text = string.Empty;
        this.diamond_label.text = string.Empty;
        this.m_diamondObj.SetActive(false);
        this.m_goldObj.SetActive(false);
        this.m_effObj.SetActive(false);
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Registering here and unregistering in OnDisable keeps replies from reaching the window
        // while it is hidden.
        this.InitButtonMessage(base.transform);
        base.RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT, new RegistFunction(this.OnItemOperationResult));
    }

    private void OnDisable()
    {
        base.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ITEM_CLIENT_RESULT, new RegistFunction(this.OnItemOperationResult));
    }

    private object OnItemOperationResult(object pSender)
    {
        this.result = (pSender as RepItemShowResult);
        // The same reply event carries other item actions, so only handcraft replies are handled
        // here.
        if (this.result.action_type == ItemAction.ITEM_ACTION_HANDCRAFT)
        {
            InventoryError err_type = this.result.err_type;
            if (err_type != InventoryError.INVENTORY_ERROR_NONE)
            {
                this.OnExit();
            }
            else
            {
                SoundManager.Singleton().m_SoundEffect.Play("Effects_Composite", -1f);
                // Invoke looks the method up by its name string, so renaming delayShow silently
                // stops the reward popup.
                base.Invoke("delayShow", 0.5f);
            }
        }
        return null;
    }

    /// <summary>
    /// Builds one reward entry per combined unit, each with value 1; for example, an item_count of
    /// 3 gives three separate entries of the same item id.
    /// </summary>
    private void delayShow()
    {
        List<RewardElemInfo> list = new List<RewardElemInfo>();
        for (int i = 0; i < (long)this.result.composeItem.item_count; i++)
        {
            list.Add(new RewardElemInfo
            {
                type = RewardType.ITEM,
                id = this.result.composeItem.item_type_idx,
                value = 1u
            });
        }
        ShowUIInfo showUIInfo = new ShowUIInfo();
        showUIInfo.UIName = "UIGetReward";
        showUIInfo.pSender = list;
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);
        this.m_info = (pSender as DataItemInfo);
        this.showInfo();
    }

    private void showInfo()
    {
        if (this.m_info == null)
        {
            return;
        }
        // Owned count comes from the live inventory, not from the DataItemInfo passed in, so it
        // covers all stacks of this item.
        int hasItemCount = DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(this.m_info.itemConfig.ID);
        this.m_config = this.m_info.itemConfig;
        this.m_composeConfig = DataConfigCompose.Singleton().getConfigInfo(this.m_config.ID);
        // With no combine rule the labels stay unfilled and the count stays unset, so initNumLabel
        // is not reached.
        if (this.m_composeConfig == null)
        {
            return;
        }
        ItemConfigInfo itemConfigInfo = DataConfigItem.Singleton().getItemConfigInfo(this.m_composeConfig.Item_ID);
        this.ItemNumLabel.text = ((hasItemCount > 0) ? hasItemCount.ToString() : string.Empty);
        this.NameLabel.text = this.m_config.colorName;
        this.NameLabel2.text = itemConfigInfo.colorName;
        this.ItemIcon2.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(itemConfigInfo.Icon, true);
        this.ItemIcon2.MakePixelPerfect();
        this.ItemIcon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(this.m_info.itemConfig.Icon, true);
        this.ItemIcon.MakePixelPerfect();
        // Integer division drops any remainder; for example, 25 owned with Com_Num 3 gives 8, and
        // 2 owned gives 0.
        this.canComposeNum = (int)(hasItemCount / (long)((ulong)this.m_composeConfig.Com_Num));
        if (this.canComposeNum > 99)
        {
            this.canComposeNum = 99;
        }
        // The count starts at the maximum, not at 1, so the first cost shown is for the largest
        // batch.
        this.needComposeNum = ((this.canComposeNum > 0) ? this.canComposeNum : 0);
        this.initNumLabel();
    }

    public void OnExit()
    {
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIItemComposeBox");
    }

    public void OnAdd()
    {
        if (this.needComposeNum < this.canComposeNum)
        {
            this.needComposeNum++;
        }
        this.initNumLabel();
    }

    private void initNumLabel()
    {
        this.ComposeNumLabel.text = this.needComposeNum.ToString();
        this.ItemNumLabel2.text = this.needComposeNum.ToString();
        // With fewer than two cost entries the single visible cost sits at the centre; with two or
        // more they are offset 50 units up and down so they do not overlap.
        if (this.m_composeConfig.m_rewardList.Count < 2)
        {
            this.m_goldObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.m_diamondObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            this.m_goldObj.transform.localPosition = new Vector3(0f, -50f, 0f);
            this.m_diamondObj.transform.localPosition = new Vector3(0f, 50f, 0f);
        }
        // Resetting both costs and hiding both objects means a cost kind absent from m_rewardList
        // stays 0 and hidden.
        this.diamondCost = 0;
        this.goldCost = 0;
        this.m_diamondObj.SetActive(false);
        this.m_goldObj.SetActive(false);
        foreach (RewardElemInfo rewardElemInfo in this.m_composeConfig.m_rewardList)
        {
            // Entries are matched only by id 57 or 4; any other id in m_rewardList adds no cost.
            if (rewardElemInfo.id == 57u)
            {
                // Cost scales linearly with the count; for example, 8 batches at a value of 100
                // gives 800.
                this.diamondCost = (int)((long)this.needComposeNum * (long)((ulong)rewardElemInfo.value));
                this.m_diamondObj.SetActive(true);
                this.diamond_label.text = AwardTool.ChangeValue((uint)this.diamondCost, 0);
            }
            else if (rewardElemInfo.id == 4u)
            {
                this.goldCost = (int)((long)this.needComposeNum * (long)((ulong)rewardElemInfo.value));
                this.m_goldObj.SetActive(true);
                this.costLabel.text = AwardTool.ChangeValue((uint)this.goldCost, 0);
            }
        }
    }

    public void OnReduce()
    {
        if (this.needComposeNum > 0)
        {
            this.needComposeNum--;
        }
        this.initNumLabel();
    }

    private void OnUITipButtonClicked1(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        if (index == 0)
        {
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIOnlineRaceModelSelection");
            this.OnExit();
        }
        else if (index == 1)
        {
            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIProfile";
            showUIInfo.pSender = UIProfile.TAG_VIP;
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
            this.OnExit();
        }
    }

    private void OnUITipButtonClicked2(int index, object vObj)
    {
        LogManager.Log("点击了按钮" + index);
        if (index == 0)
        {
            ShowUIInfo showUIInfo = new ShowUIInfo();
            showUIInfo.UIName = "UIShop";
            showUIInfo.pSender = Convert.ToUInt32(ShopType.Shop_Gold);
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
            this.OnExit();
        }
    }

    public void OnComposeClick()
    {
        this.m_effObj.SetActive(false);
        // Checks run in a fixed order (bag space, then the diamondCost balance, then the goldCost
        // balance), and only the first failing check shows a tip.
        if (DataUserManager.Singleton().GetItemDataManager().GetCanUsePos() < 1)
        {
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_1", true), new string[]
            {
                Localization.Get("UITIP_SUBMIT", true)
            }, null, null, null, true, true));
        }
        else if (DataUserManager.Singleton().GetUserInfo().honor < (ulong)((long)this.diamondCost))
        {
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_23", true), new string[]
            {
                Localization.Get("STRING_eONLINE_COMPETITION", true),
                Localization.Get("RACE_REWARD_GOVIP", true)
            }, null, new UITipShowInfo.TipButtonClickCallBack(this.OnUITipButtonClicked1), null, true, true));
        }
        else if (DataUserManager.Singleton().GetUserInfo().CoinCount < (ulong)((long)this.goldCost))
        {
            base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_21", true), new string[]
            {
                Localization.Get("COMMON_BUY", true)
            }, null, new UITipShowInfo.TipButtonClickCallBack(this.OnUITipButtonClicked2), null, true, true));
        }
        else
        {
            // A zero count passes all the balance checks because both costs are then 0, so it is
            // stopped here without sending anything.
            if (this.needComposeNum < 1)
            {
                return;
            }
            List<DataItemInfo> itemList = DataUserManager.Singleton().GetItemDataManager().GetItemList(this.m_config.ID);
            ReqItemCompose reqItemCompose = new ReqItemCompose();
            reqItemCompose.infoList = new List<ReqItemComposeElem>();
            reqItemCompose.rule_id = this.m_composeConfig.Rule_Id;
            reqItemCompose.count = (ushort)this.needComposeNum;
            // Total source units to consume; for example, 8 batches with Com_Num 3 gives 24.
            uint num = (uint)((long)this.needComposeNum * (long)((ulong)this.m_composeConfig.Com_Num));
            for (int i = 0; i < itemList.Count; i++)
            {
                DataItemInfo dataItemInfo = itemList[i];
                ReqItemComposeElem reqItemComposeElem = new ReqItemComposeElem();
                reqItemComposeElem.index = dataItemInfo.elem.slot_idx;
                // Stacks are drained in list order until the total is met; for example, 24 needed
                // from stacks of 10, 10 and 10 gives entries of 10, 10 and 4, and the loop stops
                // at the third stack.
                if (num > dataItemInfo.elem.amount)
                {
                    reqItemComposeElem.item_count = (ushort)dataItemInfo.elem.amount;
                    num -= dataItemInfo.elem.amount;
                    reqItemCompose.infoList.Add(reqItemComposeElem);
                }
                else
                {
                    reqItemComposeElem.item_count = (ushort)num;
                    reqItemCompose.infoList.Add(reqItemComposeElem);
                    break;
                }
            }
            // The request is encoded before it goes out as the event payload.
            reqItemCompose.ToBin();
            base.SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_ITEM_COMPOSE_MATER, reqItemCompose);
            // The effect was switched off at the start of this method, so switching it back on
            // here restarts it for each sent request.
            this.m_effObj.SetActive(true);
        }
    }
}
