/*
 * Wraps the labels for one chat line. Each setter stores its part and rebuilds the whole label
 * from the color prefix plus the text, so color and text can be set in either order. Example: a
 * nameColor of "[ff0000]" and a nameText of "abc" give "[ff0000]abc".
 */
using UnityEngine;

/// <summary>
/// ChatItem, 一条聊天: 发言人的名字和内容, 各有颜色 (NGUI 的 [rrggbb] 前缀).
/// </summary>
public class ChatItem : MonoBehaviour
{
    public UILabel m_NameLabel;
    public UILabel m_InfoLabel;

    private string m_NameColor = string.Empty;
    private string m_InfoColor = string.Empty;
    private string m_NameText = string.Empty;
    private string m_Text = string.Empty;

    public string nameColor
    {
        get { return m_NameColor; }
        set { m_NameColor = value; m_NameLabel.text = m_NameColor + m_NameText; }
    }

    public string infoColor
    {
        get { return m_InfoColor; }
        set { m_InfoColor = value; m_InfoLabel.text = m_InfoColor + m_Text; }
    }

    public string nameText
    {
        get { return m_NameText; }
        set { m_NameText = value; m_NameLabel.text = m_NameColor + m_NameText; }
    }

    public string text
    {
        get { return m_Text; }
        set { m_Text = value; m_InfoLabel.text = m_InfoColor + m_Text; }
    }
}
