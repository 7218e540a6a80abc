/*
 * Fills one row of upgrade stats and shows it.
 */
using UnityEngine;

/// <summary>
/// PartAttPane, 部件升级的一条属性: 名字, 升级前和升级后的值, 以及增加了多少.
/// </summary>
public class PartAttPane : MonoBehaviour
{
    public UILabel m_nameLabel;
    public UILabel m_oldLabel;
    public UILabel m_newLabel;
    public UILabel m_addLabel;

    public void setAttValue(string vName, float vOldVal, float vNewVal)
    {
        // Activates the row first, so hidden rows reappear when set.
        gameObject.SetActive(true);
        m_nameLabel.text = vName;
        m_oldLabel.text = vOldVal.ToString();
        m_newLabel.text = vNewVal.ToString();
        // The difference, e.g. 10 to 12.5 shows +2.5.
        m_addLabel.text = "+" + (vNewVal - vOldVal);
    }
}
