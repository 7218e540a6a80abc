/*
 * Shows one slot of the login reward grid. Init stores the slot's claim state, selection, config
 * type, value and date, and Start draws them later, so Init must run before this component's
 * Start. Start picks the claimed or date look and the select or normal background, then loads an
 * icon by award type. SetRewarded switches the slot to its claimed look and is also called from
 * outside when a claim succeeds.
 */
using UnityEngine;
using zenvodor.app.game_notice;

public class UILoginRewardItem : MonoBehaviour
{
    public UISprite m_itemRootSprite;
    public UITexture m_itemTexture;
    public UILabel m_itemCountLabel;
    public UILabel m_moneyCountLabel;
    public UILabel m_dateLabel;
    public UISprite m_backgroundSprite;
    public UISprite m_RewardStateSprite;
    public UISprite m_MoneySprite;

    bool m_isSelect;
    bool m_isReward;
    uint m_index;

    public uint m_mainType;
    /// <summary>
    /// Read by UILoginReward to choose the currency animation, and used here as the icon id.
    /// </summary>
    public uint m_typeArr;
    string m_valueArr;
    string m_date = string.Empty;

    /// <summary>
    /// Static, so one value is shared by every slot; UILoginReward resets it in Awake.
    /// </summary>
    public static bool IS_VIP_ITEM = false;

    public void Init(bool isReward, bool isSelect, uint index, uint mainType, uint typeArr, string valueArr, string date)
    {
        m_isReward = isReward;
        m_isSelect = isSelect;
        m_index = index;
        m_mainType = mainType;
        m_typeArr = typeArr;
        m_valueArr = valueArr;
        m_date = date;
    }

    // Use this for initialization
    void Start()
    {
        ShowBackImage();
        ShowReward();
    }

    public void SetRewarded()
    {
        // Hides the amount, currency sprite and icon, shows the claimed marker, and sets the date
        // label to the claimed text in green.
        this.m_RewardStateSprite.gameObject.SetActive(true);
        m_moneyCountLabel.gameObject.SetActive(false);
        m_MoneySprite.gameObject.SetActive(false);
        m_itemTexture.gameObject.SetActive(false);
        this.m_dateLabel.text = "已领取";
        this.m_dateLabel.GetComponent<UILabel>().color = new Color(0.47843137254902f, 0.95294117647059f, 0.02745098039216f);
    }

    void ShowBackImage()
    {
        // Unclaimed slots hide the claimed marker and show the config date.
        if (!m_isReward)
        {
            m_RewardStateSprite.gameObject.SetActive(false);
            m_dateLabel.text = m_date;
        }
        else
        {
            this.SetRewarded();
        }

        if (IS_VIP_ITEM)
        {
            if (m_isSelect)
            {
                m_backgroundSprite.spriteName = "select";
            }
            else
            {
                m_backgroundSprite.spriteName = "normal";
            }
        }
        else
        {
            if (m_isSelect)
            {
                m_backgroundSprite.spriteName = "select";
            }
            else
            {
                m_backgroundSprite.spriteName = "normal";
            }
        }
    }

    void ShowReward()
    {
        // The label shows the raw value string from config.
        m_moneyCountLabel.text = m_valueArr;
        uint itemId = m_typeArr;
        // The main type decides whether m_typeArr is looked up as an item id or used as an
        // attribute, girl or car icon id; other types leave the texture unchanged.
        switch ((EAwardType)m_mainType)
        {
            case EAwardType.kItem:
                ItemConfigInfo itemConfigInfo = DataConfigItem.Singleton().getItemConfigInfo(itemId);
                // A missing item config logs the id and clears the texture.
                if (itemConfigInfo == null)
                {
                    LogManager.LogError("item error, id is:" + itemId);
                    m_itemTexture.mainTexture = null;
                }
                else
                {
                    m_itemTexture.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(itemConfigInfo.Icon.ToString(), true);
                    m_itemTexture.MakePixelPerfect();
                }
                break;
            case EAwardType.kAttr:
                m_itemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(itemId.ToString(), true);
                m_itemTexture.MakePixelPerfect();
                break;
            case EAwardType.kGirl:
                m_itemTexture.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(itemId.ToString(), true);
                m_itemTexture.MakePixelPerfect();
                break;
            case EAwardType.kCar:
                m_itemTexture.mainTexture = ResourcesManager.Singleton().LoadIconCarTexture(itemId.ToString(), true);
                m_itemTexture.MakePixelPerfect();
                // Car icons are drawn at 1.5 times the pixel-perfect size.
                m_itemTexture.transform.localScale = Vector3.one * 1.5f;
                break;
            default:
                break;
        }
    }
}
