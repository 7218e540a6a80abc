/*
 * Runs the fleet donation panel, where the player gives either tickets (the item with id
 * DataConfigGame.CarTeam_ticketID) or diamonds. Start localizes the labels and calls ShowInfo,
 * which reads both held counts and selects ticket mode if any tickets are held, otherwise diamond
 * mode. Selecting a mode sets m_maxNum to the held amount and fills the input with it. Plus and
 * minus then step m_num, and SetNum clamps what is shown. While the panel is enabled, diamond and
 * ticket changes re-run ShowInfo, and the fleet free event closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFleet2Donate : UIBase
{
    public UILabel m_title;
    public UILabel m_txt1;
    public UILabel m_txt2;
    public UILabel m_txt3;
    public UILabel m_txt4;
    public UILabel m_txt5;
    public UILabel m_txt6;
    public UILabel m_txt7;
    public UILabel m_txt8;
    public UIButton m_btnDonate;

    public UILabel m_txtHasTicketCount;
    public UILabel m_txtHasDiamondCount;
    public UILabel m_txtFunds;
    public UIInput m_numLabel;

    public GameObject selTicket;
    public GameObject selDiamond;

    /// <summary>
    /// Amount stepped by the plus and minus buttons; each mode switch resets it to m_maxNum.
    /// </summary>
    private int m_num = 1;
    /// <summary>
    /// Upper bound for the amount: the held count of whichever currency is selected.
    /// </summary>
    private int m_maxNum ;

    DataUserInfo user_info;

    private void Start()
    {
        m_title.text = Localization.Get("FLEET_DONATE_1");
        m_txt1.text = Localization.Get("FLEET_DONATE_2");
        m_txt2.text = Localization.Get("FLEET_DONATE_3");
        m_txt3.text = Localization.Get("FLEET_DONATE_4");
        m_txt4.text = Localization.Get("FLEET_DONATE_5");
        m_txt5.text = Localization.Get("FLEET_DONATE_6");
        m_txt6.text = Localization.Get("FLEET_DONATE_7");
        m_txt7.text = Localization.Get("FLEET_DONATE_8");
        m_txt8.text = Localization.Get("FLEET_DONATE_9");
        m_btnDonate.GetComponentInChildren<UILabel>().text = Localization.Get("FLEET_DONATE_10");
        ShowInfo();
    }

    private void OnEnable()
    {
        EventDelegate.Add(m_numLabel.onChange, OnChangeInput);

        // The event id is the base char-info-field event plus the diamond field value, so only
        // diamond changes reach OnUserChange.
        RegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Webwsj.CharacterinfoField.CINFO_FIELD_DIAMOND, OnUserChange);
        RegistEvent(GameEvent.EventItem.UPDATE_ITEM_COUNT, OnItemUpdate);
        RegistEvent(GameEvent.EventItem.DEL_ITEM, OnItemUpdate);

        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    private void OnDisable()
    {
        EventDelegate.Remove(m_numLabel.onChange, OnChangeInput);
        UnRegistEvent(GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Webwsj.CharacterinfoField.CINFO_FIELD_DIAMOND, OnUserChange);
        UnRegistEvent(GameEvent.EventItem.UPDATE_ITEM_COUNT, OnItemUpdate);
        UnRegistEvent(GameEvent.EventItem.DEL_ITEM, OnItemUpdate);
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_FREE, OnFreeFleet);
    }

    private void ShowInfo() {
        user_info = DataUserManager.Singleton().GetUserInfo();
        uint dy_card_id = DataConfigGame.CarTeam_ticketID;
        int count = ItemDataManager.Instance.GetHasItemCount(dy_card_id);;
        m_txtHasTicketCount.text = count.ToString();
        m_txtHasDiamondCount.text = user_info.DiamondCount.ToString();

        // Tickets are preferred whenever at least one is held; a count of 0 falls to diamonds.
        // Each refresh event re-runs this, so the mode and the amount reset to the maximum.
        if (count > 0)
            OnClickTicket();
        else
            OnClickDiamond();
    }

    public void OnClickExit()
    {
        LogManager.Log("click -> OnClickExit");
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
    }

    public void OnClickDonate()
    {
        LogManager.Log("click -> OnClickDonate");
        // The active states of selTicket and selDiamond act as the mode flag, and OnClickTicket
        // and OnClickDonate keep them opposite. The amount sent is parsed from the input text, not
        // from m_num, so a typed value is what gets sent.
        if (selTicket.activeSelf)
        {
            FleetDataManager.Instance.ReqItemDonate(uint.Parse(m_numLabel.text), true);
        }
        else if (selDiamond.activeSelf)
        {
            FleetDataManager.Instance.ReqMoneyDonate(uint.Parse(m_numLabel.text), true);
        }
    }

    public void OnClickTicket()
    {
        LogManager.Log("click -> OnClickTicket");
        selTicket.SetActive(true);
        selDiamond.SetActive(false);
        m_maxNum = ItemDataManager.Instance.GetHasItemCount(DataConfigGame.CarTeam_ticketID);
        m_txtFunds.text = m_maxNum.ToString();
        // Example: holding 12 tickets sets the input and m_num to 12, so the whole stock is
        // preselected.
        SetNum(m_maxNum);
        m_num = m_maxNum;
    }

    public void OnClickDiamond()
    {
        LogManager.Log("click -> OnClickDiamond");
        selDiamond.SetActive(true);
        selTicket.SetActive(false);
        m_maxNum = (int)user_info.DiamondCount;
        m_txtFunds.text = m_maxNum.ToString();
        SetNum(m_maxNum);
        m_num = m_maxNum;
    }

    private void SetNum(int num)
    {
        // Clamps only the displayed value into [0, m_maxNum]; m_num itself is not changed here.
        if(num > m_maxNum)
        {
            num = m_maxNum;
        }
        if(num < 0)
            num = 0;
        m_numLabel.text = num.ToString();
    }

    public void OnClickPlus()
    {
        LogManager.Log("click -> OnClickDiamond");
        // Example: with m_num 5 and m_maxNum 5 the value stays 5 and the label is rewritten
        // unchanged.
        if(m_num < m_maxNum)
            m_num++;
        SetNum(m_num);
    }

    public void OnClickMinus()
    {
        LogManager.Log("click -> OnClickDiamond");
        // Stepping never goes below 1; if nothing is held, m_num starts at 0 and stays 0.
        if(m_num > 1)
            m_num--;
        SetNum(m_num);
    }

    private object OnFleetUpdate(object pSender)
    {
        m_txtFunds.text = FleetMyData.Instance().fleet_funds.ToString();
        return null;
    }

    private void OnChangeInput() {
        if (UIInput.current)
        {
            // Mirrors whatever is typed into the input onto the funds label.
            m_txtFunds.text = UIInput.current.label.text;
        }
    }

    private object OnUserChange(object pSender)
    {
        ShowInfo();
        return null;
    }

    private object OnItemUpdate(object pSender)
    {
        // pSender carries the changed item id; only changes to the ticket item trigger a refresh.
        if ((uint)pSender == DataConfigGame.CarTeam_ticketID)
        {
            ShowInfo();
        }
        return null;
    }

    private object OnFreeFleet(object pSender)
    {
        // The panel hides itself by its own object name when the fleet free event arrives.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        return null;
    }
}
