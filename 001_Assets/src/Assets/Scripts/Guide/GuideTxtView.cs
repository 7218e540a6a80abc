/*
 * Shows guide text with a typewriter effect and an optional button whose width follows its
 * caption; the button advances the guide only after showFlag has allowed clicks.
 */
using UnityEngine;

public class GuideTxtView : MonoBehaviour
{
    public UILabel m_label;
    public TypewriterEffect m_eff;
    public GameObject m_clickFlag;
    bool isShowed;
    public GameObject m_btnObj;
    bool canClick;

    // Use this for initialization
    void Start()
    {
        m_label.text = string.Empty;
        // Start hides the view unless showIntroText already ran.
        if (!this.isShowed)
        {
            this.gameObject.SetActive(false);
        }
    }

    // 字符串  btn的名字
    public void showIntroText(string txt, string btn = "",bool showFlag=false)
    {
        // The effect is off while the text changes and enabled again after it.
        m_eff.enabled = false;
        this.gameObject.SetActive(true);
        m_clickFlag.SetActive(false);
        m_label.text = txt;
        m_eff.enabled = true;
        this.isShowed = true;
        // Each new text blocks clicks until showFlag is called.
        this.canClick = false;

        if (btn != null && btn != string.Empty)
        {
            m_btnObj.SetActive(true);
            // E.g. a two-character caption sets the label to 140 and the sprite to 336 wide.
            if (btn.Length > 0)
            {
                m_btnObj.GetComponentInChildren<UILabel>().width = 70 * btn.Length;
                m_btnObj.GetComponent<UISprite>().width = 68 * btn.Length + 200;
            }
            m_btnObj.GetComponentInChildren<UILabel>().text = btn;
        }
        else
        {
            m_btnObj.SetActive(false);
        }
      
	}

    public void showFlag()
    {
        this.canClick = true;
    }

    public void hide()
    {
        m_label.text = string.Empty;
        m_eff.enabled = false;
        this.gameObject.SetActive(false);
    }

    public void clickBtn()
    {
        LogManager.Log("guide btn clicked!");
        if (this.canClick)
        {
            UIGuideManager.Singleton().updateGuide();
        }
    }
}
