/*
 * Shows one email row in the message list. After the base fills the text, it lays out reward
 * icons. Each entry in m_ListItem gets an icon looked up through the item config, each attribute
 * entry follows in the next slots, and frames past the last used slot are hidden. Both the button
 * handler and HandleClick send a read-mail request for this message's id.
 */
using UnityEngine;
using static GameEvent;
using static zenvodor.protocol.ss2c;
using zenvodor.app.mail;



public class UIMessageEmailItem : UIMessageItemBase
{
	public GameObject m_ItemRoot;
	public UILabel m_NoRewardLabel;
    public UITexture[] m_ListItemTexture = new UITexture[6];
    public UISprite[] m_ListItemFrame = new UISprite[6];

    void Start()
    {
		m_ItemType =    EMsgItemType.EMAIL;
    }
    public override void InitInfo(int idx, UIMessageItemBase.ContentInfo info)
    {
        base.InitInfo(idx, info);
        
    }
    protected override void ShowInfo()
    {
        base.ShowInfo();

        // With no items and no attributes, the whole reward area is hidden and no slot is touched.
        if (m_ContentInfo.m_ListItem.Count == 0 && m_ContentInfo.m_ListAttr.Count == 0)
		{
            m_ItemRoot.SetActive(false);
		}
		else
		{
            m_ItemRoot.SetActive(true);
            for (int i = 0; i < m_ContentInfo.m_ListItem.Count; i++)
            {
                uint tItemId = m_ContentInfo.m_ListItem[i].mItemType;
                ItemConfigInfo tItemInfo = DataConfigItem.Singleton().getItemConfigInfo(tItemId);

                // An unknown item id logs an error and clears that slot's texture, and the loop
                // then moves on to the next item.
                if (tItemInfo == null)
                {
                    LogManager.LogError("item error, id is:" + tItemId);
                    this.m_ListItemTexture[i].mainTexture = null;
                }
                else
                {
                    this.m_ListItemTexture[i].mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(tItemInfo.Icon);
                    this.m_ListItemTexture[i].MakePixelPerfect();
                    this.m_ListItemTexture[i].transform.localScale = Vector3.one * 1.1f;
                }
            }
            for (int i = 0; i < m_ContentInfo.m_ListAttr.Count; i++)
            {
                uint tItemType = m_ContentInfo.m_ListAttr[i].mItemType;

                // Attribute icons are offset by the item count. With 2 items and 1 attribute, the
                // attribute goes into slot 2, and the loop below hides frames 3 to 5.
                this.m_ListItemTexture[m_ContentInfo.m_ListItem.Count + i].mainTexture = ResourcesManager.Singleton().LoadIconAttrTexture(tItemType.ToString());
                this.m_ListItemTexture[m_ContentInfo.m_ListItem.Count + i].MakePixelPerfect();
                this.m_ListItemTexture[m_ContentInfo.m_ListItem.Count + i].transform.localScale = Vector3.one * 1.1f;
            }
            for (int i = m_ContentInfo.m_ListAttr.Count + m_ContentInfo.m_ListItem.Count; i < m_ListItemFrame.Length; i++)
            {
                this.m_ListItemFrame[i].gameObject.SetActive(false);
            }
		}
    }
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
        EmailDataManager.Singleton().SendReadMailMsg(m_ContentInfo.id);
    }

}
