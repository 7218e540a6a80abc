/*
 * Shows one notice entry in a message list, with its intro text and up to six reward icons. After
 * the base InitInfo call, the intro text goes into the content label. ShowInfo chooses each
 * reward's icon by award type, hides the reward row when there are no rewards, and hides frames
 * past the last reward. Both click paths open the notice detail UI by sending a show-UI event that
 * carries the content info.
 */
using UnityEngine;
using static GameEvent;
using zenvodor.app.game_notice;

/// <summary>
/// 新闻项
/// </summary>
public class UIMessageNoticeItem : UIMessageItemBase
{
    public GameObject m_ItemRoot;
    public UILabel m_NoRewardLabel;
    /// <summary>
    /// Slot textures are indexed in step with the reward list, so reward i always draws into slot
    /// i.
    /// </summary>
    public UITexture[] m_ListItemTexture = new UITexture[6];
    public UISprite[] m_ListItemFrame = new UISprite[6];

    void Start()
    {
        m_ItemType = EMsgItemType.NOTICE;
    }
    public override void InitInfo(int idx, ContentInfo info)
    {
        base.InitInfo(idx, info);
        // Reads m_ContentInfo rather than the parameter, so it depends on the base call having
        // filled that field first.
        m_ContentLabel.text = m_ContentInfo.Intro;
    }

    protected override void ShowInfo()
    {
        base.ShowInfo();

        // An empty reward list hides the whole reward row instead of showing empty frames.
        if (m_ContentInfo.m_ListItem.Count == 0)
        {
            m_ItemRoot.SetActive(false);
        }
        else
        {
            m_ItemRoot.SetActive(true);
            for (int i = 0; i < m_ContentInfo.m_ListItem.Count; i++)
            {
                ItemInfo info = m_ContentInfo.m_ListItem[i];
                EAwardType mType = info.mType;//类型
                uint tItemId = info.mItemType;//物品类型

                // A zero id is logged and skipped, and its slot keeps whatever texture and scale
                // it already had.
                if (tItemId == 0)
                {
                    LogManager.LogError("物品id错误:" + tItemId);
                    continue;
                }

                switch (mType)
                {
                    case EAwardType.ITEM:
                        // Item rewards look up a config entry to get the icon name, and an unknown
                        // id is logged and skipped the same way as a zero id.
                        ItemConfigInfo tItemInfo = DataConfigItem.Singleton().getItemConfigInfo(tItemId);
                        if (tItemInfo == null)
                        {
                            LogManager.LogError("物品id错误:" + tItemId);
                            continue;
                        }
                        this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(tItemInfo.Icon);
                        break;
                    case EAwardType.ATTR:
                        {
                            uint tItemType = tItemId;

                            // For non-item rewards the id itself, as a decimal string, names the
                            // icon; for example, id 12 loads icon "12".
                            this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.GIRL:
                        {
                            uint tItemType = tItemId;
                            this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.CAR:
                        {
                            uint tItemType = tItemId;
                            this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconCarTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.CHAR_MOD:
                        {
                            uint tItemType = tItemId;
                            // Character mods and car mods use the same attribute icon loader as
                            // ATTR.
                            this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.CAR_MOD:
                        {
                            uint tItemType = tItemId;
                            this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                }

                // The icon is reset to the texture's native size and then scaled up by 10%, so a
                // 64-pixel icon ends up about 70 pixels.
                this.m_ListItemTexture[i].MakePixelPerfect();
                this.m_ListItemTexture[i].transform.localScale = Vector3.one * 1.1f;
            }

            // Frames after the last reward are hidden; for example, with 2 rewards and 6 frames,
            // frames 2 through 5 become inactive.
            for (int i = m_ContentInfo.m_ListItem.Count; i < m_ListItemFrame.Length; i++)
            {
                this.m_ListItemFrame[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// This handler and HandleClick both open the same detail view.
    /// </summary>
    public void OnRecvClick()
    {
        ShowDetail();
    }

    public override void HandleClick()
    {
        ShowDetail();
    }

    private void ShowDetail()
    {
        ShowUIInfo info = new ShowUIInfo();
        // The content info travels as pSender to the detail UI named on the next line.
        info.pSender = m_ContentInfo;
        info.UIName = "UiMessageNoticeDetail";
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }
}
