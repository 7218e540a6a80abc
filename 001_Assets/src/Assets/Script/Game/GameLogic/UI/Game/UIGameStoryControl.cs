/*
 * Steps through a story as pages of text over a background texture. ShowUI takes a story instance
 * id, loads that instance's StoryConfigInfo list and starts at its first entry. Each button click
 * looks up the entry whose ID equals the current Next_ID within the same list and shows it. When
 * no entry matches, the panel hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGameStoryControl : UIBase
{
    public UILabel m_StoryTextLabel;
    public UILabel m_ButTextLabel;
    public GameObject m_Button;
    public UITexture m_BgTexture;
    public TypewriterEffect m_TextEff;
    private StoryConfigInfo m_TempStory;
    private List<StoryConfigInfo> m_StroryConfigInfos;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_Button).onClick = OnClickNextButton;       
    }

    // Update is called once per frame
    void Update()
    {
     
    }
    public override void ShowUI(object pSender)
    {
        // pSender must be a boxed uint, and the returned list must hold at least one entry,
        // because the code reads element [0] directly.
        uint storyInstid = (uint)pSender;
        m_StroryConfigInfos = DataConfigStory.Singleton().GetConfigInfoByInstID(storyInstid);
        m_TempStory = m_StroryConfigInfos[0];
        RefreshPanel();
    }
    private void RefreshPanel()
    {
        // The typewriter effect is turned off before the text changes. It is turned back on only
        // when there is an entry to show.
        m_TextEff.enabled = false;
        if (m_TempStory != null)
        {
            m_StoryTextLabel.text =m_TempStory.Txt;
            SetButtonText(m_TempStory.But_Txt);
            m_BgTexture.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(m_TempStory.Icon.ToString());            
            m_TextEff.enabled = true;
            if (m_TempStory.Speak != 0)
            {
            }
        }
        else
        {
            SetButtonText("关闭");
        }
    }


    void OnClickNextButton(GameObject arg)
    {
        if(m_TempStory!=null)
        {
            // A Next_ID that matches no ID in the list gives null, which ends the story on this
            // click.
            m_TempStory = GetStoryConfigByID(m_TempStory.Next_ID);
        }

        if (m_TempStory != null)
        {
            RefreshPanel();
        }
        else
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGameStoryInterface");
        }
    }

    StoryConfigInfo GetStoryConfigByID(uint ID)
    {
        for (int i = 0; i < m_StroryConfigInfos.Count; i++)
        {
            if (m_StroryConfigInfos[i].ID == ID)
            {
                return m_StroryConfigInfos[i];
            }
        }
        return null;
    }
    void SetButtonText(string argString)
    {
        m_ButTextLabel.text = argString;
        if (argString.Length > 0)
        {
            // The background grows with the label. For a label 200 wide: 387 + (200 - 144) = 443.
            // Empty text leaves the width and the anchor unchanged.
            m_Button.transform.FindChild("Background").GetComponent<UISprite>().width = 387 + (m_ButTextLabel.width-144);
            m_ButTextLabel.GetComponent<UIAnchor>().enabled = true;
        }
    }
}
