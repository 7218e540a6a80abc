/*
 * Shows the car gift activity panel, in which the gifts unlock by total diamonds bought. Start
 * runs InitGiftInfo once. InitGiftInfo wires both buttons, caches the gift config and the user
 * record, and fills the grid with one UIShowGiftInfo row per gift. It then sets the main button
 * from CanGetGift. That check is repeated on click, where it either sends a claim request or opens
 * the shop.
 */
using System.Collections.Generic;
using UnityEngine;
using zenvodor.protocol;
using zenvodor.app.item;

public class UIShowActivity : UIBase
{
    /// <summary>
    /// Callback type for ClosingInterface, which the close button invokes after hiding this UI.
    /// </summary>
    public delegate void IsClosingFunction();
    public UILabel buttonLabel;
	public  UIButton closeButton;
    public UIButton okButton;
    public GameObject mainPanel;

    public UIGrid uiGrid;
    public Object itemPrefab;

    List<GiftConfigInfo> giftInfo;
    DataConfigCostGift dataConfigCostGift;
    DataUserInfo userInfo;
    TweenAlpha_Extern tweenAlpha;

    public IsClosingFunction ClosingInterface;
    // Use this for initialization
    void Start()
    {
        InitGiftInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Only activates mainPanel. The gift list and the button state are built once in Start and are
    /// not refreshed here.
    /// </summary>
    public void ShowActivity()
    {
        mainPanel.SetActive(true);
    }

    /// <summary>
    /// Runs once from Start. The null checks mean the config, the user record and the gift rows are
    /// fetched only the first time.
    /// </summary>
    void InitGiftInfo()
    {
        UIEventListener.Get(closeButton.gameObject).onClick = CloseButtonOnClick;
        UIEventListener.Get(okButton.gameObject).onClick = OKButtonOnClick;

        if (dataConfigCostGift == null)
        {
            dataConfigCostGift = DataConfigCostGift.Singleton();
        }
        if (userInfo == null)
        {
            userInfo = DataUserManager.Singleton().GetUserInfo();
        }
        if (giftInfo == null)
        {
            giftInfo = dataConfigCostGift.GetGiftConfigInfo(ConfigRewardType.Car);
            ShowGiftsInfo(giftInfo);
        }
        // While a gift is claimable the button reads as a claim action and the close button is
        // hidden, so the panel can only be left by claiming. Otherwise the button offers recharge
        // and closing is allowed.
        if (CanGetGift() == true)
        {
            buttonLabel.text = "立即领取";
            closeButton.gameObject.SetActive(false);
        }
        else
        {
            buttonLabel.text = "立即充值";
            closeButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A gift counts as claimable when the bought diamonds reach its ResourceValue and
    /// costGiftCount is still below its ID. Only config groups 1 and 2 are checked. For example,
    /// with first = {ResourceValue 100, ID 1}, a user with 150 diamonds bought and costGiftCount 0
    /// can claim; at costGiftCount 1 they cannot.
    /// </summary>
    bool CanGetGift()
    {
        GiftConfigInfo first = dataConfigCostGift.GetGiftResourceValue(1); //第一组礼包
        GiftConfigInfo second = dataConfigCostGift.GetGiftResourceValue(2); //第二组礼包
        // If either group is missing from the config, nothing is claimable, even if the other
        // group qualifies.
        if (first == null || second == null)
        {
            return false;
        }
        if ((userInfo.totalBuyDiamond >= first.ResourceValue && userInfo.costGiftCount < first.ID) || (userInfo.totalBuyDiamond >= second.ResourceValue && userInfo.costGiftCount < second.ID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides this UI by its registered name, then notifies the optional ClosingInterface listener.
    /// </summary>
    void CloseButtonOnClick(GameObject arg)
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShowActivitylInterface");
        if (ClosingInterface != null)
        {
            ClosingInterface();
        }
    }
    void OKButtonOnClick(GameObject arg)
    {
        // The condition is re-evaluated at click time rather than taken from the label set during
        // init.
        if (CanGetGift() == true)
        {
            zenvodor.protocol.c2ss.ReqAwardCostGift getGiftReq = new zenvodor.protocol.c2ss.ReqAwardCostGift();
			SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_AWACD_COST_GIFT, getGiftReq);
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIShowActivitylInterface");
        }
        else
        {
            ShowUIInfo pInfo = new ShowUIInfo();
            pInfo.UIName = "UIShop";
            // Passed to the shop as its sender value.
            pInfo.pSender = 5u;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, pInfo);
        }
    }
    /// <summary>
    /// Rebuilds the grid rows. An empty list returns early and leaves any existing rows in place.
    /// </summary>
    void ShowGiftsInfo(List<GiftConfigInfo> gifts)
    {
        if (gifts.Count == 0)
            return;
        // Children are removed in reverse so that the child indexes stay valid while deleting.
        // DestroyImmediate is used so that Reposition below does not still lay out the old rows.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }
        bool hadGot = false;
        bool canGot = false;
        for (int i = 0; i < gifts.Count; i++)
        {
            GameObject item = CreateNewItem(gifts[i].ID);
            // hadGot and canGot depend on the same diamond threshold and split on costGiftCount >=
            // ID versus < ID, so at most one is true. Both are false when the diamonds bought are
            // below ResourceValue.
            if (userInfo.totalBuyDiamond >= gifts[i].ResourceValue
                && userInfo.costGiftCount >= gifts[i].ID)
            {
                hadGot = true;
            }
            else
            {
                hadGot = false;
            }

            if (userInfo.totalBuyDiamond >= gifts[i].ResourceValue
                && userInfo.costGiftCount < gifts[i].ID)
            {
                canGot = true;
            }
            else
            {
                canGot = false;
            }
            UIShowGiftInfo gift = item.GetComponent<UIShowGiftInfo>();
            gift.ShowGiftInfo(gifts[i], hadGot, canGot);
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// Instantiates itemPrefab under the grid, on the grid's layer, with zeroed position and unit
    /// scale, named by the gift ID so the grid has a stable name per row. It returns null when no
    /// prefab is assigned.
    /// </summary>
    protected GameObject CreateNewItem(uint itemID)
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }
        GameObject item = (GameObject)Instantiate(itemPrefab);
        item.transform.parent = uiGrid.transform;
        NGUITools.SetLayer(item, uiGrid.gameObject.layer);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.name = itemID.ToString();
        return item;
    }



}
