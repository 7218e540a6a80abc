/*
 * Fills one model entry from its config: the name, the level, and the icon texture loaded by icon
 * name. The lock overlay shows whenever the player's info for that model is null.
 */
using UnityEngine;
using zenvodor.app.unit;

/// <summary>
/// UIPlayerGirlItem, 玩家信息里的一个车模: 头像, 名字, 等级; 玩家没有的车模显示为锁住.
/// </summary>
public class UIPlayerGirlItem : MonoBehaviour
{
    public UITexture m_Icon;
    public UILabel m_NameLabel;
    public UILabel m_LevelLabel;
    public GameObject m_LockObj;

    public void ShowInfo(LookCarGirlInfo vInfo, ModelConfigInfo vConfig)
    {
        m_NameLabel.text = vConfig.Name;
        m_LevelLabel.text = vConfig.Level.ToString();
        m_Icon.mainTexture = ResourcesManager.Singleton().LoadIconGirlTexture(vConfig.Icon);
        m_LockObj.SetActive(vInfo == null);
    }
}
