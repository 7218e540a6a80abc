/*
 * Shows an item config's icon and coloured name in one cell; vInfo must not be null.
 */
using UnityEngine;

/// <summary>
/// PropGridPane, 一个道具格子: 道具的图标和名字.
/// </summary>
public class PropGridPane : MonoBehaviour
{
    public UITexture m_icon;
    public UILabel m_nameLabel;

    public void setInfo(ItemConfigInfo vInfo)
    {
        m_icon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(vInfo.Icon);
        m_nameLabel.text = vInfo.colorName;
    }
}
