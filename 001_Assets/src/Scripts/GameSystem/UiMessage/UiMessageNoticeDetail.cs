/*
 * Shows the detail panel for a game notice. ShowUI fills title, button text and content from the
 * ContentInfo passed in, hides the cancel button and shows up to four reward slots, choosing an
 * icon loader by award type. Close only hides the panel. Receive hides it and, when the notice
 * lists rewards, asks NoticeDataManager for the award by notice id.
 */
using UnityEngine;
using System;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using zenvodor.app.game_notice;
public class UiMessageNoticeDetail : UIBase
{
    public UILabel m_TitleText;
    public UILabel m_ContentText;
    public UILabel m_RecvButtonText;
    public GameObject m_ItemObj;
    public GameObject m_CancelButton;

    private ulong m_message_idx;
    private UIMessageItemBase.ContentInfo m_content_info;

    void Start()
    {

    }
    void OnEnable()
    {
    }

    void OnDisable()
    {

    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        // pSender must be a ContentInfo; any other type makes this null, and the next line throws.
        m_content_info = pSender as UIMessageItemBase.ContentInfo;
        m_message_idx = m_content_info.id;

        m_TitleText.text = m_content_info.Title;
        m_RecvButtonText.text = m_content_info.Button;

        RepMailListElem tMailListElem = null;
        m_ContentText.text = "  " + m_content_info.Content;
        EmailDataManager.Singleton().m_DicAllMail.TryGetValue(m_message_idx, out tMailListElem);
        // The cancel button is hidden for every notice, whatever its content.
        m_CancelButton.SetActive(false);

        //显示奖励信息
        for (int i = 0; i < 4; i++)
        {

            Transform tChild = OtherTool.GetChildWithName("SpriteFrame" + (i + 1).ToString(), m_ItemObj.transform);
            if (i < m_content_info.m_ListItem.Count)
            {
                UIMessageItemBase.ItemInfo info = m_content_info.m_ListItem[i];
                EAwardType mType = info.mType;//类型
                uint tItemId = info.mItemType;//物品类型

                // An id of 0 logs an error and moves to the next slot. This slot is not hidden,
                // and its texture and label are not set.
                if (tItemId == 0)
                {
                    LogManager.LogError("物品id错误:" + tItemId);
                    continue;
                }


                UITexture m_ListItemTexture = OtherTool.GetChildWithName("ItemTexture", tChild).gameObject.
                    GetComponent<UITexture>();
                // Unlike the email panel, GIRL and CAR awards use their own icon loaders. CHAR_MOD
                // and CAR_MOD share the attribute loader, and types without a case keep the old
                // texture.
                switch (mType)
                {
                    case EAwardType.ITEM:
                        ItemConfigInfo tItemInfo = DataConfigItem.Singleton().getItemConfigInfo(tItemId);
                        m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(tItemInfo.Icon);
                        break;
                    case EAwardType.ATTR:
                        {
                            uint tItemType = tItemId;

                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.GIRL:
                        {
                            uint tItemType = tItemId;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.CAR:
                        {
                            uint tItemType = tItemId;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconCarTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.CHAR_MOD:
                        {
                            uint tItemType = tItemId;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                    case EAwardType.CAR_MOD:
                        {
                            uint tItemType = tItemId;
                            m_ListItemTexture.mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                        }
                        break;
                }

                m_ListItemTexture.MakePixelPerfect();
                m_ListItemTexture.transform.localScale = Vector3.one * 1.2f;


                UILabel m_ListItemFrame = OtherTool.GetChildWithName("Label", tChild).gameObject.
             GetComponent<UILabel>();

                // The count is shown with a plus sign, so a count of 10 reads "+10".
                m_ListItemFrame.text = "+" + info.mItemCount;
            }
            else
            {
                tChild.gameObject.SetActive(false);
            }
        }
    }

    public void OnClickClose()
    {
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UiMessageNoticeDetail");
    }

    public void OnRecvClick()
    {
        base.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UiMessageNoticeDetail");

        // A notice with no rewards sends no request. The (uint) cast keeps only the low 32 bits of
        // the id, so an id of 4294967297 is sent as 1.
        if (m_content_info.m_ListItem.Count > 0)
        {
            NoticeDataManager.Singleton().SendGetNoticeAward((uint)m_content_info.id);
        }
    }
}
